/*
 * Destroys its GameObject once no ParticleSystem found under it at start is still alive, polling
 * each frame.
 */
using System;
using UnityEngine;

public class DestroySelfEffect : MonoBehaviour
{
	private ParticleSystem[] particleSystemArray;

	private int i;

	private int particleCount;

	private void Start()
	{
		this.particleSystemArray = base.GetComponentsInChildren<ParticleSystem>();
		if (this.particleSystemArray != null)
		{
			this.particleCount = this.particleSystemArray.Length;
		}
	}

	private void Update()
	{
		if (this.particleSystemArray == null)
		{
			base.StartCoroutine("DoDestroy");
			return;
		}
		// Stops at the first live system; i reaching particleCount means none are alive, which
		// also holds at once when there are none.
		this.i = 0;
		while (this.i < this.particleCount)
		{
			if (this.particleSystemArray[this.i].IsAlive())
			{
				break;
			}
			this.i++;
		}
		if (this.i == this.particleCount)
		{
			base.StartCoroutine("DoDestroy");
		}
	}

	private void DoDestroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

/*
 * Plays a named clip on the selected model and schedules a return to special_idle. The return
 * comes 5 s after the clip ends, or 40 s for clip names containing pose. A request interrupts idle
 * but not another running clip, and ani_dance30 also sends PlayDanceSound to the model root.
 */
using System;
using UnityEngine;

public class AniControl : MonoBehaviour
{
	private void PlayAni(string _aniName)
	{
		this.Play(_aniName, false);
	}

	private void PlayAniIdle()
	{
		this.Play("special_idle", true);
	}

	private void Play(string _aniName, bool isAuto)
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null && !string.IsNullOrEmpty(_aniName))
		{
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			UnityEngine.Animation ani = modelSelecting.GetComponent<UnityEngine.Animation>();
			if (!isAuto && ani.IsPlaying("special_idle"))
			{
				ani.Stop("special_idle");
			}
			// If a non-idle clip is still running, the request is dropped.
			if (!ani.isPlaying)
			{
				ani.Play(_aniName);
				float idleDelay = 5f;
				if (_aniName.ToLower().Contains("pose"))
				{
					idleDelay = 40f;
				}
				// Cancelling first leaves only the latest clip's idle timer pending.
				base.CancelInvoke("PlayAniIdle");
				base.Invoke("PlayAniIdle", ani.GetClip(_aniName).length + idleDelay);
				Logger.Log(">>>PlayAni " + _aniName);
				if (_aniName == "ani_dance30")
				{
					Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("PlayDanceSound");
				}
			}
		}
	}
}

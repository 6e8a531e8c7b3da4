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
			UnityEngine.Animation component = modelSelecting.GetComponent<UnityEngine.Animation>();
			if (!isAuto && component.IsPlaying("special_idle"))
			{
				component.Stop("special_idle");
			}
			if (!component.isPlaying)
			{
				component.Play(_aniName);
				float num = 5f;
				if (_aniName.ToLower().Contains("pose"))
				{
					num = 40f;
				}
				base.CancelInvoke("PlayAniIdle");
				base.Invoke("PlayAniIdle", component.GetClip(_aniName).length + num);
				Logger.Log(">>>PlayAni " + _aniName);
				if (_aniName == "ani_dance30")
				{
					Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("PlayDanceSound");
				}
			}
		}
	}
}

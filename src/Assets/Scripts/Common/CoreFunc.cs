/*
 * Loads an effect prefab by name from the demo effect folder and instantiates it under the given
 * parent with an identity local transform. It then attaches DestroySelfEffect; a failed load only
 * logs the URL.
 */
using System;
using UnityEngine;

public class CoreFunc : Singleton<CoreFunc>
{
	public void PlaySpecialEffect(string effectName, Transform _parent)
	{
		string effectUrl = Singleton<ResPathMgr>.Instance.GetResPathAuto("/Game_Demo_1001/effect/prefab", effectName);
		SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject(effectUrl, effectName, delegate(GameObject tempEffect)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(tempEffect);
			gameObject.transform.parent = _parent;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			gameObject.AddComponent<DestroySelfEffect>();
		}, delegate()
		{
			Logger.LogError(">>>ReqGameObject Error:" + effectUrl);
		});
	}
}

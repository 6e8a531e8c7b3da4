/*
 * Tracks models spawned under the model root. AddModel loads a prefab, places it by URL category,
 * names it with a running Model_ index, registers it and selects it. DelModel and DelAllModel
 * destroy registered instances. ResetObject restores the selected model to the pose recorded by
 * the latest hero or furniture load. Names are the dictionary keys, so deletion depends on them
 * staying unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelControl : Singleton<ModelControl>
{
	private Dictionary<string, GameObject> objDic;

	private int modelIndex;

	private Vector3 initPosVec;

	private Quaternion initQuat;

	public ModelControl()
	{
		this.objDic = new Dictionary<string, GameObject>();
	}

	public void AddModel(string _url, string assetName = "", Delegate onReqFinish = null)
	{
		if (string.IsNullOrEmpty(assetName))
		{
			// Defaults the asset name to the text after the last slash: "a/b/hero01" gives
			// "hero01". A URL with no slash is used whole.
			assetName = _url.Substring(_url.LastIndexOf("/") + 1);
		}
		SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject(_url, assetName, delegate(GameObject go)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(go);
			// This needs ModelRootObject, which GMApp.InitModelMgr sets, to be loaded already.
			gameObject.transform.parent = Singleton<EntityInfo>.Instance.ModelRootObject.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			// Hero is checked first, so a URL containing both words gets hero placement. Other
			// URLs stay at zero and leave the recorded reset pose unchanged.
			if (_url.ToLower().Contains("hero"))
			{
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				this.initPosVec = Vector3.zero;
				this.initQuat = Quaternion.identity;
			}
			else if (_url.ToLower().Contains("furniture"))
			{
				gameObject.transform.localPosition = new Vector3(0f, -0.8f, 5f);
				gameObject.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
				this.initPosVec = new Vector3(0f, -0.8f, 5f);
				this.initQuat = Quaternion.Euler(0f, 180f, 0f);
			}
			gameObject.name = this.GenerateName();
			this.objDic.Add(gameObject.name, gameObject);
			Singleton<EntityInfo>.Instance.ModelSelecting = gameObject;
			if (onReqFinish != null)
			{
				// The callback is invoked by reflection with no arguments, so it must take no
				// parameters.
				onReqFinish.Method.Invoke(onReqFinish.Target, new object[0]);
			}
		}, delegate()
		{
			Logger.Log(">>>ReqGameObject 失败！_url：" + _url);
		});
	}

	public void DelModel()
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
		{
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			if (this.objDic.ContainsKey(modelSelecting.name))
			{
				UnityEngine.Object.Destroy(this.objDic[modelSelecting.name]);
				this.objDic.Remove(modelSelecting.name);
				// Clearing the selection and closing the action list happen only when the model
				// was registered here.
				Singleton<EntityInfo>.Instance.ModelSelecting = null;
				GamePublisher.Publish(EventConst.ARUI_ACTION_LIST_VIEW_EXIT, this);
			}
		}
		else
		{
			Singleton<AndroidManager>.Instance.showToast("请先选择");
		}
	}

	public void DelAllModel()
	{
		foreach (KeyValuePair<string, GameObject> keyValuePair in this.objDic)
		{
			UnityEngine.Object.Destroy(keyValuePair.Value);
		}
		// The selection in EntityInfo is left as it was.
		this.objDic.Clear();
	}

	public void ResetObject()
	{
		if (Singleton<EntityInfo>.Instance.ModelSelecting != null)
		{
			GameObject modelSelecting = Singleton<EntityInfo>.Instance.ModelSelecting;
			modelSelecting.transform.localPosition = this.initPosVec;
			modelSelecting.transform.localRotation = this.initQuat;
			modelSelecting.transform.localScale = Vector3.one;
		}
	}

	private string GenerateName()
	{
		this.modelIndex++;
		// D5 zero-pads the index, so the seventh model is named Model_00007.
		return "Model_" + this.modelIndex.ToString("D5");
	}
}

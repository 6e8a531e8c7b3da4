/*
 * Main startup object. It registers itself as Global.Mono, adds the resource loader and timer, and
 * initializes the UI manager. It then loads the model root, starts modules, shows the main views
 * and checks for resource updates. When updating is allowed, it downloads each listed bundle from
 * the server path. Progress and index events drive the update view. Every completed download,
 * success or failure, advances a shared counter, and the last one calls FinishResourceUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GMApp : MonoBehaviour
{
	private bool resourceUpdateFailed;

	private void Awake()
	{
		Global.Mono = this;
	}

	private void Start()
	{
		// RedyResLoad must exist before SetupGame, because InitModelMgr and the downloads request
		// through its singleton.
		base.gameObject.AddComponent<RedyResLoad>();
		UIManager.Instance.Init(base.gameObject);
		base.gameObject.AddComponent<GlobalTimer>();
		this.SetupGame();
		Logger.Log(string.Format(">>>Screen Width:{0},Height:{1}", Screen.width, Screen.height));
	}

	private void Update()
	{
	}

	private void OnApplicationQuit()
	{
		UIManager.Instance.Destory();
		Logger.Log("你退出了应用");
	}

	private void SetupGame()
	{
		// The model root load starts before the update check, so it uses the resources already on
		// hand; FinishResourceUpdate retries it if it did not load.
		this.InitModelMgr();
		this.InitManager();
		Singleton<VersionFileMgr>.Instance.CheckResourceList(delegate(Dictionary<string, string> resourceUpdateList)
		{
			if (resourceUpdateList != null)
			{
				Logger.Log(">>>检测更新，需要更新的资源个数：" + resourceUpdateList.Count);
				if (Singleton<VersionFileMgr>.Instance.CanUpdate)
				{
					Dictionary<string, string> listDownloadResource = Singleton<VersionFileMgr>.Instance.GetNeewDownloadResourceList();
					int totalCount = listDownloadResource.Count;
					GamePublisher.Publish(EventConst.RESOURCE_UPDATE_VIEW_SHOW, this, totalCount);
					// The counter starts at 1, the item in progress. With 3 items, the first
					// callback sets it to 2, the second to 3, and the third sees 3 is not less
					// than 3, so it finishes. Callbacks are counted, not matched to items.
					int currIndex = 1;
					foreach (KeyValuePair<string, string> keyValuePair in listDownloadResource)
					{
						SingletonMonoRes<RedyResLoad>.Instance.DownloadRes(Singleton<ResPathMgr>.Instance.GetServerPath(string.Empty, keyValuePair.Key), delegate(string bundleUrl, float percent)
						{
							GamePublisher.Publish(EventConst.RESOURCE_UPDATE_PROGRESS, this, percent);
						}, delegate(string bundleUrl)
						{
							// The flag is never cleared, so a single failed bundle makes the final
							// toast report failure.
							this.resourceUpdateFailed = true;
							if (currIndex < totalCount)
							{
								currIndex++;
								GamePublisher.Publish(EventConst.RESOURCE_UPDATE_INDEX, this, currIndex);
							}
							else
							{
								this.FinishResourceUpdate();
							}
							Debug.LogError(">>>更新 " + bundleUrl + " 失败！");
						}, delegate(string bundleUrl)
						{
							if (currIndex < totalCount)
							{
								currIndex++;
								GamePublisher.Publish(EventConst.RESOURCE_UPDATE_INDEX, this, currIndex);
							}
							else
							{
								this.FinishResourceUpdate();
							}
							// Stripping the server root must turn the URL back into exactly the
							// dictionary key, so the expected version can be read and recorded
							// locally.
							bundleUrl = bundleUrl.Replace(Singleton<ResPathMgr>.Instance.ServerResRootPath, string.Empty);
							Singleton<VersionFileMgr>.Instance.AddLocalVersionFile(bundleUrl, listDownloadResource[bundleUrl]);
						});
					}
				}
			}
		});
	}

	private void FinishResourceUpdate()
	{
		Singleton<AndroidManager>.Instance.showToast(this.resourceUpdateFailed ? "更新资源失败" : "成功更新最新资源");
		GamePublisher.Publish(EventConst.RESOURCE_UPDATE_VIEW_EXIT, this);
		// A null root means the earlier load failed, so it is retried with the freshly updated
		// resources.
		if (Singleton<EntityInfo>.Instance.ModelRootObject == null)
		{
			this.InitModelMgr();
		}
	}

	private void InitModelMgr()
	{
		string resPathAuto = Singleton<ResPathMgr>.Instance.GetResPathAuto("/Common_Resource/model/prefab", URLConst.MODEL_ROOT);
		SingletonMonoRes<RedyResLoad>.Instance.ReqGameObject(resPathAuto, URLConst.MODEL_ROOT, delegate(GameObject go)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(go);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			Singleton<EntityInfo>.Instance.ModelRootObject = gameObject;
		}, delegate()
		{
			Logger.LogError(">>>InitModelMgr 加载失败！");
		});
	}

	private void InitManager()
	{
		ModuleController.Instance.Start();
		GamePublisher.Publish(EventConst.ARUI_MAIN_VIEW_SHOW, this);
		GamePublisher.Publish(EventConst.ARUI_SCENE_MENU_VIEW_SHOW, this);
		Logger.Log(">>>InitManager");
	}
}

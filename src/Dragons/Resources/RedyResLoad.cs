/*
 * Acts as the singleton front end for loading and downloading asset bundles, owning a resource
 * pool, a load task manager and a decompressor that are created in Awake and ticked in Update.
 * Each typed Req method funnels into ReqResource with a fixed asset type. A local request reuses a
 * pooled ResourceObject keyed by bundle URL, queuing or answering the callback, or creates it and
 * starts a LoadTask. LoadTask calls back into LoadFinish on success, which routes the asset by
 * type to decompression or scene completion, and into LoadFail on failure, which evicts the pool
 * entry. DownloadRes bypasses the pool and only saves files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RedyResLoad : SingletonMonoRes<RedyResLoad>
{
    /// <summary>
    /// Public flag read by LoadTask and this class to enable timing and diagnostic logs.
    /// </summary>
    public bool IsDebugLog = false;
    private ResourceObjectPool resourceObjectPool;
    private LoadTaskMgr loadTaskMgr;
    private AssetDecompress assetDecompress;
    public RedyResLoad() { }

    #region 通用方法
    public override void Awake()
    {
        base.Awake();
        // Created here rather than in a constructor, so Update and the Req methods depend on Awake
        // having run.
        this.resourceObjectPool = new ResourceObjectPool();
        this.loadTaskMgr = new LoadTaskMgr();
        this.assetDecompress = new AssetDecompress();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        // The pool is ticked before task progress each frame.
        resourceObjectPool.Update();
        loadTaskMgr.Update();
    }

    public override void OnDestroy()
    {
        // Releases every pooled resource before the singleton base class tears down.
        resourceObjectPool.RemoveAll();

        base.OnDestroy();
    }
    #endregion

    #region 资源管理
    /// <param name="assetBundleUrl">不传时，是下载资源</param>
    /// <param name="assetName"></param>
    /// <param name="type"></param>
    /// <param name="onFinished"></param>
    /// <param name="onFailed"></param>
    private void ReqResource(string assetBundleUrl, bool isRemote, ResourceAssetType type, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ResourceObject resObj = null;
        if (isRemote)//下载资源
        {
            // Download objects are never added to the pool, so repeated downloads of one URL each
            // create a new task.
            resObj = new ResourceObject(assetBundleUrl);
            this.loadTaskMgr.CreateTask(resObj, isRemote, assetName, onFailed, onLoading, onLoadFailed, onLoadFinished);
        }
        else//lowder
        {
            if (string.IsNullOrEmpty(assetName))
                assetName = new DirectoryInfo(assetBundleUrl).Name;

            if (string.IsNullOrEmpty(assetName))
                UnityEngine.Debug.LogError(">>>ReqResource assetBundleUrl:" + assetBundleUrl + ",assetName is Empty!");

            if (IsDebugLog)
                UnityEngine.Debug.Log(">>>ReqResource " +
                                      "\r\n assetBundleUrl:" + assetBundleUrl +
                                      "\r\n assetName:" + assetName);

            //检查资源池里是否存在此资源
            resObj = resourceObjectPool.Get(assetBundleUrl);
            // First request for this URL: create, pool and load it, with onFinished attached to
            // the new asset entry.
            if (resObj == null)
            {
                resObj = new ResourceObject(assetBundleUrl, type, assetName, onFinished);
                resourceObjectPool.Add(resObj);
                this.loadTaskMgr.CreateTask(resObj, isRemote, assetName, onFailed, onLoading, onLoadFailed, onLoadFinished);
            }
            else
            {
                ResourceAssetObject asset = resObj.GetAsset(assetName);
                if (asset != null)
                {
                    // While loading or decompressing, the callback waits in the asset's queue and
                    // fires once decompression makes it Valid.
                    if (asset.status == ResourceAssetStatus.Loading || asset.status == ResourceAssetStatus.Decompressing)
                    {
                        asset.AddCallback(onFinished);
                    }
                    //如果已经下载并解压完成，则回调
                    if ((asset.status == ResourceAssetStatus.Valid))
                    {
                        // Already valid: the callback runs synchronously within this call.
                        asset.InvokeCallback(onFinished);
                    }
                    if (asset.status == ResourceAssetStatus.Invalid)
                    {
                        UnityEngine.Debug.LogError("resobj should remove from the pool which status is invalid!");
                    }
                }
                else
                {
                    // The bundle is known but this asset is new; LoadFinish extracts it straight
                    // away if the bundle has already arrived.
                    asset = resObj.AddAssetObject(assetName, type, onFinished);
                    LoadFinish(assetBundleUrl, assetName, onFailed);
                }
            }
        }

    }

    /// <summary>
    /// Called by LoadTask after a local bundle loads, and by ReqResource for a new asset in a
    /// pooled bundle.
    /// </summary>
    public void LoadFinish(string assetBundleUrl, string assetName, System.Delegate onFailed)
    {
        if (IsDebugLog)
            UnityEngine.Debug.Log(">>>OnLoadFinish " +
                                  "assetBundleUrl:" + assetBundleUrl);

        //检查资源池里是否存在此资源
        ResourceObject resObj = resourceObjectPool.Get(assetBundleUrl);
        // Does nothing until the bundle exists, so a call made while the task is still running has
        // no effect.
        if (resObj == null || resObj.assetBundle == null)
        {
            return;
        }
        ResourceAssetType assetType = resObj.GetType(assetName);

        switch (assetType)
        {
            case ResourceAssetType.TextAsset:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            case ResourceAssetType.Texture:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            // Scenes need no extraction: the bundle itself is recorded and queued callbacks fire
            // immediately.
            case ResourceAssetType.Scene:
                resObj.FinishLoadScene(assetName, resObj.assetBundle);
                resObj.InvokeCallback(assetName);
                break;
            case ResourceAssetType.GameObject:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            case ResourceAssetType.Audio:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            case ResourceAssetType.Animation:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            case ResourceAssetType.Mesh:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            case ResourceAssetType.Object:
                assetDecompress.Decompress(resObj, assetName, onFailed);
                break;
            default:
                // Types not listed, such as Null or Download, are only logged and never become
                // valid here.
                UnityEngine.Debug.Log(string.Format(">>>OnLoadFinish assetBundleUrl:{0}\r\n assetName:{1} \r\n:{2}", assetBundleUrl, assetName, assetType));
                break;
        }
    }

    /// <summary>
    /// Evicting by URL lets the next request for this bundle create a new ResourceObject and
    /// LoadTask.
    /// </summary>
    public void LoadFail(string assetBundleUrl)
    {
        if (Instance.IsDebugLog)
            UnityEngine.Debug.LogError(">>>OnLoadFail assetBundleUrl:" + assetBundleUrl);
        //加载报错的
        //检查资源池里是否存在此资源
        resourceObjectPool.Remove(assetBundleUrl);
    }

    public void ReqGameObject(string assetBundleUrl, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.GameObject, assetName, onFinished, onFailed, onLoading, onLoadFailed, onLoadFinished);
    }

    /// <summary>
    /// A call with exactly four arguments binds to this overload, since C# prefers a candidate that
    /// needs no default values.
    /// </summary>
    public void ReqGameObject(string assetBundleUrl, string assetName, Delegate onFinished, Delegate onFailed)
    {
        Debug.Log(">>>ReqGameObject assetBundleUrl:" + assetBundleUrl + ",assetName:" + assetName);
        ReqResource(assetBundleUrl, false, ResourceAssetType.GameObject, assetName, onFinished, onFailed);
    }

    public void ReqTexture(string assetBundleUrl, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Texture, assetName, onFinished, onFailed, onLoading, onLoadFailed, onLoadFinished);
    }

    public void ReqTexture(string assetBundleUrl, string assetName, Delegate onFinished, Delegate onFailed)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Texture, assetName, onFinished, onFailed);
    }

    public void ReqAudio(string assetBundleUrl, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Audio, assetName, onFinished, onFailed, onLoading, onLoadFailed, onLoadFinished);
    }

    public void ReqAudio(string assetBundleUrl, string assetName, Delegate onFinished, Delegate onFailed)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Audio, assetName, onFinished, onFailed);
    }

    public void ReqText(string assetBundleUrl, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.TextAsset, assetName, onFinished, onFailed, onLoading, onLoadFailed, onLoadFinished);
    }

    public void ReqText(string assetBundleUrl, string assetName, Delegate onFinished, Delegate onFailed)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.TextAsset, assetName, onFinished, onFailed);
    }

    public void ReqScene(string assetBundleUrl, string assetName = "", Delegate onFinished = null, Delegate onFailed = null, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Scene, assetName, onFinished, onFailed, onLoading, onLoadFailed, onLoadFinished);
    }

    public void ReqScene(string assetBundleUrl, string assetName, Delegate onFinished, Delegate onFailed)
    {
        ReqResource(assetBundleUrl, false, ResourceAssetType.Scene, assetName, onFinished, onFailed);
    }

    /// <summary>
    /// Saves the bundle to the local upgrade path without pooling; only progress and load outcome
    /// callbacks are supported.
    /// </summary>
    public void DownloadRes(string assetBundleUrl, Delegate onLoading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        ReqResource(assetBundleUrl, true, ResourceAssetType.Null, string.Empty, null, null, onLoading, onLoadFailed, onLoadFinished);
    }

    #endregion
}

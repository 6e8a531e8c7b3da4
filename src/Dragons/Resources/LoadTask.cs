/*
 * Loads one asset bundle with Unity's WWW inside a coroutine hosted on the RedyResLoad singleton,
 * retrying failed requests and reporting the outcome through reflected delegates. A remote task
 * writes the downloaded bytes to a local upgrade path. A local task instantiates the downloaded
 * AssetBundle into the shared ResourceObject and then hands off to RedyResLoad.LoadFinish for
 * decompression. On success or final failure the task tells its LoadTaskMgr first and then the
 * caller's callbacks. Update must be driven each frame by the manager to report progress until
 * Clean marks the task loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

class LoadTask
{
    private const float checkInterval = 0.1f;

    /// <summary>
    /// Set to the current Unix second on every Update call, before the isLoaded check.
    /// </summary>
    private double lastCheckTime = 0f;

    /// <summary>
    /// Attempt budget: an error with tryCount above 1 decrements it and calls Load again, so 5
    /// gives at most five requests (counts 5, 4, 3, 2, 1) before the failure path runs.
    /// </summary>
    private int tryCount = 5;

    /// <summary>
    /// Set only by Clean; once true, Update stops reporting progress.
    /// </summary>
    private bool isLoaded = false;

    private string assetName = string.Empty;

    private LoadTaskMgr loadTaskMgr = null;

    private ResourceObject resObj = null;

    /// <summary>
    /// Remote tasks save bytes to disk; local tasks fill resObj.assetBundle and register no asset
    /// status change here.
    /// </summary>
    private bool isRemote = false;

    /// <summary>
    /// Each delegate is called through Method.Invoke, so its target method must accept exactly the
    /// argument list passed at each call site.
    /// </summary>
    private Delegate onFailed;
    private Delegate onLoading;
    private Delegate onLoadFailed;
    private Delegate onLoadFinished;

    /// <summary>
    /// Held between requests so Update can read progress; Clean disposes it and sets it to null.
    /// </summary>
    private WWW www = null;

    internal LoadTask(LoadTaskMgr _loadTaskMgr, ResourceObject _resObj, bool _isRemote, string _assetName, Delegate _onFailed = null, Delegate _onLoading = null, Delegate _onLoadFailed = null, Delegate _onLoadFinished = null)
    {
        this.loadTaskMgr = _loadTaskMgr;
        this.resObj = _resObj;
        this.isRemote = _isRemote;
        this.assetName = _assetName;

        this.onFailed = _onFailed;
        this.onLoading = _onLoading;
        this.onLoadFailed = _onLoadFailed;
        this.onLoadFinished = _onLoadFinished;
    }

    public void Load()
    {
        // Remote tasks skip this because their ResourceObject is created from the URL alone.
        if (!isRemote)
        {
            resObj.SetStatus(assetName, ResourceAssetStatus.Loading);
        }
        try
        {
            // LoadTask is not a MonoBehaviour, so the coroutine runs on the singleton; an
            // exception here is only logged and no failure callback fires.
            SingletonMonoRes<RedyResLoad>.Instance.StartCoroutine(CoroutineWWW());
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(">>>Load Error:" + e.Message);
        }
    }

    private IEnumerator CoroutineWWW()
    {
        Stopwatch stopwatch = null;
        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
        }
        string bundleUrl = resObj.bundleUrl;
        www = new WWW(bundleUrl);
        // Suspends the coroutine until the request completes or errors.
        yield return www;

        // Reports 1f as final progress, since Update stops once the task is cleaned.
        if (onLoading != null && www != null)
        {
            onLoading.Method.Invoke(onLoading.Target, new object[] { bundleUrl, 1f });
        }

        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            stopwatch.Stop();
            // 6 minus tryCount gives the attempt number, e.g. tryCount 5 logs attempt 1 and
            // tryCount 1 logs attempt 5.
            UnityEngine.Debug.Log(">>>CoroutineWWW " + (6 - this.tryCount) + " bundleUrl:" + bundleUrl + ",use time:" + stopwatch.ElapsedMilliseconds);
        }
        if (string.IsNullOrEmpty(www.error))
        {
            bool _hasException = false;
            try
            {
                if (this.isRemote)
                {
                    UnityEngine.Debug.Log(">>>保存到本地:" + bundleUrl);
                    this.WriteResourceToLocal(this.www.bytes, bundleUrl);
                }
                else
                {
                    UnityEngine.Debug.Log(">>>本地加载:" + bundleUrl);
                    // Copies the bundle with Object.Instantiate before Clean disposes the WWW in
                    // the finally block.
                    resObj.assetBundle = UnityEngine.Object.Instantiate(www.assetBundle);//反序列化生成AssetBundle
                }
                _hasException = false;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(">>>CoroutineWWW Error:" + e.Message);
                _hasException = true;
            }
            finally
            {
                // Runs whether or not saving or instantiating threw, so the WWW is always released
                // and progress reporting ends.
                Clean();
            }
            if (!_hasException)
            {
                // The manager is notified before the caller's callback, then a local task
                // continues into LoadFinish to decompress the requested asset.
                this.loadTaskMgr.OnLoadFinished(this);
                if (onLoadFinished != null)
                {
                    onLoadFinished.Method.Invoke(onLoadFinished.Target, new object[] { bundleUrl });
                }

                if (!isRemote)
                {
                    SingletonMonoRes<RedyResLoad>.Instance.LoadFinish(bundleUrl, assetName, this.onFailed);
                }
            }
            else
            {
                this.loadTaskMgr.OnLoadFailed(this);
                if (onLoadFailed != null)
                {
                    onLoadFailed.Method.Invoke(onLoadFailed.Target, new object[] { bundleUrl });
                }

                if (onFailed != null)
                {
                    onFailed.Method.Invoke(onFailed.Target, null);
                }
                SingletonMonoRes<RedyResLoad>.Instance.LoadFail(bundleUrl);
            }
        }
        else
        {
            // The failed WWW is disposed before a retry creates a new one in CoroutineWWW.
            this.www.Dispose();
            if (this.tryCount > 1)
            {
                this.tryCount--;
                // Load starts a fresh coroutine; this one ends after the call returns.
                this.Load();
            }
            else
            {
                if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
                {
                    UnityEngine.Debug.LogError(">>>加载资源失败:" + bundleUrl);
                }
                this.loadTaskMgr.OnLoadFailed(this);
                if (onLoadFailed != null)
                {
                    onLoadFailed.Method.Invoke(onLoadFailed.Target, new object[] { bundleUrl });
                }

                if (onFailed != null)
                {
                    onFailed.Method.Invoke(onFailed.Target, null);
                }
                // Removes the pool entry, so a later request for the same URL starts a new load.
                SingletonMonoRes<RedyResLoad>.Instance.LoadFail(bundleUrl);
            }
        }
    }

    private void Clean()
    {
        this.www.Dispose();
        this.isLoaded = true;
        this.www = null;
    }

    internal void Update()
    {
        double now = GetUnixTime();
        lastCheckTime = now;

        // Skips progress reporting once Clean has run.
        if (isLoaded)
        {
            return;
        }

        if (onLoading != null && www != null)
        {
            onLoading.Method.Invoke(onLoading.Target, new object[] { resObj.bundleUrl, www.progress });
        }
    }

    /// <summary>
    /// Converts local time to UTC ticks, subtracts the tick value of the Unix epoch and divides by
    /// 10,000,000 ticks per second, returning whole seconds.
    /// </summary>
    private int GetUnixTime()
    {
        DateTime startTime = DateTime.Now;             // 当地时区
        return (int)((startTime.ToUniversalTime().Ticks - 621355968000000000) / 10000000);   // 时间戳为秒
    }

    /// <summary>
    /// 将服务器读取的文件，缓存到本地
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="remotePath"></param>
    public void WriteResourceToLocal(byte[] bytes, string remotePath)
    {
        //本地（升级目录）
        string localPath = Singleton<ResPathMgr>.Instance.ConvertServerToUpgrade(remotePath);
        // Splits at the last slash: "a/b/c.ab" gives directory "a/b" and file "c.ab"; a path with
        // no slash makes the Substring call below throw.
        string fileName = localPath.Substring(localPath.LastIndexOf("/") + 1);
        string path = localPath.Substring(0, localPath.LastIndexOf("/"));
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        try
        {
            File.WriteAllBytes(path + "/" + fileName, bytes);//写入文件
        }
        catch (Exception e)
        {
            if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
            {
                UnityEngine.Debug.LogError(">>>缓存文件出错：" + e.Message);
            }
            // Rethrows so CoroutineWWW's catch takes the failure path.
            throw;
        }
    }
}

/*
 * Caches ResourceObject instances by bundle URL and records, in Unix seconds, when each was last
 * added or fetched. Get and Add refresh that timestamp, and Remove destroys the object and forgets
 * both entries. Update is meant to be called repeatedly and does nothing unless isSelfDestroy is
 * set. When it is set, Update runs at most once every checkInterval seconds, unloads unused assets
 * and evicts every entry whose AssetBundle is gone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 资源物体池
/// </summary>
class ResourceObjectPool
{
    private const int checkInterval = 3;//单位:秒
    private const int timeout = 30;//单位:秒
    private Dictionary<string, ResourceObject> resObjDic;
    private Dictionary<string, int> resTimestampDic;
    private List<string> willRemoveList;
    private bool isSelfDestroy;
    private int lastCheckTime;

    public ResourceObjectPool()
    {
        resObjDic = new Dictionary<string, ResourceObject>();
        resTimestampDic = new Dictionary<string, int>();
        willRemoveList = new List<string>();   
    }

    public ResourceObject Get(string assetBundleUrl)
    {
        if (resObjDic.ContainsKey(assetBundleUrl))
        {
            UpdateTimestamp(assetBundleUrl);
            return resObjDic[assetBundleUrl];
        }

        return null;
    }

    /// <summary>
    /// An existing entry for the same URL is replaced without destroying the previous object.
    /// </summary>
    public void Add(ResourceObject resObj)
    {
        if (resObjDic.ContainsKey(resObj.bundleUrl))
        {
            resObjDic[resObj.bundleUrl] = resObj;
        }
        else
        {
            resObjDic.Add(resObj.bundleUrl, resObj);
        }
        UpdateTimestamp(resObj.bundleUrl);
    }

    public void RemoveAll()
    {
        foreach (var item in resObjDic)
        {
            item.Value.Destroy();
        }
        resObjDic.Clear();
    }

    public void Remove(string assetBundleUrl)
    {
        if (resObjDic.ContainsKey(assetBundleUrl))
        {
            resObjDic[assetBundleUrl].Destroy();
            resObjDic[assetBundleUrl] = null;
            resObjDic.Remove(assetBundleUrl);
        }

        if (resTimestampDic.ContainsKey(assetBundleUrl))
        {
            resTimestampDic.Remove(assetBundleUrl);
        }
    }

    private void UpdateTimestamp(string key)
    {
        if (resTimestampDic.ContainsKey(key))
        {
            resTimestampDic[key] = GetUnixTime();
        }
        else
        {
            resTimestampDic.Add(key, GetUnixTime());
        }
    }

    /// <summary>
    /// 当前时间戳GetUnixTime()，单位：秒
    /// 只有开启了isSelfDestroy时才会启动自动卸载功能
    /// </summary>   
    public void Update()
    {
        if (!isSelfDestroy)
        {
            return;
        }

        if (GetUnixTime() - lastCheckTime >= checkInterval)
        {
            lastCheckTime = GetUnixTime();
            Resources.UnloadUnusedAssets();
            foreach (var item in resObjDic)
            {
                // UnityEngine.Object converts to false when the reference is null or the bundle
                // has been destroyed, so both cases are evicted.
                if (!item.Value.assetBundle)
                {
                    // Keys are collected first because removing from resObjDic inside this foreach
                    // would invalidate the enumerator.
                    willRemoveList.Add(item.Key);
                }                    
            }
            if (willRemoveList.Count > 0)
            {
                for (int i=0, count= willRemoveList.Count; i<count; i++)
                {
                    string key = willRemoveList[i];
                    // Eviction calls DestroyAssets rather than Destroy, so each asset is destroyed
                    // but the object's own map stays.
                    resObjDic[key].DestroyAssets();
                    resObjDic[key] = null;
                    resObjDic.Remove(key);
                    resTimestampDic.Remove(key);                    
                }
                willRemoveList.Clear();
            }            
        }
    }

    /// <summary>
    /// 单位:秒
    /// </summary>    
    private int GetUnixTime()
    {
        // 621355968000000000 is the tick count of 1970-01-01 UTC, and a tick is 100 ns, so
        // dividing by 10^7 gives whole seconds since the Unix epoch. For example,
        // (621355968010000000 - 621355968000000000) / 10000000 = 1.
        DateTime d = DateTime.Now;
        return (int)((d.ToUniversalTime().Ticks - 621355968000000000L) / 10000000L);
    }
}

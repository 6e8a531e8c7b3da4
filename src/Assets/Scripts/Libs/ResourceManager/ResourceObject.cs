/*
 * Tracks the assets requested from one asset bundle, keyed by asset name, and forwards load
 * results, status changes and callbacks to the matching ResourceAssetObject. Lookups with an
 * unknown name are ignored, or they return null or ResourceAssetType.Null. An entry is destroyed
 * and dropped as soon as its status becomes IsCallback, so each asset stays in the map only until
 * its callback has run. Destroy drops the bundle reference and the whole map, while DestroyAssets
 * destroys each asset but keeps the entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class ResourceObject
{
    public AssetBundle assetBundle;
    public string bundleUrl = string.Empty;
    private Dictionary<string, ResourceAssetObject> assetDic;
    private bool isRemote;
    
    public ResourceObject(string _bundleUrl)
    {
        isRemote = true;
        bundleUrl = _bundleUrl;
    }

    /// <summary>
    /// Only this constructor creates assetDic and registers the first requested asset, so
    /// AddAssetObject and the lookups below rely on an object built this way.
    /// </summary>
    public ResourceObject(string _bundleUrl, ResourceAssetType _type, string _assetName, Delegate onFinished = null)
    {
        isRemote = false;
        bundleUrl = _bundleUrl;
        assetDic = new Dictionary<string, ResourceAssetObject>();
        AddAssetObject(_assetName, _type, onFinished);
    }

    public ResourceAssetObject AddAssetObject(string _assetName, ResourceAssetType type, Delegate onFinished = null)
    {
        ResourceAssetObject temp = new ResourceAssetObject(_assetName, type, onFinished);
        // Dictionary.Add throws ArgumentException for a name already present, so the same asset
        // name cannot be added twice while its entry exists.
        assetDic.Add(_assetName, temp);
        return temp;
    }

    public void SetStatus(string _assetName, ResourceAssetStatus _status)
    {
        if (assetDic.ContainsKey(_assetName))
        {
            assetDic[_assetName].SetStatus(_status);
            // Reaching IsCallback ends the entry: it is destroyed and removed, so later calls with
            // this name find nothing.
            if (assetDic[_assetName].status == ResourceAssetStatus.IsCallback)
            {
                assetDic[_assetName].Destroy();
                assetDic[_assetName] = null;
                assetDic.Remove(_assetName);
            }
        }
    }

    /// <summary>
    /// This hides object.GetType() by name, and unknown names give ResourceAssetType.Null.
    /// </summary>
    public ResourceAssetType GetType(string _assetName)
    {
        if (assetDic.ContainsKey(_assetName))
        {
            return assetDic[_assetName].type;
        }
        return ResourceAssetType.Null;
    }

    public void FinishLoadAsset(string _assetName, UnityEngine.Object _asset)
    {
        if (assetDic.ContainsKey(_assetName))
        {
            assetDic[_assetName].FinishLoadAsset(_asset);
        }
    }

    public void FinishLoadScene(string _assetName, UnityEngine.Object _asset)
    {
        if (assetDic.ContainsKey(_assetName))
        {
            assetDic[_assetName].FinishLoadScene(_asset);
        }
    }

    public ResourceAssetObject GetAsset(string assetName)
    {
        if (assetDic.ContainsKey(assetName))
        {
            return assetDic[assetName];
        }
        return null;
    }

    public void InvokeCallback(string _assetName)
    {
        if (assetDic.ContainsKey(_assetName))
        {
            assetDic[_assetName].InvokeCallback();
        }
    }

    public void Destroy()
    {
        if (assetBundle != null)
        {
            try
            {
                if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
                {
                    Debug.Log(">>>ResourceObject Destroy:" + this.bundleUrl);
                }
                assetBundle = null;
            }
            catch (Exception)
            {
                assetBundle = null;
            }
        }
        // The map is set to null after clearing, so no other member may be called on this object
        // after Destroy.
        assetDic.Clear();
        assetDic = null;
    }

    public void DestroyAssets()
    {
        foreach (var item in assetDic)
        {
            item.Value.Destroy();
        }
        Debug.Log(">>>ResourceObject Destroy:" + this.bundleUrl);
    }
}

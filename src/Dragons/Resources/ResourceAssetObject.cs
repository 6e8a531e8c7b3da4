/*
 * Holds one named asset inside a bundle, with its type, status, the loaded object or payload and a
 * queue of finish callbacks. Callbacks are queued with AddCallback while the asset is pending and
 * fired all at once by the parameterless InvokeCallback. A callback receives a payload chosen by
 * the asset type, and only while the status is Valid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class ResourceAssetObject
{
    /// <summary>
    /// Static, so the counter is shared by every instance and each queued callback gets a distinct
    /// key.
    /// </summary>
    private static long GUID_Event;
    private Dictionary<string, Delegate> finish_Callbacks;

    public string name = string.Empty;
    public string resText = string.Empty;
    public ResourceAssetType type;
    public ResourceAssetStatus status;

    public UnityEngine.Object unityObj;

    /// <summary>
    /// Payload passed to callbacks when the type is Download.
    /// </summary>
    public byte[] downloadBytes;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_name">名称</param>
    /// <param name="_type">类型</param>
    /// <param name="onFinished">回调方法</param>
    public ResourceAssetObject(string _name, ResourceAssetType _type, Delegate onFinished = null)
    {
        name = _name;
        type = _type;
        finish_Callbacks = new Dictionary<string, Delegate>();
        if (onFinished != null)
        {
            AddCallback(onFinished);
        }
    }

    public void SetStatus(ResourceAssetStatus _status)
    {
        status = _status;
    }

    /// <summary>
    /// Status becomes Valid, which is the condition InvokeCallback checks before calling anything.
    /// </summary>
    public void FinishLoadAsset(UnityEngine.Object _asset)
    {
        this.SetStatus(ResourceAssetStatus.Valid);
        unityObj = _asset;
    }

    public void FinishLoadScene(UnityEngine.Object _asset)
    {
        this.SetStatus(ResourceAssetStatus.Valid);
        unityObj = _asset;
    }

    public void AddCallback(Delegate callback)
    {
        GUID_Event++;
        string eventID = GUID_Event.ToString();
        finish_Callbacks.Add(eventID, callback);
    }

    /// <summary>
    /// Fires each queued callback, then empties the queue; if the status is not Valid every call
    /// returns early and the queue is still cleared.
    /// </summary>
    public void InvokeCallback()
    {
        //遍历,触发
        foreach (var c in finish_Callbacks.Values)
        {
            InvokeCallback(c);
        }
        finish_Callbacks.Clear();
    }

    /// <summary>
    /// The target method must take a single parameter matching the payload: resText for Null, the
    /// text for TextAsset, the asset name for Scene, downloadBytes for Download, and unityObj for
    /// the other listed types.
    /// </summary>
    public void InvokeCallback(Delegate callback)
    {
        // Returns silently while the asset is still loading, decompressing or invalid.
        if (this.status != ResourceAssetStatus.Valid)
        {
            return;
        }

        if (callback == null)
        {
            Debug.LogError("ResourceObject::InvokeCallback callback is null!!!");
            return;
        }
        if (callback.Method == null)
        {
            Debug.LogError("ResourceObject::InvokeCallback callback.Method is null!!!");
            return;
        }
        if (
            this.type == ResourceAssetType.Null)
            callback.Method.Invoke(callback.Target, new object[] { this.resText });
        else if (this.type == ResourceAssetType.TextAsset)
            callback.Method.Invoke(callback.Target, new object[] { ((TextAsset)unityObj).text });
        else if (this.type == ResourceAssetType.Scene)
            callback.Method.Invoke(callback.Target, new object[] { this.name });
        else if (this.type == ResourceAssetType.GameObject)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
        else if (this.type == ResourceAssetType.Texture)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
        else if (this.type == ResourceAssetType.Audio)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
        else if (this.type == ResourceAssetType.Animation)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
        else if (this.type == ResourceAssetType.Mesh)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
        else if (this.type == ResourceAssetType.Download)
            callback.Method.Invoke(callback.Target, new object[] { downloadBytes });
        else if (this.type == ResourceAssetType.Object)
            callback.Method.Invoke(callback.Target, new object[] { unityObj });
    }

    public void Destroy()
    {
        if (unityObj)
        {
        }
    }
}

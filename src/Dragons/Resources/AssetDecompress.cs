/*
 * Loads one named asset out of an already-open AssetBundle asynchronously. Decompress marks the
 * asset as Decompressing on the ResourceObject and starts a coroutine on the RedyResLoad
 * singleton. The coroutine picks the Unity type from the asset's recorded ResourceAssetType and
 * waits for the load request. It then either hands the loaded object to the ResourceObject and
 * fires its callback, or marks the asset Invalid and invokes the failure delegate. Timing and
 * memory logging happen only when IsDebugLog is set.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// 资源解压缩脚本
/// </summary>
class AssetDecompress
{
    public AssetDecompress() { }

    internal void Decompress(ResourceObject resObj, string assetName, System.Delegate onFailed)
    {
        // The status is set before the coroutine starts, so the asset reads as Decompressing for
        // the whole time the async load is in flight.
        resObj.SetStatus(assetName, ResourceAssetStatus.Decompressing);
        // This class has no MonoBehaviour base and cannot start coroutines itself, so it borrows
        // the RedyResLoad instance to run the loader.
        SingletonMonoRes<RedyResLoad>.Instance.StartCoroutine(CoroutineAsset(resObj, assetName, onFailed));
    }

    #region Decompress

    private IEnumerator CoroutineAsset(ResourceObject resObj, string assetName, System.Delegate onFailed)
    {
        Stopwatch stopwatch = null;
        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();
        }
        ResourceAssetType type = resObj.GetType(assetName);
        AssetBundleRequest assetBundleRequest = null;
        // Each ResourceAssetType maps to the Unity type passed to LoadAssetAsync; for example,
        // Audio loads as AudioClip and Texture as Texture, while Object asks for the base
        // UnityEngine.Object type.
        switch (type)
        {
            case ResourceAssetType.Texture:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(Texture));
                break;
            case ResourceAssetType.Animation:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(AnimationClip));
                break;
            case ResourceAssetType.Audio:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(AudioClip));
                break;
            case ResourceAssetType.GameObject:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(GameObject));
                break;
            case ResourceAssetType.Mesh:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(Mesh));
                break;
            case ResourceAssetType.Object:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(UnityEngine.Object));
                break;
            case ResourceAssetType.TextAsset:
                assetBundleRequest = resObj.assetBundle.LoadAssetAsync(assetName, typeof(TextAsset));
                break;
            default:
                UnityEngine.Debug.LogError("The resource with type:" + type + " does not need to be decompress!!");
                break;
        }
        // Yielding the AssetBundleRequest suspends the coroutine until Unity reports the load as
        // done.
        yield return assetBundleRequest;
        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            stopwatch.Stop();
            UnityEngine.Debug.Log(">>>CoroutineAsset assetName:" + assetName + ",use time:" + stopwatch.ElapsedMilliseconds);
        }
        // A null asset means the bundle produced nothing under this name and requested type, which
        // leads to the Invalid branch below.
        if (assetBundleRequest.asset != null)
        {
            OnDecompressed(assetBundleRequest.asset, resObj, type, assetName);
        }
        else
        {
            resObj.SetStatus(assetName, ResourceAssetStatus.Invalid);
            if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
            {
                UnityEngine.Debug.LogError(">>>CoroutineAsset Failed assetName:" + assetName + ",bundleUrl:" + resObj.bundleUrl);
            }
            if (onFailed != null)
            {
                // The delegate is invoked through reflection with a null argument list, so
                // onFailed has to point at a parameterless method.
                onFailed.Method.Invoke(onFailed.Target, null);
            }
        }
    }

    private void OnDecompressed(UnityEngine.Object asset, ResourceObject resObj, ResourceAssetType type, string assetName)
    {
        int runtimeMemorySize = 0;
        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            if (asset is UnityEngine.Object)
            {
                runtimeMemorySize = UnityEngine.Profiler.GetRuntimeMemorySize(asset);
            }
            UnityEngine.Debug.Log(">>>Asset object url:" + asset.name + "type:" + type + " using: " + runtimeMemorySize + "Bytes");
        }
        // The loaded object is stored on the ResourceObject first, and only then does
        // InvokeCallback run for the same asset name.
        resObj.FinishLoadAsset(assetName, asset);
        resObj.InvokeCallback(assetName);
    }
    #endregion

}

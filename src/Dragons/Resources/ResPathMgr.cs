/*
 * Builds file paths and URLs for asset bundles in three places: bundles packaged with the build,
 * upgrade bundles stored locally, and the server copy. The constructor sets every root once from
 * Application.platform. GetInsidePath, GetUpgradePath and GetServerPath each join a type folder
 * and a name onto one of those roots, lower-casing both. ConvertServerToUpgrade maps a server URL
 * onto the local upgrade folder by replacing the server root prefix.
 */
using System;
using UnityEngine;

public class ResPathMgr : Singleton<ResPathMgr>
{
    /// <summary>
    /// Hierarchy窗口资源目录名
    /// </summary>
    public static string RawFolderName = "Raw";
    /// <summary>
    /// 输出资源目录
    /// </summary>
    public static string OutputFolderName = "StreamingAssets/PC";

    /// <summary>
    /// 内置资源AB包根目录
    /// </summary>
    private string packageResRootPath;
    /// <summary>
    /// 升级资源AB包根目录
    /// </summary>
    private string upgradeResRootPath;

    /// <summary>
    /// 升级资源AB包根目录，不带File
    /// </summary>
    private string upgradeResRootPathWithoutFile;
    /// <summary>
    /// 升级资源AB包根目录
    /// </summary>
    public string UpgradeResRootPath
    {
        get { return upgradeResRootPath; }
    }

    /// <summary>
    /// 升级资源AB包根目录，不带Flie
    /// </summary>
    public string UpgradeResPathWithoutFile
    {
        get { return upgradeResRootPathWithoutFile; }
    }

    /// <summary>
    /// 内置AB包根目录
    /// </summary>
    public string PackageResRootPath
    {
        get
        {
            return packageResRootPath;
        }
    }

    /// <summary>
    /// 服务器资源AB包根目录
    /// </summary>
    private string serverResRootPath;
    /// <summary>
    /// 服务器升级资源AB包根目录URL
    /// </summary>
    public string ServerResRootPath
    {
        // Returned lower-cased so it matches the lower-cased strings that GetServerPath builds and
        // that ConvertServerToUpgrade searches.
        get { return serverResRootPath.ToLower(); }
    }

    /// <summary>
    /// 服务器升级资源根目录
    /// </summary>
    private string serverBaseUrl;

    public ResPathMgr()
    {
        // The server base comes from the SERVER_BASE_URL environment variable when it is set, and
        // otherwise from a fixed default.
        this.serverBaseUrl = Environment.GetEnvironmentVariable("SERVER_BASE_URL") ?? "http://data.example/ar_resource/serverassetdata";
        // Only the platforms listed below get roots; on any other platform every root field stays
        // null.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                packageResRootPath = "file:///" + Application.streamingAssetsPath + "/PC";
                upgradeResRootPath = "file:///" + Application.dataPath + "/UpgradeBundles/PC";
                // The same directory as upgradeResRootPath but without the URL scheme, so it can
                // be used as a plain file-system path and as the replacement target in
                // ConvertServerToUpgrade.
                upgradeResRootPathWithoutFile = Application.dataPath + "/UpgradeBundles/PC";
                serverResRootPath = serverBaseUrl + "/PC";
                break;
            case RuntimePlatform.IPhonePlayer:
                packageResRootPath = "file://" + Application.streamingAssetsPath + "/IOS";
                upgradeResRootPath = "file://" + Application.persistentDataPath + "/IOS";
                upgradeResRootPathWithoutFile = Application.persistentDataPath + "/IOS";
                serverResRootPath = serverBaseUrl + "/IOS";
                break;
            case RuntimePlatform.Android:
                // On Android, Application.dataPath is the APK itself, so packaged bundles are
                // addressed with a jar:file URL into its assets/bundles folder.
                packageResRootPath = "jar:file:///" + Application.dataPath + "!/assets/bundles";
                upgradeResRootPath = "file:///" + Application.persistentDataPath + "/bundles";
                upgradeResRootPathWithoutFile = Application.persistentDataPath + "/bundles";
                serverResRootPath = serverBaseUrl + "/Android";
                break;
        }
    }
    /// <summary>
    /// 获取路径
    /// 资源类型：getPath({typeFolder})/{name+.ab or Prefab path or ...}
    /// </summary>
    /// <param name="typeFolder">类型文件夹</param>
    /// <param name="name">名称</param>
    /// <returns></returns>
    public string GetResPathAuto(string typeFolder, string name)
    {
        string resAutoPath = string.Empty;

        //测试环境，直接调用升级资源库路径
        resAutoPath = this.GetUpgradePath(typeFolder, name);
        return resAutoPath;
    }

    /// <summary>
    /// 内置资源库中的单个文件的路径
    /// </summary>
    /// <param name="typeFolder"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetInsidePath(string typeFolder, string name)
    {
        string resPath = this.packageResRootPath;

        //处理typeFolder
        if (typeFolder.StartsWith("/"))
        {
            resPath += typeFolder.ToLower();
        }
        else
        {
            resPath = resPath + "/" + typeFolder.ToLower();
        }

        //处理name
        if (name.StartsWith("/"))
        {
            resPath += name.ToLower();
        }
        else
        {
            resPath = resPath + "/" + name.ToLower();
        }

        return resPath;
    }

    /// <summary>
    /// 升级资源库中的单个文件的路径
    /// </summary>
    /// <param name="typeFolder"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetUpgradePath(string typeFolder, string name)
    {
        string resPath = upgradeResRootPath;

        //处理typeFolder
        if (typeFolder.StartsWith("/"))
        {
            resPath += typeFolder.ToLower();
        }
        else
        {
            resPath = resPath + "/" + typeFolder.ToLower();
        }

        //处理name
        if (name.StartsWith("/"))
        {
            resPath += name.ToLower();
        }
        else
        {
            resPath = resPath + "/" + name.ToLower();
        }

        return resPath;
    }

    /// <summary>
    /// 服务器资源库中的单个文件的路径
    /// </summary>
    /// <param name="typeFolder"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetServerPath(string typeFolder, string name)
    {
        string resPath = serverResRootPath;

        //处理typeFolder
        if (!string.IsNullOrEmpty(typeFolder))
        {
            if (typeFolder.StartsWith("/"))
            {
                resPath += typeFolder.ToLower();
            }
            else
            {
                resPath = resPath + "/" + typeFolder.ToLower();
            }
        }

        //处理name
        if (!string.IsNullOrEmpty(name))
        {
            if (name.StartsWith("/"))
            {
                resPath += name.ToLower();
            }
            else
            {
                resPath = resPath + "/" + name.ToLower();
            }
        }

        return resPath.ToLower();
    }
    /// <summary>
    /// 服务器路径转为本地升级资源路径
    /// </summary>
    /// <param name="_serverPath"></param>
    public string ConvertServerToUpgrade(string _serverPath)
    {
        // Lower-casing first lets the lower-cased ServerResRootPath match. On Android, for
        // example, <server>/android/audio/hit.ab becomes
        // <persistentDataPath>/bundles/audio/hit.ab, with the replacement root keeping its
        // original case. A path that does not contain the server root comes back lower-cased but
        // otherwise unchanged.
        _serverPath = _serverPath.ToLower();
        _serverPath = _serverPath.Replace(ServerResRootPath, upgradeResRootPathWithoutFile);
        return _serverPath;
    }

}

/*
 * Works out which bundles must be downloaded by comparing a path-to-MD5 list from the server with
 * the one saved locally. CheckResourceList stores the callback and starts a coroutine chain on the
 * RedyResLoad instance. The chain fetches and parses the server file, then loads the local file or
 * writes an empty one, and then CompareResourceVersion builds the update list and passes it to the
 * callback. A download or load error logs and ends the chain, so in that case the callback is not
 * called. AddLocalVersionFile records a path's MD5 in the local file, so a later check no longer
 * lists it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Security;
using Mono.Xml;
using System.Text;

/// <summary>
/// 版本文件管理器
/// 1.对比网络上的版本文件和本地的版本文件，并将差异信息保存下来
/// </summary>
public class VersionFileMgr : Singleton<VersionFileMgr>
{
    private const string VERSION_FILE_NAME = "BundleVersion.xml";
    /// <summary>
    /// Both paths are built when the singleton is constructed, so ResPathMgr must already return
    /// its final roots by then.
    /// </summary>
    private string fileServerUrl = Singleton<ResPathMgr>.Instance.ServerResRootPath + "/" + VERSION_FILE_NAME;
    private string fileLocalPath = Singleton<ResPathMgr>.Instance.UpgradeResRootPath + "/" + VERSION_FILE_NAME;
    private Delegate onCheckFinish;
    private Dictionary<string, string> serverResourceList;
    private Dictionary<string, string> localResourceList;
    private Dictionary<string, string> resourceNeedUpdateList;
    private bool canUpdate = false;

    public VersionFileMgr()
    {
        serverResourceList = new Dictionary<string, string>();
        localResourceList = new Dictionary<string, string>();
        resourceNeedUpdateList = new Dictionary<string, string>();
    }

    /// <summary>
    /// Reading this property consumes the flag: it returns true once after a comparison that found
    /// differences, then false until the next such comparison.
    /// </summary>
    public bool CanUpdate
    {
        get
        {
            if (canUpdate)
            {
                Debug.Log(">>>CanUpdate true!");
                canUpdate = false;
                return true;
            }
            return false;
        }
    }

    public void CheckResourceList(Delegate _onCheckFinish)
    {
        onCheckFinish = _onCheckFinish;
        SingletonMonoRes<RedyResLoad>.Instance.StartCoroutine(DownloadServerVersionFile());
    }

    /// <summary>
    /// Returns the live dictionary, which CompareResourceVersion clears and refills on the next
    /// check.
    /// </summary>
    public Dictionary<string, string> GetNeewDownloadResourceList()
    {
        return resourceNeedUpdateList;
    }

    /// <summary>
    /// 下载网上的版本资源文件
    /// </summary>
    /// <returns>The download server version file.</returns>
    public IEnumerator DownloadServerVersionFile()
    {
        WWW ServerVersionInfo = new WWW(fileServerUrl);
        yield return ServerVersionInfo;
        if (ServerVersionInfo.error != null)
        {
            Debug.LogError(">>>DownloadServerVersionFile Error：" + ServerVersionInfo.error);
            yield break;
        }
        else
        {
            if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
            {
                Debug.Log(">>>Version Server Text:" + ServerVersionInfo.text);
            }
            // Parsing fills serverResourceList before the local step starts, because the
            // comparison reads both lists.
            ParserVersionFile(ServerVersionInfo.text, serverResourceList);
            ServerVersionInfo.Dispose();
            ServerVersionInfo = null;
        }

        SingletonMonoRes<RedyResLoad>.Instance.StartCoroutine(LoadLocalVersionFile());
    }

    /// <summary>
    /// 加载本地的版本将资源文件
    /// </summary>
    /// <returns>The local version file.</returns>
    public IEnumerator LoadLocalVersionFile()
    {
        if (File.Exists(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile + "/" + VERSION_FILE_NAME))
        {
            WWW LocalVersionInfo = new WWW(fileLocalPath);
            yield return LocalVersionInfo;
            if (LocalVersionInfo.error != null)
            {
                Debug.LogError(">>>LoadLocalVersionFile Error:" + LocalVersionInfo.error);
                yield break;
            }
            else
            {
                if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
                {
                    Debug.Log(">>>Version Local Text:" + LocalVersionInfo.text);
                }
                ParserVersionFile(LocalVersionInfo.text, localResourceList);
                LocalVersionInfo.Dispose();
                LocalVersionInfo = null;
            }
        }
        else
        {
            // The new file holds only an empty xml root and localResourceList is not filled here,
            // so on a first run every server entry counts as new.
            CreateLocalVersionFile();
        }

        CompareResourceVersion();
    }

    private void CreateLocalVersionFile()
    {
        if (!Directory.Exists(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile))
        {
            Directory.CreateDirectory(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile);
        }

        SecurityElement ElementInfoXml = new SecurityElement("xml");

        FileStream CreateLocalVersionInfo = new FileStream(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile + "/" + VERSION_FILE_NAME, FileMode.Create);
        byte[] writer = System.Text.Encoding.UTF8.GetBytes(ElementInfoXml.ToString().Replace('\\', '/'));

        CreateLocalVersionInfo.Write(writer, 0, writer.Length);
        CreateLocalVersionInfo.Flush();
        CreateLocalVersionInfo.Close();
        CreateLocalVersionInfo.Dispose();

        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            Debug.Log(">>>生成版本本地文件!");
        }
    }

    public void AddLocalVersionFile(string path, string md5)
    {
        Debug.Log(">>>AddLocalVersionFile path:" + path + ",md5:" + md5);
        XmlDocument docu = new XmlDocument();
        // With no resolver set, loading the document does not fetch external resources that it
        // references.
        docu.XmlResolver = null;
        docu.Load(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile + "/" + VERSION_FILE_NAME);
        XmlNode xn = docu.SelectSingleNode("xml");

        bool isExsit = false;
        XmlNodeList xnlist = xn.ChildNodes;
        foreach (XmlNode item in xnlist)
        {
            // Each child of the root must carry path and md5 attributes, otherwise reading Value
            // throws.
            string valueName = item.Attributes["path"].Value;
            // Paths match without regard to case, so an entry that differs only in case is updated
            // rather than duplicated.
            if (valueName.Equals(path, StringComparison.OrdinalIgnoreCase))
            {
                item.Attributes["md5"].Value = md5;
                isExsit = true;
                break;
            }
        }

        if (!isExsit)
        {
            XmlElement ele = docu.CreateElement("node");
            ele.SetAttribute("path", path);
            ele.SetAttribute("md5", md5);
            xn.AppendChild(ele);
        }
        docu.Save(Singleton<ResPathMgr>.Instance.UpgradeResPathWithoutFile + "/" + VERSION_FILE_NAME);
    }

    /// <summary>
    /// 对比下载下来的资源文件，并返回需要更新的资源列表
    /// </summary>
    private void CompareResourceVersion()
    {
        resourceNeedUpdateList.Clear();

        foreach (KeyValuePair<string, string> item in serverResourceList)
        {
            if (!localResourceList.ContainsKey(item.Key))
            {
                resourceNeedUpdateList.Add(item.Key, item.Value);
            }
            else
            {
                // MD5 strings are compared ordinally, case included. For example, server {a: 11,
                // b: 22} against local {a: 11, b: 33} gives {b: 22}. A path found only on the
                // server is added too, and a path found only in the local file is ignored.
                if (!item.Value.Equals(localResourceList[item.Key]))
                {
                    resourceNeedUpdateList.Add(item.Key, item.Value);
                }
            }
        }

        if (SingletonMonoRes<RedyResLoad>.Instance.IsDebugLog)
        {
            Debug.Log(">>>CompareResourceVersion Count:" + resourceNeedUpdateList.Count);
            foreach (var item in resourceNeedUpdateList)
            {
                Debug.Log(">>>CompareResourceVersion Item:" + item);
            }
        }

        if (resourceNeedUpdateList.Count > 0)
        {
            canUpdate = true;
        }

        if (onCheckFinish != null)
        {
            // The callback is called through reflection with one argument, so its target method
            // must take a single Dictionary<string, string>.
            onCheckFinish.Method.Invoke(onCheckFinish.Target, new object[] { resourceNeedUpdateList });
        }
    }

    /// <summary>
    /// 解析版本文件
    /// </summary>
    /// <param name="versionText">版本文件</param>
    /// <param name="resInfos">返回解析出来的MD5数据</param>
    private void ParserVersionFile(string versionText, Dictionary<string, string> resInfos)
    {
        // On empty text the target dictionary is left unchanged and keeps whatever it held before.
        if (string.IsNullOrEmpty(versionText))
        {
            Debug.Log(">>>version text is empty!");
            return;
        }

        if (resInfos == null)
        {
            resInfos = new Dictionary<string, string>();
        }
        resInfos.Clear();

        SecurityParser SP = new SecurityParser();
        SP.LoadXml(versionText);
        SecurityElement SE = SP.ToXml();

        ArrayList Elem = SE.Children;
        if (Elem != null && Elem.Count > 0)
        {
            for (int a = 0; a < Elem.Count; a++)
            {
                SecurityElement SEGet = Elem[a] as SecurityElement;
                string path = SEGet.Attribute("path");
                string md5 = SEGet.Attribute("md5");
                // The indexer means a repeated path keeps its last MD5. A child without a path
                // attribute yields a null key, which the dictionary rejects.
                resInfos[path] = md5;
            }
        }
    }
}

/*
 * Bridges Unity to the hosting Android activity. The constructor looks up UnityPlayer's current
 * activity once. Each public method then calls a named Java method on that activity, passing a
 * non-empty string where one is needed. Exceptions thrown by a call are logged and swallowed, and
 * empty input is logged and skipped, so callers never get a failure signal back.
 */
using System;
using UnityEngine;

/// <summary>
/// Android管理器
/// </summary>
public class AndroidManager : Singleton<AndroidManager>
{
    private AndroidJavaClass jc;
    private AndroidJavaObject jo ;
    public AndroidManager()
    {
        // Runs at construction, and the activity found here is cached in jo. Every method below
        // reuses it, so they all target whichever activity was current at that moment.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //获取Activity  
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 返回Android主界面
    /// </summary>
    public void Exit()
    {
        try
        {
            Logger.Log("退出游戏界面，返回安卓界面！");
            // The Java method is called with no arguments, and a Java-side exception surfaces here
            // as a C# exception that the catch below logs.
            jo.Call("exitUnitPager");
        }
        catch (Exception e)
        {
            Logger.Log(">>>Exit Error：" + e.Message);
        }
    }
    /// <summary>
    /// 分享文本
    /// </summary>
    /// <param name="_text"></param>
    public void ShareText(string _text)
    {
        try
        {
            if (!string.IsNullOrEmpty(_text))
            {
                // The text goes across as the single argument; ShareImage and showToast below use
                // the same guard-then-call shape with their own Java method names.
                jo.Call("onPress", _text);
            }
            else
            {
                Logger.Log(">>>ShareText Value Null!");
            }
        }
        catch (Exception e)
        {
            Logger.Log(">>>ShareText Error：" + e.Message);
        }
    }
    /// <summary>
    /// 分享图片
    /// </summary>
    /// <param name="_imgPath"></param>
    public void ShareImage(string _imgPath)
    {
        try
        {
            if (!string.IsNullOrEmpty(_imgPath))
            {
                jo.Call("ShareImage", _imgPath);
            }
            else
            {
                Logger.Log(">>>ShareImage Value Null!");
            }
        }
        catch (Exception e)
        {
            Logger.Log(">>>ShareImage Error：" + e.Message);
        }
    }
    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="content"></param>
    public void showToast(string content)
    {
        try
        {
            if (!string.IsNullOrEmpty(content))
            {
                jo.Call("showToast", content);
            }
            else
            {
                Logger.Log(">>>showToast Value Null!");
            }
        }
        catch (Exception e)
        {
            Logger.Log(">>>showToast Error：" + e.Message);
        }
    }

}

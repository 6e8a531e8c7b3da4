using UnityEngine;


/// <summary>
/// 运行时信息
/// </summary>
public class RuntimeInfo : Singleton<RuntimeInfo>
{
    /// <summary> 录制视频 </summary>
    public bool isRecordVideo = false;
    /// <summary> 隐藏界面 </summary>
    public bool isUIHide = false;
    /// <summary> 关闭手指动画 </summary>
    public bool isCancleFinger = false;
    /// <summary> 当前子场景Id </summary>
    public int sceneId;
}

/*
 * A photo preview that, during Init, captures the main camera at screen size, saves it as a PNG
 * under persistentDataPath and shows it in TexPhoto. The photo is sized to three quarters of the
 * screen over a full-screen background. The close button publishes PHOTO_VIEW_EXIT, and the share
 * button hands the saved path to the Android manager. The capture has no exception handling, so a
 * failure in rendering or writing propagates out of the constructor.
 */
using System;
using UnityEngine;
using System.IO;

public class PhotoView : BaseUI
{
    private UIButton _BtnClose;
    private UIButton _BtnShare2;
    private UITexture _TexPhoto;
    private UITexture _TexBg;

    private string photoPath = string.Empty;

    public PhotoView(string assetPath)
        :base(assetPath)
    {
        // The constructor body runs after BaseUI's constructor has called Init, so both textures
        // are already found here. On a 1920x1080 screen the photo becomes 1440x810 and the
        // background fills the screen.
        _TexPhoto.SetDimensions((int)(Screen.width * 0.75f),(int)( Screen.height * 0.75f));
        _TexBg.SetDimensions(Screen.width, Screen.height);
    }

    protected override void Init()
    {
        base.Init();
        _BtnClose = GetComponentByName<UIButton>("BtnClose");
        _BtnShare2 = GetComponentByName<UIButton>("BtnShare2");
        _TexPhoto = GetComponentByName<UITexture>("TexPhoto");
        _TexBg = GetComponentByName<UITexture>("TexBg");

        Texture tex = CaptureCamera(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
        _TexPhoto.mainTexture = tex;
    }

    protected override void InitEvent()
    {
        base.InitEvent();
        UIEventListener.Get(_BtnClose.gameObject).onClick = OnBtnCloseClick;
        UIEventListener.Get(_BtnShare2.gameObject).onClick = OnBtnShare2Click;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        UIEventListener.Get(_BtnClose.gameObject).onClick = null;
        UIEventListener.Get(_BtnShare2.gameObject).onClick = null;
    }

    public override void Destory()
    {
        // Frees the capture texture created in code before the base view teardown.
        GameObject.Destroy(_TexPhoto.mainTexture);
        base.Destory();
    }

    private void OnBtnCloseClick(GameObject go)
    {
		GamePublisher.Publish(EventConst.PHOTO_VIEW_EXIT,this);    
    }

    private void OnBtnShare2Click(GameObject go)
    {
        Singleton<AndroidManager>.Instance.ShareImage(photoPath);
    }

    Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        // 创建一个RenderTexture对象  
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
        camera.targetTexture = rt;
        camera.Render();
 
        // 激活这个rt, 并从中中读取像素。  
        RenderTexture.active = rt;
        // RGB24 without mipmaps, unlike the share view's ARGB32 with mipmaps; ReadPixels copies
        // the rect from the active render texture into it.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素  
        screenShot.Apply();

        // 重置相关参数，使用camera继续在屏幕上显示  
        camera.targetTexture = null;
        RenderTexture.active = null;
        // The camera goes back to drawing on screen before the temporary render texture is
        // destroyed.
        GameObject.Destroy(rt);
        // 最后将这些纹理数据，成一个png图片文件  
        byte[] bytes = screenShot.EncodeToPNG();
 
        //创建保存拍屏文件的文件夹路径  
        string folderPath = Application.persistentDataPath + "/MyScreenShot";
        //当图片文件夹不存在  
        if (!Directory.Exists(folderPath)) {
            //如果不存在就创建拍屏屏保存文件目录  
            Directory.CreateDirectory(folderPath);
            Logger.Log(">>>OnBtnAutoFocusClick  CreateDirectory!" + folderPath);
        }
        else {
            Logger.Log(">>>OnBtnAutoFocusClick  Dir:" + folderPath);
        }

        //设置拍照屏幕截图保存到本地文件名称  
        photoPath = folderPath + "/Screenshot" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";

        //保存屏幕截图  
        File.WriteAllBytes(photoPath, bytes);
        Logger.Log(string.Format("产生了一张照片: {0}", photoPath));


        return screenShot;
    }

    
}

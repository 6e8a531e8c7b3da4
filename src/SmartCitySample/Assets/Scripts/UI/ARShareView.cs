/*
 * A share screen that, during Init, renders the main camera into an off-screen texture, writes it
 * as a PNG under persistentDataPath and shows it in TexPhoto. The saved file path is kept in
 * photoPath and passed to the Android manager by the share button. It is cleared if the capture
 * throws, so the success toast only appears after a file was written. Closing publishes
 * ARUI_SHARE_VIEW_EXIT, and Destory frees the captured texture before the base teardown.
 */
using System;
using UnityEngine;
using System.IO;

public class ARShareView : BaseUI
{
    private UISprite _SprClose;
    private UISprite _SprShare;
    private UITexture _TexPhoto;

    private float zoomFactor=0.75f;//图片放大倍数

    /// <summary>
    /// Derived-class field initialisers run before the base constructor calls Init, so the path
    /// written by CaptureCamera during Init is not reset afterwards.
    /// </summary>
    private string photoPath = string.Empty;

    public ARShareView(string assetPath)
        : base(assetPath)
    {
       
    }

    protected override void Init()
    {
        base.Init();
        _SprClose = GetComponentByName<UISprite>("SprClose");
        _SprShare = GetComponentByName<UISprite>("SprShare");
        _TexPhoto = GetComponentByName<UITexture>("TexPhoto");

        Texture tex = CaptureCamera(Camera.main, new Rect(0, 0, Screen.width, Screen.height));
        _TexPhoto.mainTexture = tex;

        //拍照保存成功
        if (!string.IsNullOrEmpty(photoPath))
            Singleton<AndroidManager>.Instance.showToast("拍照保存成功");
    }

    protected override void InitEvent()
    {
        base.InitEvent();
        // Plain assignment replaces any handler already on these objects, and RemoveEvent sets
        // them back to null.
        UIEventListener.Get(_SprClose.gameObject).onClick = OnSprCloseClick;
        UIEventListener.Get(_SprShare.gameObject).onClick = OnSprShareClick;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        UIEventListener.Get(_SprClose.gameObject).onClick = null;
        UIEventListener.Get(_SprShare.gameObject).onClick = null;
    }

    public override void Destory()
    {
        // The captured Texture2D is created in code, so it is destroyed explicitly before the base
        // teardown.
        GameObject.Destroy(_TexPhoto.mainTexture);
        base.Destory();
    }

    private void OnSprCloseClick(GameObject go)
    {
        Logger.Log(">>>OnSprCloseClick ...");
        GamePublisher.Publish(EventConst.ARUI_SHARE_VIEW_EXIT,this );
    }

    private void OnSprShareClick(GameObject go)
    {
        Logger.Log(">>>OnSprShareClick ...");
        Singleton<AndroidManager>.Instance.ShareImage(photoPath);
    }

    //拍摄截屏功能
    Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        Texture2D screenShot = null;
        try
        {
            // For the capture, the camera uses deferred lighting and the directional light is
            // dimmed. Both are later set to fixed values (VertexLit, 1.35) rather than to what
            // they were before.
            camera.renderingPath = RenderingPath.DeferredLighting;
   
            GameObject mainLight=GameObject.Find("Directional Light");
            Light realLight = mainLight.GetComponent<Light>();
            realLight.intensity = 0.29f;

            // The camera renders once into this temporary texture. ReadPixels copies from
            // RenderTexture.active, which is why the texture is made active before reading and
            // reset to null, with targetTexture, afterwards.
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
            camera.targetTexture = rt;

            camera.Render();

            RenderTexture.active = rt;

            //把需捕捉的范围内Texture放进新建的Texture里
            screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, true);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();

            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(rt);

            byte[] bytes = screenShot.EncodeToPNG();
            string folderPath = Application.persistentDataPath + "/MyScreenShot";

            if (!Directory.Exists(folderPath))
            {
                //如果不存在就创建拍屏屏保存文件目录
                Directory.CreateDirectory(folderPath);
                Logger.Log(">>>OnBtnAutoFocusClick  CreateDirectory!" + folderPath);
            }
            else
            {
                Logger.Log(">>>OnBtnAutoFocusClick  Dir:" + folderPath);
            }

            // The name carries a timestamp to the second, so two captures in the same second share
            // one file and the second overwrites the first.
            photoPath = folderPath + "/Screenshot" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            File.WriteAllBytes(photoPath, bytes);

            camera.renderingPath = RenderingPath.VertexLit;
            realLight.intensity = 1.35f;

            Logger.Log(string.Format("产生了一张照片: {0}", photoPath));
        }
        catch (Exception e)
        {
            Logger.Log(">>>CaptureCamera Error:"+e.Message);
            // Clearing the path on any failure makes Init skip the success toast; whatever
            // screenShot holds at that point is still returned.
            photoPath = string.Empty;
        }
        return screenShot;
    }
}

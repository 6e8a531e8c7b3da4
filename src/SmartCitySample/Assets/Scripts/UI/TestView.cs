/*
 * Holds a single animation button item, whose click sends a PlayAni message with its animation
 * name to the shared model root, and an empty test view.
 */
using UnityEngine;

public class AniButtonItemView : BaseUI
{
    private UIButton _BtnPlay;

    private string aniName=string.Empty;

    public AniButtonItemView(string assert,string _aniName)
        :base(assert)
    {
        this.aniName = _aniName;
    }

    protected override void Init()
    {
        base.Init();
        this._BtnPlay = GetComponentByName<UIButton>("BtnPlay");


    }

    protected override void InitEvent()
    {
        base.InitEvent();
        // Assigning onClick replaces any handler already on that button instead of adding one;
        // RemoveEvent clears it by setting null.
        UIEventListener.Get(_BtnPlay.gameObject).onClick = OnBtnPlayClick;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        UIEventListener.Get(_BtnPlay.gameObject).onClick = null;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void OnBtnPlayClick(GameObject go)
    {
        // With an empty name the click does nothing.
        if (!string.IsNullOrEmpty(aniName))
        {
            Logger.Log(">>>OnBtnPlayClick:"+this.aniName);
            // SendMessage calls a method named PlayAni on every MonoBehaviour attached to the
            // model root object.
            Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("PlayAni",this.aniName);
        }
    }
}

public class TestVIew : BaseUI
{
    public TestVIew(string assert)
        : base(assert)
    {
    }
}

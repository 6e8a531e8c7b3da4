/*
 * Loading-progress view: a sprite's fill shows overall progress and a label shows the current
 * index over a total count fixed at construction.
 */
using UnityEngine;

public class ResourceUpdateView : BaseUI
{
    private int totalCount;
    /// <summary>
    /// 加载进度条
    /// </summary>
    private UISprite _SprProgress;
    private UILabel _LbStat;

    public ResourceUpdateView(string assetPath,int _totalCount)
        : base(assetPath)
    {
        this.totalCount = _totalCount;
    }

    protected override void Init()
    {
        base.Init();
        this._SprProgress = GetComponentByName<UISprite>("SprProgress");
        this._LbStat = GetComponentByName<UILabel>("LbStat");
        // Fill starts empty; UpdateProgress writes percent straight to fillAmount, so callers pass
        // a 0–1 fraction.
        this._SprProgress.fillAmount = 0.0f;
    }

    protected override void InitEvent()
    {
        base.InitEvent();
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
    }

    public void UpdateProgress(float percent)
    {
        this._SprProgress.fillAmount = percent;
    }

    public void UpdateCurrIndex(int _index)
    {
        // Example: index 3 with totalCount 10 shows "3/10".
        _LbStat.text = _index + "/" + this.totalCount;
    }
}

/*
 * Owns at most one resource-update view. The first show creates it with the total count, and later
 * shows reuse it and ignore the new count. Index and progress updates are dropped while no view
 * exists. Destroy tears the view down and clears the field, so the next show builds a fresh one.
 */
using UnityEngine;

public class CommonUIModule : BaseModule
{
    /// <summary>
    /// 资源更新
    /// </summary>
    private ResourceUpdateView _ResourceUpdateView;

    public CommonUIModule()
    {

    }

    public void ShowResourceUpdateView(int totalCount)
    {
        if (this._ResourceUpdateView == null)
        {
            this._ResourceUpdateView = new ResourceUpdateView(URLConst.RESOURCE_UPDATE_VIEW, totalCount);
        }
        this._ResourceUpdateView.Show();
    }

    public void DestroyResourceUpdateView()
    {
        if (this._ResourceUpdateView != null)
        {
            this._ResourceUpdateView.Destory();
            this._ResourceUpdateView = null;
        }
    }

    public void UpdateResourceUpdateIndex(int index)
    {
        if (this._ResourceUpdateView != null)
        {
            this._ResourceUpdateView.UpdateCurrIndex(index);
        }
    }

    public void UpdateResourceUpdateProgress(float percent)
    {
        if (this._ResourceUpdateView != null)
        {
            this._ResourceUpdateView.UpdateProgress(percent);
        }
    }


}

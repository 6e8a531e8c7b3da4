/*
 * Loads the UI root under a given parent and lists every view ever shown, so all can be destroyed
 * together. Init must run first, since it creates GameUi. Hide keeps a view in the list and only
 * Destroy removes one. Destory destroys each listed view and then the root.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager
{
    private static UIManager _instance;
    /// <summary>
    /// 已显示过的界面
    /// </summary>
    private List<BaseUI> _uiList = new List<BaseUI>();
    private int _depth;

    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// UI根节点，所有界面的父对象
    /// </summary>
    public GameObject GameUi { get; private set; }

    public void Init(GameObject parent)
    {
        GameUi = Object.Instantiate(Resources.Load(URLConst.UiAssetUrl(URLConst.APP_UI), typeof(Object))) as GameObject;
        GameUi.transform.parent = parent.transform;
        GameUi.transform.localPosition = Vector3.zero;
    }

    public void Show(BaseUI ui)
    {
        if (!_uiList.Contains(ui))
        {
            _uiList.Add(ui);
        }
        NGUITools.SetActive(ui.UiObject, true);
        ui.bShow = true;
        // _depth only grows, so each Show passes a value above all earlier ones. For example,
        // showing A, then B, then A again passes 1, 2 and 3.
        ui.UpdateDepths(++_depth);
    }

    public void Hide(BaseUI ui)
    {
        NGUITools.SetActive(ui.UiObject, false);
        ui.bShow = false;
    }

    public void Destroy(BaseUI ui)
    {
        _uiList.Remove(ui);
        Object.Destroy(ui.UiObject);
    }

    /// <summary>
    /// 销毁所有界面和UI根节点
    /// </summary>
    public void Destory()
    {
        foreach (BaseUI ui in _uiList)
        {
            Object.Destroy(ui.UiObject);
        }
        _uiList.Clear();
        Object.Destroy(GameUi);
    }
}

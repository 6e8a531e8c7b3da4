/*
 * Wraps one NGUI prefab as a screen-level view. The constructor loads and instantiates the prefab
 * hidden under UIManager's GameUi, then runs the Init and InitEvent hooks that subclasses override
 * to find widgets and attach handlers. Showing, hiding and destroying are handed to UIManager, and
 * Destory calls RemoveEvent first so handlers come off before teardown. When the prefab root has a
 * UIPanel, a collider child twice the screen size is added behind its widgets, and ClickEnable
 * switches it together with the root's own collider. UpdateDepths moves the root panel to a given
 * depth and, for views flagged with child panels, shifts every nested panel by the same amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public abstract class BaseUI : EventDispatcher,IzEventListener
{
    protected GameObject _uiObject;
    /// <summary>
    /// UI遮罩碰撞器
    /// </summary>
    public GameObject UIMaskCollider;
    /// <summary>
    /// Computed once when the class is first initialised, so later resolution changes do not resize
    /// it. On a 1920x1080 screen the shift by one gives 3840x2160.
    /// </summary>
    private static readonly Vector3 MASK_LAYER = new Vector3(Screen.width << 1, Screen.height << 1, 0f);
    //全局UI面板
    private UIPanel _uiPanel;
    /// <summary>
    /// 是否有子Panel
    /// </summary>
    private bool haveChildPanel;

    public object ShowData;

    protected IEnumerator _PreCoroutine;

    public bool IsView = true;


    /// <summary>
    /// UI碰撞器使能
    /// </summary>
    private bool _ClickEnable = true;

    /// <summary>
    /// The setter returns early when the value is unchanged. Otherwise it switches the mask's
    /// BoxCollider and the root's UIEventListener and BoxCollider together, so once loaded the root
    /// object must carry both components.
    /// </summary>
    public bool ClickEnable
    {

        get { return this._ClickEnable; }

        set
        {
            if (this._ClickEnable == value)
            {
                return;
            }
            this._ClickEnable = value;

            if (null != this.UIMaskCollider)
            {
                this.UIMaskCollider.GetComponent<BoxCollider>().enabled = value;
            }

            if (null != this.UiObject)
            {
                this.UiObject.GetComponent<UIEventListener>().enabled = value;
                this.UiObject.GetComponent<BoxCollider>().enabled = value;
            }
        }
    }


    /// <summary>
    /// 才查子Panel列表
    /// </summary>
    private List<UIPanel> _uiPanelList = new List<UIPanel>();
    /// <summary>
    /// 是否有子panel
    /// </summary>
    public bool bHaveChildPanel { get; set; }

    /// <summary>
    /// 当前是否显示
    /// </summary>
    public bool bShow { get; set; }

    /// <summary>
    /// UI 对象
    /// </summary>
    public GameObject UiObject
    {
        get
        {
            return _uiObject;
        }
    }

    public UIPanel _UIPanel
    {
        get
        {
            return _uiPanel;
        }
    }

    /// <summary>
    /// Order matters: LoadPanel must create UiObject before Init looks up child widgets and
    /// InitEvent attaches to them. bHaveChildPanel is only copied from the argument after both
    /// hooks have run, so overrides still read its default false.
    /// </summary>
    public BaseUI(string assertPath, bool _haveChildPanel=false)
    {
        this.haveChildPanel = _haveChildPanel;
        LoadPanel(assertPath,null);
        this.Init();
        this.InitEvent();
        this.bHaveChildPanel = this.haveChildPanel;
    }

    /// <summary>
    /// 加载界面
    /// </summary>
    protected virtual void LoadPanel(string assertPath,Transform parent)
    {

        UnityEngine.Object loadPrefab = Resources.Load(URLConst.UiAssetUrl(assertPath),typeof(UnityEngine.Object));
        // If the prefab is missing, the method logs and returns, leaving UiObject and _UIPanel
        // null and building no mask; the constructor still goes on to Init.
        if (loadPrefab == null)
        {
            Logger.LogError("Prefab Not Found:" + assertPath);
            return;
        }
        this._uiObject = GameObject.Instantiate(loadPrefab) as GameObject;
        _uiObject.transform.parent = (parent==null) ? UIManager.Instance.GameUi.transform : parent;
        _uiObject.transform.localPosition = Vector3.zero;
        _uiObject.transform.localScale = Vector3.one;
        _uiPanel = _uiObject.GetComponent<UIPanel>();
        // The mask is only built for prefabs whose root has a UIPanel. Its UIWidget at depth -1
        // sits below the panel's widgets, and turning off autoResizeBoxCollider keeps the collider
        // at the MASK_LAYER size instead of letting the widget resize it.
        if (_UIPanel != null)
        {
            {
                this.UIMaskCollider = new GameObject("UIMaskCollider");
                this.UIMaskCollider.transform.parent = this._uiObject.transform;
                this.UIMaskCollider.transform.localPosition = Vector3.zero;
                this.UIMaskCollider.transform.localScale = Vector3.one;
                this.UIMaskCollider.AddComponent<BoxCollider>().size = MASK_LAYER;
                UIWidget TempWidget = this.UIMaskCollider.AddComponent<UIWidget>();
                TempWidget.depth = -1;
                TempWidget.width = Screen.width * 2;
                TempWidget.height = Screen.height * 2;
                TempWidget.autoResizeBoxCollider = false;
            }

        }

        // Every loaded view starts inactive with bShow false, and its whole hierarchy is moved to
        // the NGUI layer.
        NGUITools.SetActive(_uiObject, false);
        bShow = false;
        NGUITools.SetLayer(UiObject, LayerNGUI.NGUI);
    }

    /// <summary>
    /// 查找子控件
    /// </summary>
    protected virtual T GetComponentByName<T>(string name) where T : UnityEngine.Component
    {
        if (_uiObject == null)
        {
            Logger.Log(">>>GetComponentByName null");
        }
        return CommonUtils.GetComponentByName<T>(name, _uiObject);
    }

    protected virtual GameObject GetGameObjectByName(string name)
    {
        return CommonUtils.GetGameObjectByName(name, _uiObject);
    }

    /// <summary>
    /// 遍历查找Panel下UIPanel子项
    /// </summary>
    private void ForeachPanelChild(GameObject tTemp, int addDepth)
    {
        // Walks the hierarchy depth-first and adds addDepth to every UIPanel below tTemp at any
        // nesting level; the object passed in is not adjusted itself.
        Transform tTempTfn = tTemp.transform;
        int _mCount = tTempTfn.childCount;
        for (int i = 0; i < _mCount; i++)
        {
            if (tTempTfn.GetChild(i).GetComponent<UIPanel>() != null)
            {
                tTempTfn.GetChild(i).GetComponent<UIPanel>().depth += addDepth;
            }

            ForeachPanelChild(tTemp.transform.GetChild(i).gameObject, addDepth);
        }
    }

    /// <summary>
    /// 更新面板层级
    /// </summary>
    public virtual void UpdateDepths(int depthsIndex)
    {
        if (null == _uiPanel)
        {
            return;
        }
        // The offset is taken before the root depth is overwritten, so nested panels keep their
        // spacing. A root at depth 3 moved to 10 gives addDepth 7, and a child panel at 5 becomes
        // 12.
        int addDepth = depthsIndex - _uiPanel.depth;
        _uiPanel.depth = depthsIndex;
        if (this.bHaveChildPanel)
        {
            this.ForeachPanelChild(_uiObject, addDepth);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show()
    {
        UIManager.Instance.Show(this);
    }

    public virtual void Show(object pData)
    {
        // ShowData is stored before delegating, so it is already set when UIManager shows the
        // view.
        ShowData = pData;
        Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public virtual void Hide()
    {
        UIManager.Instance.Hide(this);
    }


    ///界面事件监听
    ///注册监听事件--eventType:事件类型
    public void RegistListener(int eventType)
    {
        GamePublisher.Instance.RegisterListener(eventType, this);
    }

    ///移除监听事件--eventType:事件类型
    public void RemoveListener(int eventType)
    {
        GamePublisher.Instance.RemoveListener(eventType, this);
    }


    /// <summary>
    /// 销毁窗体
    /// </summary>
    public virtual void Destory()
    {
        // Handlers are removed before UIManager destroys the view, while the widgets they were
        // attached to still exist.
        RemoveEvent();
        UIManager.Instance.Destroy(this);
    }

    public void SetParent(Transform parent)
    {
        UiObject.transform.parent = parent;
        // Only the local position is reset; scale and rotation are left as the reparenting leaves
        // them.
        UiObject.transform.localPosition = Vector3.zero;
    }

    public void ClearBaseUIList<T>(List<T> pBaseUIList) where T : BaseUI
    {
        // Null lists are ignored and null entries skipped. Each remaining view's UiObject is
        // destroyed immediately without calling its Destory, so RemoveEvent and UIManager are not
        // involved. The list is then emptied and its capacity released.
        if (pBaseUIList == null) { return; }
        BaseUI _mBaseUI;
        for (int i = 0; i < pBaseUIList.Count; i++)
        {
            _mBaseUI = pBaseUIList[i];
            if (_mBaseUI == null) { continue; }
            NGUITools.DestroyImmediate(_mBaseUI.UiObject);
            _mBaseUI = null;
        }

        pBaseUIList.Clear();
        pBaseUIList.TrimExcess();
    }

    /// <summary>
    /// Empty hooks: Init and InitEvent run from the constructor, RemoveEvent runs from Destory, and
    /// ProcessEvent receives the event types registered through RegistListener.
    /// </summary>
    protected virtual void Init()
    {

    }

    protected virtual void InitEvent()
    {

    }

    protected virtual void RemoveEvent()
    {

    }

    public virtual void ProcessEvent(GameEvent evt)
    {

    }
}

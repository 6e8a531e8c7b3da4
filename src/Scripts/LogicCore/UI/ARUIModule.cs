/*
 * Keeps one object per AR screen and manages its lifetime in response to calls from the
 * controller. Show methods create a view on first use and show it. Destroy methods destroy the
 * view and clear the field so the next Show builds a fresh one. Hide methods toggle an existing
 * view without ever creating it. HideAll applies the global RuntimeInfo.isUIHide flag to several
 * views at once, and EnterScene switches between the game and shop sub-scenes by publishing view
 * events, adding or removing models and messaging the model root object.
 */
using UnityEngine;

/// <summary>
/// AR相关主UI模块管理类
/// </summary>
public class ARUIModule : BaseModule
{
    private ARMainView _ARMainView;
    private ARActionTypeView _ARActionTypeView;
    private ARActionListView _ARActionListView;
    private ARShareView _ARShareView;
    private ARHelpView _ARHelpView;
    private ARSceneMenuView _ARSceneMenu;
    private ARSceneListView _ARSceneListView;
    private ARFurnitureListView _ARFurnitureListView;

    public ARUIModule()
    {
    }

    /// <summary>
    /// 主UI界面
    /// </summary>
    public void ShowARMainView()
    {
        if (_ARMainView == null)
        {
            _ARMainView = new ARMainView(URLConst.AR_MAIN_VIEW);
        }
        _ARMainView.Show();
    }

    public void DestroyARMainView()
    {
        if (_ARMainView != null)
        {
            // The field is cleared after destroying, so later Hide calls skip this view and the
            // next Show creates a new instance.
            _ARMainView.Destory();
            _ARMainView = null;
        }
    }

    /// <summary>
    /// Passing false calls Show, so this method both hides and restores; nothing happens if the
    /// view does not exist.
    /// </summary>
    public void HideARMainView(bool isHide)
    {
        if (_ARMainView != null)
        {
            if (isHide)
            {
                _ARMainView.Hide();
            }
            else
            {
                _ARMainView.Show();
            }
        }
    }

    /// <summary>
    /// 动作选择界面
    /// </summary>
    public void ShowARActionTypeView()
    {
        if (_ARActionTypeView == null)
        {
            _ARActionTypeView = new ARActionTypeView(URLConst.AR_ACTION_TYPE_VIEW);
        }
        _ARActionTypeView.Show();
    }

    public void DestroyARActionTypeView()
    {
        if (_ARActionTypeView != null)
        {
            _ARActionTypeView.Destory();
            _ARActionTypeView = null;
        }
    }

    public void HideARActionTypeView(bool isHide)
    {
        if (_ARActionTypeView != null)
        {
            if (isHide)
            {
                _ARActionTypeView.Hide();
            }
            else
            {
                _ARActionTypeView.Show();
            }
        }
    }

    /// <summary>
    /// 动作列表界面
    /// </summary>
    public void ShowARActionListView()
    {
        if (_ARActionListView == null)
        {
            _ARActionListView = new ARActionListView(URLConst.AR_ACTION_LIST_VIEW);
        }
        _ARActionListView.Show();
    }

    public void DestroyARActionListView()
    {
        if (_ARActionListView != null)
        {
            _ARActionListView.Destory();
            _ARActionListView = null;
        }
    }

    public void HideARActionListView(bool isHide)
    {
        if (_ARActionListView != null)
        {
            if (isHide)
            {
                _ARActionListView.Hide();
            }
            else
            {
                _ARActionListView.Show();
            }
        }
    }

    /// <summary>
    /// Creates and shows the list if needed before switching its action type; bShow prevents a
    /// second Show on a view that is already visible.
    /// </summary>
    public void UpdateActionListView(ActionTypeEnum type)
    {
        if (_ARActionListView == null)
        {
            _ARActionListView = new ARActionListView(URLConst.AR_ACTION_LIST_VIEW);
        }
        if (!_ARActionListView.bShow)
        {
            _ARActionListView.Show();
        }
        _ARActionListView.UpdateActionType(type);
    }


    public void PlayCircleAction()
    {
        if (_ARActionListView == null)
        {
            _ARActionListView = new ARActionListView(URLConst.AR_ACTION_LIST_VIEW);
        }
        if (!_ARActionListView.bShow)
        {
            _ARActionListView.Show();
        }
        _ARActionListView.PlayCircleAction();
    }

    /// <summary>
    /// 分享界面
    /// </summary>
    public void ShowARShareView()
    {
        if (_ARShareView == null)
        {
            _ARShareView = new ARShareView(URLConst.AR_SHARE_VIEW);
        }
        _ARShareView.Show();
    }

    public void DestroyARShareView()
    {
        if (_ARShareView != null)
        {
            _ARShareView.Destory();
            _ARShareView = null;
        }
    }

    public void HideARShareView(bool isHide)
    {
        if (_ARShareView != null)
        {
            if (isHide)
            {
                _ARShareView.Hide();
            }
            else
            {
                _ARShareView.Show();
            }
        }
    }

    /// <summary>
    /// 帮助界面
    /// </summary>
    public void ShowARHelpView()
    {
        if (_ARHelpView == null)
        {
            _ARHelpView = new ARHelpView(URLConst.AR_HELP_VIEW);
        }
        _ARHelpView.Show();
    }

    public void DestroyARHelpView()
    {
        if (_ARHelpView != null)
        {
            _ARHelpView.Destory();
            _ARHelpView = null;
        }
    }

    /// <summary>
    /// 场景菜单栏界面
    /// </summary>
    public void ShowARSceneMenuView()
    {
        if (_ARSceneMenu == null)
        {
            _ARSceneMenu = new ARSceneMenuView(URLConst.AR_SCENE_MENU);
        }
        _ARSceneMenu.Show();
    }

    public void DestroyARSceneMenuView()
    {
        if (_ARSceneMenu != null)
        {
            _ARSceneMenu.Destory();
            _ARSceneMenu = null;
        }
    }

    public void HideARSceneMenuView(bool isHide)
    {
        if (_ARSceneMenu != null)
        {
            if (isHide)
            {
                _ARSceneMenu.Hide();
            }
            else
            {
                _ARSceneMenu.Show();
            }
        }
    }

    /// <summary>
    /// 场景列表界面
    /// </summary>
    public void ShowARSceneListView(SceneTypeEnum type)
    {
        // Unlike the other Show methods, this one shows only a newly created list. An existing
        // list just switches type, so if it was hidden it stays hidden.
        if (_ARSceneListView == null)
        {
            _ARSceneListView = new ARSceneListView(URLConst.AR_SCENE_LIST_VIEW, type);
            _ARSceneListView.Show();
        }
        else
        {
            _ARSceneListView.UpdateType(type);
        }
    }

    public void DestroyARSceneListView()
    {
        if (_ARSceneListView != null)
        {
            _ARSceneListView.Destory();
            _ARSceneListView = null;
        }
    }

    public void HideARSceneListView(bool isHide)
    {
        if (_ARSceneListView != null)
        {
            if (isHide)
            {
                _ARSceneListView.Hide();
            }
            else
            {
                _ARSceneListView.Show();
            }
        }
    }

    /// <summary>
    /// 家具列表界面
    /// </summary>
    public void ShowARFurnitureListView()
    {
        if (_ARFurnitureListView == null)
        {
            _ARFurnitureListView = new ARFurnitureListView(URLConst.AR_FURNITURE_LIST_VIEW);
        }
        _ARFurnitureListView.Show();
    }

    public void DestroyARFurnitureListView()
    {
        if (_ARFurnitureListView != null)
        {
            _ARFurnitureListView.Destory();
            _ARFurnitureListView = null;
        }
    }

    public void HideARFurnitureListView(bool isHide)
    {
        if (_ARFurnitureListView != null)
        {
            if (isHide)
            {
                _ARFurnitureListView.Hide();
            }
            else
            {
                _ARFurnitureListView.Show();
            }
        }
    }

    /// <summary>
    /// 隐藏所有UI
    /// </summary>
    public void HideAll()
    {
        // The main, action type, action list, scene menu and furniture list views follow the flag,
        // while the share, help and scene list views are left as they are.
        bool isHide = Singleton<RuntimeInfo>.Instance.isUIHide;
        HideARMainView(isHide);
        HideARActionTypeView(isHide);
        HideARActionListView(isHide);
        HideARSceneMenuView(isHide);
        HideARFurnitureListView(isHide);
    }

    /// <summary>
    /// Does nothing when the id equals the current one. Otherwise the other sub-scene is exited
    /// before the new one is entered. For example, with sceneId 200, EnterScene(100) runs ExitShop,
    /// which deletes every model and publishes the furniture list exit, then runs EnterGame, and
    /// finally stores 100.
    /// </summary>
    public void EnterScene(int _sceneId)
    {
        if (Singleton<RuntimeInfo>.Instance.sceneId != _sceneId)
        {
            // On the first call sceneId still holds its default of 0, so the exit step runs even
            // though that sub-scene was never entered.
            if (_sceneId == 100)
            {
                ExitShop();
                EnterGame();
            }
            else if (_sceneId == 200)
            {
                ExitGame();
                EnterShop();
            }

            // The id is stored even when it is neither 100 nor 200, and in that case nothing is
            // entered or exited.
            Singleton<RuntimeInfo>.Instance.sceneId = _sceneId;
        }
    }

    #region 游戏场景
    //进入游戏世界
    void EnterGame()
    {
        // Publishes the action type show event instead of calling ShowARActionTypeView directly,
        // so the request goes through the event listeners.
        GamePublisher.Publish(EventConst.ARUI_ACTION_TYPE_VIEW_SHOW, this);

        string resPath = Singleton<ResPathMgr>.Instance.GetResPathAuto(ResourceSceneType.Game_Demo_1001_Character, URLConst.MODEL_MEINV);
        // The effect is played in the completion callback, once the model has been added, and is
        // attached to EntityInfo.ModelSelecting, which must be set by then.
        Singleton<ModelControl>.Instance.AddModel(resPath, URLConst.MODEL_MEINV, () =>
        {
            Singleton<CoreFunc>.Instance.PlaySpecialEffect(URLConst.SPECIAL_EFFECT_EFFECT01, Singleton<EntityInfo>.Instance.ModelSelecting.transform);
        });

        // SendMessage calls UpdateSceneType on every component of the model root that defines it,
        // private methods included, and by default logs an error if none does.
        Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("UpdateSceneType", SceneTypeEnum.Game);
    }

    //退出游戏世界
    void ExitGame()
    {
        // Closing the action type view, deleting the model and stopping the sound together leave
        // nothing from the game sub-scene behind when the shop is entered.
        GamePublisher.Publish(EventConst.ARUI_ACTION_TYPE_VIEW_EXIT, this);
        //释放模型
        Singleton<ModelControl>.Instance.DelModel();
        //关闭音效
        Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("StopSound");
    }
    #endregion

    #region 商城场景
    //进入商城
    void EnterShop()
    {
        // Sends UpdateSceneType with Shop and then StopSound to the model root, the same messages
        // that EnterGame and ExitGame use.
        GamePublisher.Publish(EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW, this);

        //子场景类型接口
        Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("UpdateSceneType", SceneTypeEnum.Shop);
        //关闭音效
        Singleton<EntityInfo>.Instance.ModelRootObject.SendMessage("StopSound");
    }

    //退出商城
    void ExitShop()
    {
        //清除商店场景家具
        Singleton<ModelControl>.Instance.DelAllModel();

        // DelAllModel runs before the furniture list is closed and clears every placed model
        // rather than a single one.
        GamePublisher.Publish(EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT, this);
    }
    #endregion
}

public class ARUIController : BaseController
{
    private static ARUIController _instance;
    private ARUIModule _ARUIModule = new ARUIModule();

    private ARUIController()
    {

    }

    public static ARUIController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ARUIController();
            }
            return _instance;
        }
    }

    public override void AddEvent()
    {
        base.AddEvent();

        RegistListener((int)EventConst.ARUI_MAIN_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_MAIN_VIEW_EXIT);

        RegistListener((int)EventConst.ARUI_ACTION_TYPE_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_ACTION_TYPE_VIEW_EXIT);

        RegistListener((int)EventConst.ARUI_ACTION_LIST_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RegistListener((int)EventConst.ARUI_ACTION_TYPE_SELECT);
        RegistListener((int)EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RegistListener((int)EventConst.ARUI_ACTION_LIST_CIRCLE);

        RegistListener((int)EventConst.ARUI_ALL_HIDE);

        RegistListener((int)EventConst.ARUI_SHARE_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_SHARE_VIEW_EXIT);

        RegistListener((int)EventConst.ARUI_HELP_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_HELP_VIEW_EXIT);

        RegistListener((int)EventConst.ARUI_SCENE_MENU_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_SCENE_MENU_VIEW_EXIT);
        RegistListener((int)EventConst.ARUI_SCENE_MENU_VIEW_HIDE);

        RegistListener((int)EventConst.ARUI_SCENE_LIST_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_SCENE_LIST_VIEW_EXIT);
        RegistListener((int)EventConst.ARUI_SCENE_LIST_VIEW_HIDE);

        RegistListener((int)EventConst.ARUI_SCENE_ENTER);

        RegistListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW);
        RegistListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT);
        RegistListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE);
    }

    public override void RemoveEvent()
    {
        base.RemoveEvent();

        RemoveListener((int)EventConst.ARUI_MAIN_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_MAIN_VIEW_EXIT);

        RemoveListener((int)EventConst.ARUI_ACTION_TYPE_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_ACTION_TYPE_VIEW_EXIT);

        RemoveListener((int)EventConst.ARUI_ACTION_LIST_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RemoveListener((int)EventConst.ARUI_ACTION_TYPE_SELECT);
        RemoveListener((int)EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RemoveListener((int)EventConst.ARUI_ACTION_LIST_CIRCLE);

        RemoveListener((int)EventConst.ARUI_ALL_HIDE);

        RemoveListener((int)EventConst.ARUI_SHARE_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_SHARE_VIEW_EXIT);

        RemoveListener((int)EventConst.ARUI_HELP_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_HELP_VIEW_EXIT);

        RemoveListener((int)EventConst.ARUI_SCENE_MENU_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_SCENE_MENU_VIEW_EXIT);
        RemoveListener((int)EventConst.ARUI_SCENE_MENU_VIEW_HIDE);

        RemoveListener((int)EventConst.ARUI_SCENE_LIST_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_SCENE_LIST_VIEW_EXIT);
        RemoveListener((int)EventConst.ARUI_SCENE_LIST_VIEW_HIDE);

        RemoveListener((int)EventConst.ARUI_SCENE_ENTER);

        RemoveListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW);
        RemoveListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT);
        RemoveListener((int)EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        base.ProcessEvent(evt);

        switch (evt.Type)
        {
            case (int)EventConst.ARUI_MAIN_VIEW_SHOW:
                {
                    _ARUIModule.ShowARMainView();
                }
                break;
            case (int)EventConst.ARUI_MAIN_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARMainView();
                }
                break;
            case (int)EventConst.ARUI_ACTION_TYPE_VIEW_SHOW:
                {
                    _ARUIModule.ShowARActionTypeView();
                }
                break;
            case (int)EventConst.ARUI_ACTION_TYPE_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARActionTypeView();
                }
                break;
            case (int)EventConst.ARUI_ACTION_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARActionListView();
                }
                break;
            case (int)EventConst.ARUI_ACTION_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARActionListView();
                }
                break;
            case (int)EventConst.ARUI_ACTION_TYPE_SELECT:
                {
                    _ARUIModule.UpdateActionListView((ActionTypeEnum)evt.ParamObj);
                }
                break;
            case (int)EventConst.ARUI_ACTION_LIST_CIRCLE:
                {
                    _ARUIModule.PlayCircleAction();
                }
                break;
            case (int)EventConst.ARUI_ALL_HIDE:
                {
                    _ARUIModule.HideAll();
                }
                break;
            case (int)EventConst.ARUI_SHARE_VIEW_SHOW:
                {
                    _ARUIModule.ShowARShareView();
                }
                break;
            case (int)EventConst.ARUI_SHARE_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARShareView();
                }
                break;
            case (int)EventConst.ARUI_HELP_VIEW_SHOW:
                {
                    _ARUIModule.ShowARHelpView();
                }
                break;
            case (int)EventConst.ARUI_HELP_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARHelpView();
                }
                break;
            case (int)EventConst.ARUI_SCENE_MENU_VIEW_SHOW:
                {
                    _ARUIModule.ShowARSceneMenuView();
                }
                break;
            case (int)EventConst.ARUI_SCENE_MENU_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARSceneMenuView();
                }
                break;
            case (int)EventConst.ARUI_SCENE_MENU_VIEW_HIDE:
                {
                    _ARUIModule.HideARSceneMenuView((bool)evt.ParamObj);
                }
                break;
            case (int)EventConst.ARUI_SCENE_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARSceneListView((SceneTypeEnum)evt.ParamObj);
                }
                break;
            case (int)EventConst.ARUI_SCENE_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARSceneListView();
                }
                break;
            case (int)EventConst.ARUI_SCENE_LIST_VIEW_HIDE:
                {
                    _ARUIModule.HideARSceneListView((bool)evt.ParamObj);
                }
                break;
            case (int)EventConst.ARUI_SCENE_ENTER:
                {
                    _ARUIModule.EnterScene((int)evt.ParamObj);
                }
                break;
            case (int)EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARFurnitureListView();
                }
                break;
            case (int)EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARFurnitureListView();
                }
                break;
            case (int)EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE:
                {
                    _ARUIModule.HideARFurnitureListView((bool)evt.ParamObj);
                }
                break;
        }
    }
}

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

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_MAIN);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_MAIN);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_TYPE_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_TYPE_VIEW);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_AR_ACTION_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_PLAY_CIRCLE_ACTION_VIEW);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_HIDE_UI);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_SHARE);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_SHARE);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_HELP);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_HELP);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_MENU);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_MENU);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_MENU);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_LIST_VIEW);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SCENE_ENTER);

        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_FURNITURE_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_FURNITURE_LIST_VIEW);
        RegistListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_FURNITURE_LIST_VIEW);
    }

    public override void RemoveEvent()
    {
        base.RemoveEvent();

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_MAIN);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_MAIN);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_TYPE_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_TYPE_VIEW);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_AR_ACTION_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_PLAY_CIRCLE_ACTION_VIEW);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_HIDE_UI);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_SHARE);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_SHARE);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_HELP);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_HELP);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_MENU);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_MENU);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_MENU);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_LIST_VIEW);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SCENE_ENTER);

        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_FURNITURE_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_FURNITURE_LIST_VIEW);
        RemoveListener((int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_FURNITURE_LIST_VIEW);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        base.ProcessEvent(evt);

        switch (evt.Type)
        {
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_MAIN:
                {
                    _ARUIModule.ShowARMainView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_MAIN:
                {
                    _ARUIModule.DestroyARMainView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_TYPE_VIEW:
                {
                    _ARUIModule.ShowARActionTypeView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_TYPE_VIEW:
                {
                    _ARUIModule.DestroyARActionTypeView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_ACTION_LIST_VIEW:
                {
                    _ARUIModule.ShowARActionListView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_ACTION_LIST_VIEW:
                {
                    _ARUIModule.DestroyARActionListView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_AR_ACTION_LIST_VIEW:
                {
                    _ARUIModule.UpdateActionListView((ActionTypeEnum)evt.ParamObj);
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_PLAY_CIRCLE_ACTION_VIEW:
                {
                    _ARUIModule.PlayCircleAction();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_HIDE_UI:
                {
                    _ARUIModule.HideAll();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_SHARE:
                {
                    _ARUIModule.ShowARShareView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_SHARE:
                {
                    _ARUIModule.DestroyARShareView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_AR_HELP:
                {
                    _ARUIModule.ShowARHelpView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_AR_HELP:
                {
                    _ARUIModule.DestroyARHelpView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_MENU:
                {
                    _ARUIModule.ShowARSceneMenuView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_MENU:
                {
                    _ARUIModule.DestroyARSceneMenuView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_MENU:
                {
                    _ARUIModule.HideARSceneMenuView((bool)evt.ParamObj);
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_SCENE_LIST_VIEW:
                {
                    _ARUIModule.ShowARSceneListView((SceneTypeEnum)evt.ParamObj);
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_SCENE_LIST_VIEW:
                {
                    _ARUIModule.DestroyARSceneListView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_SCENE_LIST_VIEW:
                {
                    _ARUIModule.HideARSceneListView((bool)evt.ParamObj);
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SCENE_ENTER:
                {
                    _ARUIModule.EnterScene((int)evt.ParamObj);
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_SHOW_FURNITURE_LIST_VIEW:
                {
                    _ARUIModule.ShowARFurnitureListView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_HIDE_FURNITURE_LIST_VIEW:
                {
                    _ARUIModule.DestroyARFurnitureListView();
                }
                break;
            case (int)GameEvents.LOGICCORE_UI_EVENT.UI_UPDATE_FURNITURE_LIST_VIEW:
                {
                    _ARUIModule.HideARFurnitureListView((bool)evt.ParamObj);
                }
                break;
        }
    }
}

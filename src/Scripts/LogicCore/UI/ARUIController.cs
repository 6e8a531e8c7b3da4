/// <summary>
/// Routes AR user-interface events to a single ARUIModule. AddEvent registers a listener for each
/// AR event constant, RemoveEvent unregisters them, and ProcessEvent switches on the event type and
/// calls the matching show, destroy, hide or update method on the module. Events that carry data
/// pass it in ParamObj, which is cast to the type the module method expects. The controller is a
/// lazily created singleton reached only through Instance, and it owns the module for its whole
/// life.
/// </summary>
public class ARUIController : BaseController
{
    private static ARUIController _instance;
    /// <summary>
    /// The module holds every view object, so all view state lives here and is shared by every
    /// event this controller handles.
    /// </summary>
    private ARUIModule _ARUIModule = new ARUIModule();

    private ARUIController()
    {

    }

    /// <summary>
    /// The instance is created on first access, and the private constructor prevents any other
    /// instance from being made outside the class.
    /// </summary>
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

    /// <summary>
    /// Each constant registered here needs a case in ProcessEvent to have any effect, because
    /// unmatched types fall through the switch.
    /// </summary>
    public override void AddEvent()
    {
        base.AddEvent();

        RegistListener(EventConst.ARUI_MAIN_VIEW_SHOW);
        RegistListener(EventConst.ARUI_MAIN_VIEW_EXIT);

        RegistListener(EventConst.ARUI_ACTION_TYPE_VIEW_SHOW);
        RegistListener(EventConst.ARUI_ACTION_TYPE_VIEW_EXIT);

        RegistListener(EventConst.ARUI_ACTION_LIST_VIEW_SHOW);
        RegistListener(EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RegistListener(EventConst.ARUI_ACTION_TYPE_SELECT);
        RegistListener(EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RegistListener(EventConst.ARUI_ACTION_LIST_CIRCLE);

        RegistListener(EventConst.ARUI_ALL_HIDE);

        RegistListener(EventConst.ARUI_SHARE_VIEW_SHOW);
        RegistListener(EventConst.ARUI_SHARE_VIEW_EXIT);

        RegistListener(EventConst.ARUI_HELP_VIEW_SHOW);
        RegistListener(EventConst.ARUI_HELP_VIEW_EXIT);

        RegistListener(EventConst.ARUI_SCENE_MENU_VIEW_SHOW);
        RegistListener(EventConst.ARUI_SCENE_MENU_VIEW_EXIT);
        RegistListener(EventConst.ARUI_SCENE_MENU_VIEW_HIDE);

        RegistListener(EventConst.ARUI_SCENE_LIST_VIEW_SHOW);
        RegistListener(EventConst.ARUI_SCENE_LIST_VIEW_EXIT);
        RegistListener(EventConst.ARUI_SCENE_LIST_VIEW_HIDE);

        RegistListener(EventConst.ARUI_SCENE_ENTER);

        RegistListener(EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW);
        RegistListener(EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT);
        RegistListener(EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE);
    }

    /// <summary>
    /// Keep this list in step with AddEvent so that every registration has a matching removal.
    /// </summary>
    public override void RemoveEvent()
    {
        base.RemoveEvent();

        RemoveListener(EventConst.ARUI_MAIN_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_MAIN_VIEW_EXIT);

        RemoveListener(EventConst.ARUI_ACTION_TYPE_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_ACTION_TYPE_VIEW_EXIT);

        RemoveListener(EventConst.ARUI_ACTION_LIST_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RemoveListener(EventConst.ARUI_ACTION_TYPE_SELECT);
        RemoveListener(EventConst.ARUI_ACTION_LIST_VIEW_EXIT);
        RemoveListener(EventConst.ARUI_ACTION_LIST_CIRCLE);

        RemoveListener(EventConst.ARUI_ALL_HIDE);

        RemoveListener(EventConst.ARUI_SHARE_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_SHARE_VIEW_EXIT);

        RemoveListener(EventConst.ARUI_HELP_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_HELP_VIEW_EXIT);

        RemoveListener(EventConst.ARUI_SCENE_MENU_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_SCENE_MENU_VIEW_EXIT);
        RemoveListener(EventConst.ARUI_SCENE_MENU_VIEW_HIDE);

        RemoveListener(EventConst.ARUI_SCENE_LIST_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_SCENE_LIST_VIEW_EXIT);
        RemoveListener(EventConst.ARUI_SCENE_LIST_VIEW_HIDE);

        RemoveListener(EventConst.ARUI_SCENE_ENTER);

        RemoveListener(EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW);
        RemoveListener(EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT);
        RemoveListener(EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        // The base handler runs before the AR switch for every event.
        base.ProcessEvent(evt);

        switch (evt.Type)
        {
            // Shows the main view, creating it on first use; repeating the event shows the same
            // instance.
            case EventConst.ARUI_MAIN_VIEW_SHOW:
                {
                    _ARUIModule.ShowARMainView();
                }
                break;
            // Destroys the main view, so a later show event builds a new one.
            case EventConst.ARUI_MAIN_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARMainView();
                }
                break;
            case EventConst.ARUI_ACTION_TYPE_VIEW_SHOW:
                {
                    _ARUIModule.ShowARActionTypeView();
                }
                break;
            case EventConst.ARUI_ACTION_TYPE_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARActionTypeView();
                }
                break;
            case EventConst.ARUI_ACTION_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARActionListView();
                }
                break;
            case EventConst.ARUI_ACTION_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARActionListView();
                }
                break;
            // ParamObj must hold a boxed ActionTypeEnum. Unboxing another type throws
            // InvalidCastException, and a null value throws NullReferenceException.
            case EventConst.ARUI_ACTION_TYPE_SELECT:
                {
                    _ARUIModule.UpdateActionListView((ActionTypeEnum)evt.ParamObj);
                }
                break;
            // The module creates and shows the action list if needed before playing the circle
            // action, so this works without a prior show event.
            case EventConst.ARUI_ACTION_LIST_CIRCLE:
                {
                    _ARUIModule.PlayCircleAction();
                }
                break;
            // This event carries no payload, because the module reads the hide state from
            // RuntimeInfo.isUIHide itself.
            case EventConst.ARUI_ALL_HIDE:
                {
                    _ARUIModule.HideAll();
                }
                break;
            case EventConst.ARUI_SHARE_VIEW_SHOW:
                {
                    _ARUIModule.ShowARShareView();
                }
                break;
            case EventConst.ARUI_SHARE_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARShareView();
                }
                break;
            case EventConst.ARUI_HELP_VIEW_SHOW:
                {
                    _ARUIModule.ShowARHelpView();
                }
                break;
            case EventConst.ARUI_HELP_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARHelpView();
                }
                break;
            case EventConst.ARUI_SCENE_MENU_VIEW_SHOW:
                {
                    _ARUIModule.ShowARSceneMenuView();
                }
                break;
            case EventConst.ARUI_SCENE_MENU_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARSceneMenuView();
                }
                break;
            // ParamObj is a boxed bool: true hides the menu and false shows it again. It has no
            // effect if the menu was never created.
            case EventConst.ARUI_SCENE_MENU_VIEW_HIDE:
                {
                    _ARUIModule.HideARSceneMenuView((bool)evt.ParamObj);
                }
                break;
            // ParamObj is a SceneTypeEnum. The first call creates and shows the list, and later
            // calls only change its type.
            case EventConst.ARUI_SCENE_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARSceneListView((SceneTypeEnum)evt.ParamObj);
                }
                break;
            case EventConst.ARUI_SCENE_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARSceneListView();
                }
                break;
            case EventConst.ARUI_SCENE_LIST_VIEW_HIDE:
                {
                    _ARUIModule.HideARSceneListView((bool)evt.ParamObj);
                }
                break;
            // ParamObj is the boxed int scene id. For example, 100 exits the shop and enters the
            // game when the current id differs.
            case EventConst.ARUI_SCENE_ENTER:
                {
                    _ARUIModule.EnterScene((int)evt.ParamObj);
                }
                break;
            case EventConst.ARUI_FURNITURE_LIST_VIEW_SHOW:
                {
                    _ARUIModule.ShowARFurnitureListView();
                }
                break;
            case EventConst.ARUI_FURNITURE_LIST_VIEW_EXIT:
                {
                    _ARUIModule.DestroyARFurnitureListView();
                }
                break;
            // The same bool rule as the menu applies: true hides the furniture list and false
            // shows it, but only if the list exists.
            case EventConst.ARUI_FURNITURE_LIST_VIEW_HIDE:
                {
                    _ARUIModule.HideARFurnitureListView((bool)evt.ParamObj);
                }
                break;
        }
    }
}

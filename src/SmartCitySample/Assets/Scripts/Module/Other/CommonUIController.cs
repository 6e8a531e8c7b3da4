/*
 * Singleton controller that passes resource-update events from GamePublisher to its own
 * CommonUIModule, which owns the update view. The BaseController constructor runs this class's
 * AddEvent, so the first Instance read registers all four event types. RemoveEvent, reached
 * through Destroy, unregisters them. Each event's ParamObj is unboxed to the type its handler
 * needs.
 */
using System;
using UnityEngine;

public class CommonUIController : BaseController
{
    private static CommonUIController _instance;

    private CommonUIModule _CommonUIModule = new CommonUIModule();

    public CommonUIController()
    {
    }

    public static CommonUIController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CommonUIController();
            }

            return _instance;
        }
    }

    public override void AddEvent()
    {
        base.AddEvent();
        RegistListener(EventConst.RESOURCE_UPDATE_VIEW_SHOW);
        RegistListener(EventConst.RESOURCE_UPDATE_VIEW_EXIT);
        RegistListener(EventConst.RESOURCE_UPDATE_INDEX);
        RegistListener(EventConst.RESOURCE_UPDATE_PROGRESS);
    }

    public override void RemoveEvent()
    {
        base.RemoveEvent();
        RemoveListener(EventConst.RESOURCE_UPDATE_VIEW_SHOW);
        RemoveListener(EventConst.RESOURCE_UPDATE_VIEW_EXIT);
        RemoveListener(EventConst.RESOURCE_UPDATE_INDEX);
        RemoveListener(EventConst.RESOURCE_UPDATE_PROGRESS);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        base.ProcessEvent(evt);
        switch (evt.Type)
        {
            case EventConst.RESOURCE_UPDATE_VIEW_SHOW:
                // ParamObj must be a boxed int holding the total item count; any other boxed type
                // throws InvalidCastException.
                this._CommonUIModule.ShowResourceUpdateView((int)evt.ParamObj);
                break;
            case EventConst.RESOURCE_UPDATE_VIEW_EXIT:
                this._CommonUIModule.DestroyResourceUpdateView();
                break;
            case EventConst.RESOURCE_UPDATE_INDEX:
                // ParamObj is a boxed int holding the index of the item being updated.
                this._CommonUIModule.UpdateResourceUpdateIndex((int)evt.ParamObj);
                break;
            case EventConst.RESOURCE_UPDATE_PROGRESS:
                // ParamObj must be a boxed float; a boxed double or int fails this cast.
                this._CommonUIModule.UpdateResourceUpdateProgress((float)evt.ParamObj);
                break;
            default:
                break;
        }
    }
}

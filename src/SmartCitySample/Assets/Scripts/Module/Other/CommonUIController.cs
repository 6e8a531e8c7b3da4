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
        RegistListener(EventConst.SHOW_RESOURCE_UPDATE);
        RegistListener(EventConst.DESTROY_RESOURCE_UPDATE);
        RegistListener(EventConst.UPDATE_RESOURCE_INDEX);
        RegistListener(EventConst.UPDATE_RESOURCE_PROGRESS);
    }

    public override void RemoveEvent()
    {
        base.RemoveEvent();
        RemoveListener(EventConst.SHOW_RESOURCE_UPDATE);
        RemoveListener(EventConst.DESTROY_RESOURCE_UPDATE);
        RemoveListener(EventConst.UPDATE_RESOURCE_INDEX);
        RemoveListener(EventConst.UPDATE_RESOURCE_PROGRESS);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        base.ProcessEvent(evt);
        switch (evt.Type)
        {
            case EventConst.SHOW_RESOURCE_UPDATE:
                this._CommonUIModule.ShowResourceUpdateView((int)evt.ParamObj);
                break;
            case EventConst.DESTROY_RESOURCE_UPDATE:
                this._CommonUIModule.DestroyResourceUpdateView();
                break;
            case EventConst.UPDATE_RESOURCE_INDEX:
                this._CommonUIModule.UpdateResourceUpdateIndex((int)evt.ParamObj);
                break;
            case EventConst.UPDATE_RESOURCE_PROGRESS:
                this._CommonUIModule.UpdateResourceUpdateProgress((float)evt.ParamObj);
                break;
            default:
                break;
        }
    }
}

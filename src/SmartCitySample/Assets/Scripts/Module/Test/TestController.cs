/*
 * Routes the test, photo and animation-button events to a single TestModule. AddEvent registers
 * five event types with the publisher, RemoveEvent unregisters the same five, and ProcessEvent
 * maps each type to a show or destroy call on the module.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TestController : BaseController
{
    private static TestController _instance;
    private TestModule _TestModule=new TestModule();


    private TestController()
    {
    }

    /// <summary>
    /// Created lazily on first access and kept afterwards; the constructor is private, so this
    /// property is the only way to get an instance.
    /// </summary>
    public static TestController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TestController();
            }

            return _instance;
        }
    }

    public override void AddEvent()
    {
        base.AddEvent();
        // This list and the one in RemoveEvent must stay in step, or a type stays registered after
        // removal.
        RegistListener(EventConst.TEST_VIEW_SHOW);
        RegistListener(EventConst.PHOTO_VIEW_SHOW);
        RegistListener(EventConst.PHOTO_VIEW_EXIT);
        RegistListener(EventConst.ANI_BUTTON_LIST_VIEW_SHOW);
        RegistListener(EventConst.ANI_BUTTON_LIST_VIEW_EXIT);
    }

    public override void RemoveEvent()
    {
        base.RemoveEvent();
		RemoveListener(EventConst.TEST_VIEW_SHOW);
        RemoveListener(EventConst.PHOTO_VIEW_SHOW);
        RemoveListener(EventConst.PHOTO_VIEW_EXIT);
        RemoveListener(EventConst.ANI_BUTTON_LIST_VIEW_SHOW);
        RemoveListener(EventConst.ANI_BUTTON_LIST_VIEW_EXIT);
    }

    public override void ProcessEvent(GameEvent evt)
    {
        base.ProcessEvent(evt);
        switch (evt.Type)
        {
            case EventConst.TEST_VIEW_SHOW:
                this._TestModule.ShowTestView();
                break;
            case EventConst.PHOTO_VIEW_SHOW:
                this._TestModule.ShowPhotoView();
                break;
            case EventConst.PHOTO_VIEW_EXIT:
                this._TestModule.DestroyPhotoView();
                break;
            case EventConst.ANI_BUTTON_LIST_VIEW_SHOW:
                Logger.Log(">>>ANI_BUTTON_LIST_VIEW_SHOW");
                // The event parameter must be a List<string>. A null or empty list throws at the
                // log line below, before the module is called.
                List<string> aniList=evt.ParamObj as List<string>;
                Logger.Log(">>>aniList:"+aniList[0]);
                 this._TestModule.ShowAniButtonListView(aniList);
                break;
            case EventConst.ANI_BUTTON_LIST_VIEW_EXIT:
                this._TestModule.DestroyAniButtonListView();
                break;
            default:
                break;
        }
    }
}

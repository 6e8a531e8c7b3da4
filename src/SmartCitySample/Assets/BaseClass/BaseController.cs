/*
 * Base for controllers fed by the shared GamePublisher. The constructor runs Init and then
 * AddEvent, so subclass overrides register their event types during construction and then receive
 * events in ProcessEvent. Destroy calls RemoveEvent to unsubscribe.
 */
using UnityEngine;

public class BaseController : IzEventListener,IzController
{
    public BaseController()
    {
        Init();
    }

    public virtual void Init()
    {
        AddEvent();
    }

    public void RegistListener(int eventType)
    {
        GamePublisher.Instance.RegisterListener(eventType, this);
    }
		
	public void RemoveListener(int eventType)
	{
		GamePublisher.Instance.RemoveListener(eventType,this);
	}

    public void Destroy()
    {
        RemoveEvent();
    }

    public virtual void ProcessEvent(GameEvent evt)
    {

    }

    public virtual void AddEvent()
    {
        
    }

    public virtual void RemoveEvent()
    {

    }
}

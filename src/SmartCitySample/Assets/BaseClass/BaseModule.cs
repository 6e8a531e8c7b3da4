/// <summary>
/// Base for modules that can subscribe themselves to GamePublisher by event type, with empty
/// virtual Update, Destroy and ProcessEvent for subclasses to fill; nothing is registered
/// automatically on construction.
/// </summary>
public class BaseModule : IzEventListener,IzModule
{
    public BaseModule()
    {
		
    }

	public void RegistListener(int eventType)
	{
		GamePublisher.Instance.RegisterListener(eventType,this);
	}
		
	public void RemoveListener(int eventType)
	{
		GamePublisher.Instance.RemoveListener(eventType,this);
	}
		
	public virtual void Update()
	{
		
	}

	public virtual void Destroy()
	{

	}

    public virtual void ProcessEvent(GameEvent evt)
    {
		
    }
}

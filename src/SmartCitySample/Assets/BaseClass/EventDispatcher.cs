/// <summary>
/// 事件派发者
/// </summary>
public class EventDispatcher
{
}

/// <summary>
/// 事件监听接口
/// </summary>
public interface IzEventListener
{
    void ProcessEvent(GameEvent evt);
}

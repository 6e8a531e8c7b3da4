/// <summary>
/// 游戏事件
/// </summary>
public class GameEvent
{
    /// <summary>
    /// Event kind; Dispatch picks the listener list by this value.
    /// </summary>
    public int Type;
    public object ParamObj;

    public GameEvent(int type, object param)
    {
        Type = type;
        ParamObj = param;
    }
}

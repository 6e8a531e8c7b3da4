/*
 * Delivers integer-typed events at once to the listeners registered for that type. Publish wraps
 * the type and param in a GameEvent and Dispatch calls each listener in registration order, all
 * before Publish returns. The lazily made single instance holds the type-to-list map that
 * RegisterListener and RemoveListener edit.
 */
using System.Collections.Generic;

/// <summary>
/// 事件发布器：把事件立即交给该类型的每个监听者
/// </summary>
public class GamePublisher
{
    private static GamePublisher _instance;
    private Dictionary<int, List<IzEventListener>> _listeners = new Dictionary<int, List<IzEventListener>>();

    public static GamePublisher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GamePublisher();
            }
            return _instance;
        }
    }

    public static void Publish(int type, object sender, object param = null)
    {
        Instance.Dispatch(new GameEvent(type, param));
    }

    /// <summary>
    /// 注册监听，同一类型只注册一次
    /// </summary>
    public void RegisterListener(int type, IzEventListener listener)
    {
        List<IzEventListener> list;
        if (!_listeners.TryGetValue(type, out list))
        {
            list = new List<IzEventListener>();
            _listeners.Add(type, list);
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveListener(int type, IzEventListener listener)
    {
        List<IzEventListener> list;
        if (_listeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// 派发中可增删监听（界面会在处理中被销毁），已移除的不再收到
    /// </summary>
    private void Dispatch(GameEvent evt)
    {
        List<IzEventListener> list;
        if (!_listeners.TryGetValue(evt.Type, out list))
        {
            return;
        }
        // Looping over a copy keeps the loop valid when a listener adds or removes listeners
        // during its call. Listeners added during the loop get only later events. For example, if
        // A's handler removes B, the Contains check skips B.
        foreach (IzEventListener listener in list.ToArray())
        {
            if (list.Contains(listener))
            {
                listener.ProcessEvent(evt);
            }
        }
    }
}

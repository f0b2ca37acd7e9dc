// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;

/// <summary>A callback that NGUI widgets keep in lists and run together.</summary>
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public void Execute()
    {
        if (_callback != null) _callback();
    }

    /// <summary>Adds callback to the list unless it is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i]._callback == callback) return list[i];
        }
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>Replaces the list's delegates with callback.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    /// <summary>Removes callback from the list; true if it was there.</summary>
    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        return list.RemoveAll(d => d != null && d._callback == callback) > 0;
    }

    /// <summary>Runs every delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null) list[i].Execute();
        }
    }
}

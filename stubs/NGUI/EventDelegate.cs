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

    /// <summary>Runs every delegate of the list in order.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null) list[i].Execute();
        }
    }
}

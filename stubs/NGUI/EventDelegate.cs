// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using System.Collections.Generic;

/// <summary>A callback that NGUI widgets keep in lists and run together.</summary>
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>An argument given to a method called by name.</summary>
    public class Parameter
    {
        public object value;
    }

    private readonly Callback _callback;
    private readonly UnityEngine.MonoBehaviour _target;
    private readonly string _methodName;

    public Parameter[] parameters = new Parameter[0];

    public EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    /// <summary>Calls the target's method of that name, with one parameter slot per argument it takes.</summary>
    public EventDelegate(UnityEngine.MonoBehaviour target, string methodName)
    {
        _target = target;
        _methodName = methodName;
        var method = target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        int count = method != null ? method.GetParameters().Length : 0;
        parameters = new Parameter[count];
        for (int i = 0; i < count; i++) parameters[i] = new Parameter();
    }

    /// <summary>The same call on the copy of its target, as Instantiate gives a copied prefab's delegates.</summary>
    internal EventDelegate CopyFor(System.Func<object, object> remap)
    {
        if (_target == null) return this;
        return new EventDelegate((UnityEngine.MonoBehaviour)remap(_target), _methodName) { parameters = parameters };
    }

    public void Execute()
    {
        if (_callback != null) _callback();
        if (_target != null)
        {
            var method = _target.GetType().GetMethod(_methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (method != null) method.Invoke(_target, System.Array.ConvertAll(parameters, p => p.value));
        }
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

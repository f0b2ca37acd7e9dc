// Stand-in for the iTween tween plug-in (not the real plug-in): only the members the game calls; a value tween moves linearly over its time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float m_From;
    float m_To;
    float m_Time;
    float m_Elapsed;
    string m_OnUpdate;
    string m_Type = "value";
    Vector3 m_FromV;
    Vector3 m_ToV;
    bool m_IsLocal;
    float m_Delay;
    string m_OnComplete;
    object m_FromValue;
    object m_ToValue;

    public enum EaseType
    {
        linear,
        easeInExpo,
        easeOutExpo,
        easeInOutQuad,
        easeInQuad,
        easeInOutExpo,
        easeOutQuad,
        easeOutCubic,
        easeInOutCubic,
    }

    /// <summary>A table of the name/value pairs given in turn.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>Moves a float from "from" to "to" over "time" seconds, sending each value to the target's "onupdate" method every frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.m_FromValue = args["from"];
        tween.m_ToValue = args["to"];
        if (!(args["from"] is Vector3))
        {
            tween.m_From = Convert.ToSingle(args["from"]);
            tween.m_To = Convert.ToSingle(args["to"]);
        }
        tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_OnUpdate = args["onupdate"] as string;
        tween.m_OnComplete = args["oncomplete"] as string;
    }

    /// <summary>Moves the object from "x"/"y"/"z" back to where it is; nothing is drawn, so it simply stays there.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
    }

    object ValueAt(float rate)
    {
        if (m_FromValue is Vector3)
        {
            return Vector3.Lerp((Vector3)m_FromValue, (Vector3)m_ToValue, rate);
        }
        float value = m_From + (m_To - m_From) * rate;
        return m_FromValue is int ? (object)(int)Math.Round(value) : value;
    }

    /// <summary>Stops every tween running on target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>Stops every tween on target and, with includechildren, on everything under it.</summary>
    public static void Stop(GameObject target, bool includechildren)
    {
        Stop(target);
        if (!includechildren) return;
        foreach (Transform child in target.transform)
        {
            Stop(child.gameObject, true);
        }
    }

    /// <summary>Moves the object to "position" (or the last point of "path") over "time" seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 to = args.ContainsKey("path") ? ((Vector3[])args["path"])[((Vector3[])args["path"]).Length - 1]
            : args.ContainsKey("position") ? (Vector3)args["position"] : Axes(args, Current(target, args, "move"));
        StartVector(target, args, "move", to);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        StartVector(target, args, "scale", (Vector3)args["scale"]);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        StartVector(target, args, "rotate", args.ContainsKey("rotation") ? (Vector3)args["rotation"] : Axes(args, Current(target, args, "rotate")));
    }

    /// <summary>Called every frame by the game: goes straight to "x"/"y"/"z" (local with "islocal").</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        bool isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        Vector3 to = Axes(args, Current(target, args, "move"));
        if (isLocal) target.transform.localPosition = to; else target.transform.position = to;
    }

    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        target.transform.localEulerAngles = rotation;
    }

    static Vector3 Current(GameObject target, Hashtable args, string type)
    {
        bool isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (type == "move") return isLocal ? target.transform.localPosition : target.transform.position;
        return isLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
    }

    /// <summary>The "x", "y" and "z" given, the current value's for the others.</summary>
    static Vector3 Axes(Hashtable args, Vector3 current)
    {
        return new Vector3(
            args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : current.x,
            args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : current.y,
            args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : current.z);
    }

    /// <summary>Colours the object's renderer to "color" after "time"; nothing is drawn, so the colour is set at the end.</summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.m_Type = "color";
        tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_ToColor = (Color)args["color"];
    }

    Color m_ToColor;

    static void StartVector(GameObject target, Hashtable args, string type, Vector3 to)
    {
        var tween = target.AddComponent<iTween>();
        tween.m_Type = type;
        tween.m_IsLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_FromV = tween.GetVector();
        tween.m_ToV = to;
    }

    Vector3 GetVector()
    {
        switch (m_Type)
        {
            case "move": return m_IsLocal ? transform.localPosition : transform.position;
            case "scale": return transform.localScale;
            default: return m_IsLocal ? transform.localEulerAngles : transform.eulerAngles;
        }
    }

    void SetVector(Vector3 v)
    {
        switch (m_Type)
        {
            case "move": if (m_IsLocal) transform.localPosition = v; else transform.position = v; break;
            case "scale": transform.localScale = v; break;
            default: if (m_IsLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
        }
    }

    /// <summary>Stops the tweens of one kind ("move", "scale", "rotate", "color", "value") on target.</summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            if (tween.m_Type == type)
            {
                tween.enabled = false;
                Destroy(tween);
            }
        }
    }

    void Update()
    {
        if (m_Delay > 0f)
        {
            m_Delay -= Time.deltaTime;
            return;
        }
        m_Elapsed += Time.deltaTime;
        float rate = m_Time <= 0 ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
        if (m_Type == "move" || m_Type == "scale" || m_Type == "rotate")
        {
            SetVector(m_FromV + (m_ToV - m_FromV) * rate);
        }
        else if (m_Type == "color" && rate >= 1f)
        {
            Renderer renderer = GetComponent<Renderer>();
            if (renderer != null) renderer.material.color = m_ToColor;
        }
        if (m_OnUpdate != null)
        {
            gameObject.SendMessage(m_OnUpdate, ValueAt(rate), SendMessageOptions.DontRequireReceiver);
        }
        if (rate >= 1f)
        {
            enabled = false;
            Destroy(this);
            if (m_OnComplete != null)
            {
                gameObject.SendMessage(m_OnComplete, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

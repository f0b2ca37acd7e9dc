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
        tween.m_From = Convert.ToSingle(args["from"]);
        tween.m_To = Convert.ToSingle(args["to"]);
        tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_OnUpdate = args["onupdate"] as string;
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

    void Update()
    {
        m_Elapsed += Time.deltaTime;
        float rate = m_Time <= 0 ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
        if (m_OnUpdate != null)
        {
            gameObject.SendMessage(m_OnUpdate, m_From + (m_To - m_From) * rate, SendMessageOptions.DontRequireReceiver);
        }
        if (rate >= 1f)
        {
            enabled = false;
            Destroy(this);
        }
    }
}

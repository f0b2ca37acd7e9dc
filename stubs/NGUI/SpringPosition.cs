// Stand-in for the NGUI UI plug-in (not the real plug-in): only the members the game calls.
using UnityEngine;

/// <summary>Moves its object to target, a share strength * deltaTime of the way each frame.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool ignoreTimeScale;
    public bool updateScrollView;

    void Update()
    {
        Vector3 pos = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));
        if (Vector3.SqrMagnitude(pos - target) < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

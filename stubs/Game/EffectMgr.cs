// Stand-in for the game's effects (not the real effects system): it records what was set up.
public partial class EffectMgr
{
    /// <summary>Plays a one-shot effect at a screen place.</summary>
    public void Start(EffectType type, float x, float y)
    {
    }

    public void DisposeLatestMadeEffects()
    {
    }

    /// <summary>Loads a 2D effect and makes an inactive copy; calls back with it and the assets loaded.</summary>
    public static System.Collections.IEnumerator LoadAndInstantiate2dEffectCoroutine(string effectName, System.Action<UnityEngine.GameObject, System.Collections.Generic.List<string>> callback)
    {
        yield return null;
        var effect = new UnityEngine.GameObject(effectName);
        effect.SetActive(false);
        callback?.Invoke(effect, new System.Collections.Generic.List<string> { effectName });
    }

    public bool IsTouchEffectReady { get; private set; }
    public string CommonEffectPath { get; private set; }
    public int UpdateCount { get; private set; }

    /// <summary>Gives a 2D effect's particles the UI shader; returns the shader assets it loaded (none here).</summary>
    public System.Collections.Generic.List<string> SetUIParticleShader(UnityEngine.GameObject effect)
    {
        return new System.Collections.Generic.List<string>();
    }

    public void InitTouchEffect()
    {
        IsTouchEffectReady = true;
    }

    /// <summary>Loads the effect data at path and calls back; returns the assets loaded (the path).</summary>
    public System.Collections.Generic.List<string> InitCommonEffect(string path, bool regist, bool play, bool cache, System.Action func)
    {
        CommonEffectPath = path;
        if (func != null) func();
        return new System.Collections.Generic.List<string> { path };
    }

    /// <summary>Starts an effect at position with rotation, shown in EffectContainer; layer is unused here.</summary>
    public Effect Start(EffectType type, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, int layer)
    {
        Start(type, position);
        var effect = new UnityEngine.GameObject(type.ToString()).AddComponent<Effect>();
        effect.transform.SetParent(EffectContainer.transform, false);
        effect.Play(position, rotation);
        return effect;
    }

    /// <summary>Starts an effect at position (under parent when given).</summary>
    public void Start(EffectType type, UnityEngine.Vector3 position, UnityEngine.GameObject parent)
    {
        Start(type, position);
    }

    /// <summary>Ends the effect of type started last.</summary>
    public void Stop(EffectType type)
    {
        StartedEffects.Remove(type);
    }

    /// <summary>Gives the objects' particles the UI shader; there are no shaders here, so it calls back at once.</summary>
    public void SetUIParticleShader(System.Collections.Generic.List<UnityEngine.GameObject> objList, System.Action callback, bool flag1, bool flag2)
    {
        if (callback != null) callback();
    }

    public void Update()
    {
        UpdateCount++;
    }

    /// <summary>Gives the effect's particles the UI shader; nothing is drawn here, so it only calls back.</summary>
    public void SetUIParticleShader(UnityEngine.GameObject effect, System.Action callback, bool flag1, bool flag2)
    {
        callback?.Invoke();
    }
}

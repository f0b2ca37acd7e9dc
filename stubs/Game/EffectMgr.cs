// Stand-in for the game's effects (not the real effects system): it records what was set up.
public partial class EffectMgr
{
    public bool IsTouchEffectReady { get; private set; }
    public string CommonEffectPath { get; private set; }
    public int UpdateCount { get; private set; }

    public void InitTouchEffect()
    {
        IsTouchEffectReady = true;
    }

    public void InitCommonEffect(string path, bool flag1, bool flag2, bool flag3, System.Action callback)
    {
        CommonEffectPath = path;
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

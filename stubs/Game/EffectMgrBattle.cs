// Stand-in for the game's effects (not the real effects system): battle effects are recorded, not drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class EffectMgr
{
    public enum EffectType
    {
        CMN_CARD_DAMAGE_1,
        CMN_PROLOGUE_NAME_1,
        CMN_CARD_DAMAGE_3,
        STT_LOOP_REDUCTION_1,
        CMN_FRAME_BTN_1,
        CMN_RESULT_MATCH_1,
        CMN_FRAME_BTN_2,
        CMN_MAP_PLAYERICON,
        CMN_TUTORIAL_TAP_1,
        CMN_MAP_CHAPTER_1,
    }

    GameObject m_EffectContainer;

    /// <summary>Where shown effects are put.</summary>
    public GameObject EffectContainer
    {
        get { return m_EffectContainer != null ? m_EffectContainer : (m_EffectContainer = new GameObject("EffectContainer")); }
    }

    /// <summary>The one-shot effects started, in order.</summary>
    public List<EffectType> StartedEffects { get; } = new List<EffectType>();

    public void Start(EffectType type, Vector3 position)
    {
        StartedEffects.Add(type);
    }

    /// <summary>Starts a looping effect on the object; the effect is on the object.</summary>
    public Effect StartBuff(EffectType type, GameObject target)
    {
        return target.GetComponent<Effect>() ?? target.AddComponent<Effect>();
    }

    /// <summary>Stops a looping effect; nothing is drawn, so there is nothing to stop.</summary>
    public void StopBuff(EffectType type, GameObject target)
    {
    }

    /// <summary>Gives the effect's particles the UI shader, then calls back; there are no shaders to load here.</summary>
    public void SetUIParticleShader(GameObject effect, Action onEnd)
    {
        onEnd();
    }
}

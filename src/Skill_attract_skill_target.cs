/*
 * Each target card gets the attract-skill-target status, which takes no option value. Each card's
 * buff is wrapped in a BuffInfoContainer kept in buffInfoContainer, so Stop can later deprive the
 * status and remove the buff for every card still listed. A one-time lose handler on each card
 * removes its own buff and container and force-deprives the status. Start logs the gain and then
 * returns the skill effect sequenced with the parallel per-card visuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Effect;
using Wizard.Battle.View.Animator;

//
// 「スキルの対象を引き付ける」効果を実装するためのクラスです。
//
public class Skill_attract_skill_target : SkillBase
{
    /// <summary>
    /// コンストラクタ。各種初期化はここで行います。
    /// </summary>
    /// <param name="skillPrm">スキル用定数構造体なのです</param>
    /// <param name="option">Option文字列{key|type, value}</param>
    public Skill_attract_skill_target (SkillParameter skillPrm , string option ):base( skillPrm , option )
    {
    }

    /// <summary>
    /// スキルを発動するのです
    /// </summary>
    /// <param name="parameter">起動タイミングによって引数に意味が異なるので注意なのです!!</param>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = ParallelVfxPlayer.Create();
        foreach( var card in parameter.targetCards )
        {
            var subVfx     = card.SkillApplyInformation.GiveAttractSkillTarget();
            var targetCard = card;
            // AddBuffInfoIfNeeded decides whether a buff is created, and the result is stored in
            // the container as-is.
            var buff       = AddBuffInfoIfNeeded( card );
            var container  = new BuffInfoContainer( targetCard , buff ); 

            buffInfoContainer.Add( container );
            // Removing the container in the lose handler is what stops a later Stop from depriving
            // a card that already lost the skill.
            SetOnLoseEvent( targetCard , buff , container );
            vfx.Register( subVfx );
        }
        
        // Logging sits before the vfx are built, but it only records the gain and does not depend
        // on them.
        if( IsBattleLog && parameter.targetCards.Count() > 0 )
        {
            BattleLogManager.GetInstance().AddLogSkillGain( parameter.targetCards.ToList(), this, SkillGainType.AttractSkillTarget, 0 );
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading( CreateSkillEffect( SkillPrm.resourceMgr , parameter.targetCards , false ) );
        vfx2.RegisterToMainVfx( vfx );
        return vfx2;
    }

    /// <summary>
    /// スキルを停止するのです(あっても無くてもいい)
    /// </summary>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Stop( SkillProcessor skillProcessor )
    {
        base.Stop( skillProcessor );

        var vfx = ParallelVfxPlayer.Create();
        // Each listed card is deprived and its buff is removed; the visuals of all cards are
        // registered to run in parallel.
        foreach( var container in buffInfoContainer )
        {
            var subVfx = container._targetCard.SkillApplyInformation.DepriveAttractSkillTarget();
            container._targetCard.RemoveBuffInfo( container._buffInfo );
            vfx.Register( subVfx );
        }
        // The list is emptied afterwards, so calling Stop again returns an empty parallel vfx.
        buffInfoContainer.Clear();
        return VfxWithLoading.Create( vfx );
    }

    public override void SetOnLoseEvent( BattleCardBase targetCard , BuffInfo buff , BuffInfoContainer container )
    {
        targetCard.OnLoseSkillOneTime += ( SkillBase loseSkill , SkillProcessor skillProcessor , BattleCardBase card ) =>
        {
            // The buff and container come from the closure, while the card is the one the event
            // passes in.
            card.RemoveBuffInfo( buff );
            buffInfoContainer.Remove( container );
            var vfx = card.SkillApplyInformation.ForceDepriveAttractSkillTarget();
            return vfx;
        };
    }
}

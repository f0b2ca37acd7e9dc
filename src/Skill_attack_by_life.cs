/*
 * For each target card this grants the attack-by-life status through the card's
 * SkillApplyInformation, passing the type option along, and it records a buff plus a
 * BuffInfoContainer for that card. Each card also gets a lose handler that removes only its own
 * buff and container. Stop later undoes every container still on the list, so a card that already
 * lost the skill is not undone twice. Start returns a sequential vfx that combines the skill
 * effect with the parallel per-card grant visuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Animator;
using Wizard.Battle.UI;

//
// 「ライフだけで攻撃してくる」効果を実装するためのクラスです。
//
public class Skill_attack_by_life : SkillBase
{
    public const string OPTION_ATTACK = "attack";
    public const string OPTION_BE_ATTACKED = "be_attacked";
    /// <summary>
    /// コンストラクタ。各種初期化はここで行います。
    /// </summary>
    /// <param name="skillPrm">スキル用定数構造体なのです</param>
    /// <param name="option">Option文字列{key|type, value}</param>
    public Skill_attack_by_life(SkillParameter skillPrm , string option ):base( skillPrm , option )
    {
    }
    /// <summary>
    /// オプション文字列で指定された追加効果タイプを返す
    /// </summary>
    public string type
    {
        get
        {
            // This is read again on every access and falls back to OPTION_NULL when the option has
            // no type key.
            return OptionValue.GetString( SkillFilterCreator.ContentKeyword.type , OPTION_NULL );
        }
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
            var subVfx       = card.SkillApplyInformation.GiveAttackByLife( type );
            // This is the card that the container and the lose handler below refer to.
            var targetCard   = card;
            var buff         = AddBuffInfoIfNeeded( card );
            var container    = new BuffInfoContainer( targetCard  , buff ); 

            buffInfoContainer.Add( container );
            // The handler removes this exact container from buffInfoContainer, which keeps it out
            // of a later Stop loop.
            SetOnLoseEvent( targetCard , buff , container );
            vfx.Register( subVfx );
            // This is set only inside the loop, so an empty target list leaves IsActivity
            // unchanged.
            IsActivity = true;
        }

        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading( CreateSkillEffect( SkillPrm.resourceMgr , parameter.targetCards , false ) );
        vfx2.RegisterToMainVfx( vfx );
        // The gain is logged only when there is at least one target, so an empty selection writes
        // no log entry.
        if( IsBattleLog && parameter.targetCards.Count() > 0 )
        {
            BattleLogManager.GetInstance().AddLogSkillGain( parameter.targetCards.ToList(), this, SkillGainType.AttackByLife, 0 );
        }
        return vfx2;
    }

    /// <summary>
    /// スキルを停止するのです(あっても無くてもいい)
    /// </summary>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Stop( SkillProcessor skillProcessor )
    {
        base.Stop( skillProcessor );

        // This local has the same name as the type property and hides it; it reads the same option
        // with the same OPTION_NULL fallback.
        var type = OptionValue.GetString( SkillFilterCreator.ContentKeyword.type , OPTION_NULL );
        var vfx = ParallelVfxPlayer.Create();
        foreach( var container in buffInfoContainer )
        {
            var subVfx = container._targetCard.SkillApplyInformation.DepriveAttackByLife( type );
            container._targetCard.RemoveBuffInfo( container._buffInfo );
            vfx.Register( subVfx );
        }
        // The list is cleared after the loop, so a second Stop deprives nothing.
        buffInfoContainer.Clear();
        return VfxWithLoading.Create( vfx );
    }

    public override void SetOnLoseEvent( BattleCardBase targetCard , BuffInfo buff , BuffInfoContainer container )
    {
        // The handler uses its card argument rather than targetCard, and it calls the forced
        // deprive variant instead of DepriveAttackByLife.
        targetCard.OnLoseSkillOneTime += ( SkillBase loseSkill , SkillProcessor skillProcessor , BattleCardBase card ) =>
        {
            var type = OptionValue.GetString( SkillFilterCreator.ContentKeyword.type , OPTION_NULL );
            card.RemoveBuffInfo( buff );
            buffInfoContainer.Remove( container );
            var vfx = card.SkillApplyInformation.FourceDepriveAttackByLife( type );
            return vfx;
        };
    }
}

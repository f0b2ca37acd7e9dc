/*
 * Each target gets the can't-activate-fanfare status, limited by the type option, which defaults
 * to "all". That type string is stored in the card's container, so Stop deprives with the value
 * used when the status was granted. Class cards also refresh their class buff after the buff is
 * added or removed. Start and Stop each finish by updating hand-card costs for both players. A
 * one-time lose handler on each card removes its buff and container and force-deprives the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;
using Wizard.Battle.View.Animator;
using Wizard.Battle.UI;

//
// 「ファンファーレを発動できない」効果を実装するためのクラスです。
//
public class Skill_cant_activate_fanfare : SkillBase
{
    /// <summary>
    /// コンストラクタ。各種初期化はここで行います。
    /// </summary>
    /// <param name="skillPrm">スキル用定数構造体なのです</param>
    /// <param name="option">Option文字列{key|type, value}</param>
    public Skill_cant_activate_fanfare ( SkillParameter skillPrm , string option ):base( skillPrm , option )
    {
    }

    /// <summary>
    /// スキルを発動するのです
    /// </summary>
    /// <param name="parameter">起動タイミングによって引数に意味が異なるので注意なのです!!</param>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Start(CallParameter parameter)
    {
        var typeText = OptionValue.GetString( SkillFilterCreator.ContentKeyword.type , "all" );

        var vfx = ParallelVfxPlayer.Create();
        foreach( var card in parameter.targetCards )
        {
            var givePasive = card.SkillApplyInformation.GiveCantActivateFanfare( typeText );

            var targetCard = card;
            var buff      = AddBuffInfoIfNeeded( card ) ;
            // This refresh runs after AddBuffInfoIfNeeded so the class display includes the new
            // buff.
            if( card.IsClass )
            {
                UpdateClassBuffIfActive( card );
            }
            // The type text is saved as the container's string value, and Stop reads it back as
            // _stringValue.
            var container = new BuffInfoContainer( targetCard , buff , -1 , typeText ); 

            buffInfoContainer.Add( container );
            SetOnLoseEvent( targetCard , buff , container );
            vfx.Register( givePasive );
        }
        vfx.Register( InstantVfx.Create( () => { } ) );
        if( IsBattleLog && parameter.targetCards.Count() > 0 )
        {
            BattleLogManager.GetInstance().AddLogSkillGain( parameter.targetCards.ToList() , this , SkillGainType.CantActivateFanfare , 0 );
        }

        var vfx2 = CreateSkillEffect( SkillPrm.resourceMgr , parameter.targetCards , false );
        // The sequence is built in argument order: the skill effect, then the per-card grants,
        // then the self player's hand costs, then the opponent's. The effect's loading vfx is
        // attached separately.
        var vfx3 = VfxWithLoadingSequential.Create( vfx2.MainVfx , vfx , SkillPrm.selfBattlePlayer.UpdateHandCardsCost( true ) , SkillPrm.opponentBattlePlayer.UpdateHandCardsCost( true ) ); // 自他プレイヤーの手札のコストを更新する
        vfx3.RegisterToLoadingVfx( vfx2.LoadingVfx );
        return vfx3;
    }


    /// <summary>
    /// スキルを停止するのです(あっても無くてもいい)
    /// </summary>
    /// <returns>Vfxクラスのインスタンスです。</returns>
    public override VfxWithLoading Stop( SkillProcessor skillProcessor )
    {
        base.Stop( skillProcessor );

        var vfx = ParallelVfxPlayer.Create();
        for( var i = 0; i < buffInfoContainer.Count; ++i )
        {
            // The stored string is used here rather than the option being read again, so each card
            // is deprived with the type it was granted.
            var givePasive = buffInfoContainer[i]._targetCard.SkillApplyInformation.DepriveCantActivateFanfare( buffInfoContainer[i]._stringValue );
            buffInfoContainer[i]._targetCard.RemoveBuffInfo( buffInfoContainer[i]._buffInfo );
            // The class buff is refreshed only after RemoveBuffInfo, so the display no longer
            // shows the removed buff.
            if( buffInfoContainer[i]._targetCard.IsClass )
            {
                UpdateClassBuffIfActive( buffInfoContainer[i]._targetCard );
            }
            vfx.Register( givePasive );
        }
        buffInfoContainer.Clear();
        // Hand costs are updated once, after every container has been undone and the list cleared.
        vfx.Register( SkillPrm.selfBattlePlayer.UpdateHandCardsCost( true ) );
        vfx.Register( SkillPrm.opponentBattlePlayer.UpdateHandCardsCost( true ) );

        return VfxWithLoading.Create( vfx );
    }

    public override void SetOnLoseEvent( BattleCardBase targetCard , BuffInfo buff , BuffInfoContainer container )
    {
        // The type is read once, when the handler is attached, and the handler captures that value
        // for when it runs.
        var option_type = OptionValue.GetString( SkillFilterCreator.ContentKeyword.type , "all" );
        targetCard.OnLoseSkillOneTime += ( SkillBase loseSkill , SkillProcessor skillProcessor , BattleCardBase card ) =>
        {
            card.RemoveBuffInfo( buff );
            buffInfoContainer.Remove( container );
            var vfx = card.SkillApplyInformation.ForceDepriveCantActivateFanfare( option_type );
            return vfx;
        };
    }
}

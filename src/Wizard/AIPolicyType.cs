/*
 * Lists the policy switches the AI can be given, from scoring tweaks such as EP value and unit
 * bonuses to lethal-check suppression, a turn-end delay and emotes at turn start, turn end or
 * leader damage.
 */
namespace Wizard
{
	public enum AIPolicyType
    {
        /// <summary>
        /// None takes value zero, so an unset policy field reads as None.
        /// </summary>
        None,
        EpValue,
        ModUnitRate,
        UnitBonus,
        PlayptnBonus,
        PlayBreak,
        BarrierBonus,

        AllyPlayBonus,
        AllyPlayBonusRate,

        DisableLethalCheck, //連結システム：想定リーサルに割り込む選択肢が選ばれないようにする

        DelayTurnEndTime,    //ターン終了時のに遅延を入れる

        SetReferenceId,

        EmoOnTurnEnd,                   //ターン終了時にエモートを再生する
        EmoOnTurnStart,                 //ターン開始時にエモートを再生する
        EmoOnLeaderDamaged,             //リーダーがダメージを受けた時にエモートを再生する
        PlayerEmoOnTurnEnd,             //ターン終了時にプレイヤーエモートを再生する
        PlayerEmoOnTurnStart,           //ターン開始時にプレイヤーエモートを再生する
        PlayerEmoOnLeaderDamaged,       //リーダーがダメージを受けた時にプレイヤーエモートを再生する
    }
}

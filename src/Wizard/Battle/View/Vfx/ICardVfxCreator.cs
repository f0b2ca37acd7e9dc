/*
 * Factory contract that returns one effect object for each visual event on a card. The events
 * cover draw, pick, destroy, banish, boarding a vehicle, fusion, parameter changes, buffs and
 * debuffs, keyword abilities, attacks, movement, damage, healing and affiliation change. Most
 * abilities come as a Start and Stop pair, so showing and removing a status use separate calls.
 * Banish from hand and fusion in hand return VfxWithLoading. Every other method returns VfxBase.
 */
using UnityEngine;
using VFX;
using Wizard.Battle.View;

namespace Wizard.Battle.View.Vfx
{
	public interface ICardVfxCreator
    {
		VfxBase CreateDraw(Vector3 pos, bool isCardRare);
		VfxBase CreatePick();
		/// <summary>
		/// The destroy, destroy-in-hand and banish variants each take the death-type details and
		/// the owning player.
		/// </summary>
		VfxBase CreateDestroy(BattleCardBase.DeathTypeInformation deathTypes, BattlePlayerBase battlePlayerBase);
		VfxBase CreateDestroyHand(BattleCardBase.DeathTypeInformation deathTypes, BattlePlayerBase battlePlayerBase);
		VfxBase CreateBanish(BattleCardBase.DeathTypeInformation deathTypes, BattlePlayerBase battlePlayerBase);
        VfxWithLoading CreateBanishHand(BattleCardBase.DeathTypeInformation deathTypes, BattlePlayerBase battlePlayerBase);
		/// <summary>
		/// Also takes the vehicle's transform and view, so the effect can be placed relative to the
		/// card being boarded.
		/// </summary>
		VfxBase CreateGeton(Transform vehicleCardPosition, IBattleCardView vehicleCardView, BattleCardBase.DeathTypeInformation deathTypes, BattlePlayerBase battlePlayerBase);
        VfxWithLoading CreateFusionHand(BattlePlayerBase battlePlayerBase, IBattleCardView fusionCard);
        /// <summary>
        /// isDead and isEvolve both default to false.
        /// </summary>
        VfxBase CreateParameterChange(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool isDead = false, bool isEvolve = false);
		/// <summary>
		/// The four buff and debuff start and stop calls default useWait to true.
		/// </summary>
		VfxBase CreateBuffStart(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool useWait = true);
		VfxBase CreateBuffStop(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool useWait = true);
		VfxBase CreateDebuffStart(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool useWait = true);
		VfxBase CreateDebuffStop(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool useWait = true);
		/// <summary>
		/// Used for cards in hand. isDebuff defaults to false and useWait defaults to true.
		/// </summary>
		VfxBase CreateBuffStartInHand(BattleCardBase.ParameterChangeInformation parameterChangeInfo, bool useWait = true, bool isDebuff = false);

        VfxBase CreateGuardStart();
		VfxBase CreateGuardStop();
		VfxBase CreateKillerStart();
		VfxBase CreateKillerStop();
		/// <summary>
		/// The ProtectionColorType argument picks one of four protection kinds. The parameter is
		/// spelled tyep.
		/// </summary>
		VfxBase CreateProtectionStart(ProtectionColorType tyep);
		VfxBase CreateProtectionStop();
        VfxBase CreateNotBeAttackedStart();
		VfxBase CreateNotBeAttackedStop();
        VfxBase CreateUntouchableStart();
		VfxBase CreateUntouchableStop();
		/// <summary>
		/// Takes whether the card has attacks remaining and whether it cannot attack the class.
		/// </summary>
		VfxBase CreateQuick(bool hasAttacksRemaining, bool isCardUnableToAttackClass);
		VfxBase CreateSneakStart();
		VfxBase CreateSneakStop();
		VfxBase CreateForceCantAttackStart();
		VfxBase CreateForceCantAttackStop();
        VfxBase CreateDrainStart();
		VfxBase CreateDrainStop();

		VfxBase CreateAttack(IBattleCardView attackCardView, IBattleCardView attackTargetCardView);
		VfxBase CreateAttackFloatUp();
		/// <summary>
		/// Takes the attacker and dead flags plus the remaining attackable count.
		/// </summary>
		VfxBase CreateAttackFloatDown(bool isAttacker, bool isDead, int attackableCount);
		VfxBase CreateMoving(Vector3 pos);

        /// <summary>
        /// Receives the damage together with the current, max and base health, plus flags for
        /// reflected and skill damage.
        /// </summary>
        VfxBase CreateDamage(int damage, int currentHealth, int maxHealth, int baseHealth, bool isReflectedDamage, bool IsSkillDamage);
        /// <summary>
        /// Takes the same health triple as CreateDamage, with the heal amount first.
        /// </summary>
        VfxBase CreateHealing(int healAmount, int currentHealth, int maxHealth, int baseHealth);
        VfxBase CreateMaskCardInPlay();

        VfxBase CreateReflectionStart();
		VfxBase CreateReflectionStop();
        VfxBase CreateHeavenlyAegisStart();
		VfxBase CreateHeavenlyAegisStop();
        /// <summary>
        /// Takes the card and the clan it is changing to.
        /// </summary>
        VfxBase CreateChangeAffiliation(BattleCardBase card, CardBasePrm.ClanType clan);
    }
}

/*
 * Simulates the AI's attacks on a virtual field, changing card life, attack counts, the field's
 * action length and its SimulationExtraBonus. ExecuteAttack first rejects attacks that would kill
 * the ally class or clash with the planned discards. It then runs either SimulateAttackFollower or
 * SimulateAttackLeader, while ForceExecuteAttack goes straight to those two. Both follow the same
 * order: WHEN_ATTACK preprocessing, pre-attack or clash skills, merging the preprocess into the
 * process queue, running the queue, dealing damage, removing dead cards, then after-attack tags.
 * If either class reaches zero life, the simulation stops early and still reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public static class AIVirtualAttackSimulator
	{
		/// <summary>
		/// Returns the first usable action, or null when none is found. An EVOLVE by an actor still
		/// in play is returned at once. An ATTACK whose target is still present is also returned at
		/// once. An attack on a break-last, non-guard target is kept only as a fallback, and
		/// scanning goes on. For example, with [A attacks X (break-last), B attacks Y (present)], A
		/// is stored, and then B replaces it and is returned.
		/// </summary>
		public static AIVirtualActionInfo GetFirstActionInfo(List<AIVirtualActionInfo> actionInfoSequence, AIVirtualField field, List<int> playPtn)
		{
			AIVirtualActionInfo result = null;
			int i = 0;
			while (i < actionInfoSequence.Count)
			{
				AIVirtualActionInfo actionInfo = actionInfoSequence[i];
				int num = i + 1;
				// num ends just past the last consecutive entry whose PremiseAction is this action;
				// with none it stays i + 1. Skipped actions resume from there.
				for (int j = i + 1; j < actionInfoSequence.Count; j++)
				{
					if (actionInfoSequence[j].PremiseAction != actionInfo)
					{
						break;
					}
					num = j + 1;
				}
				AIVirtualCard actor = actionInfo.Actor;
				// Presence is checked by matching the field card's Index to the virtual card's
				// CardIndex on the actor's own side.
				List<BattleCardBase> actorSidePlayer = (actor.IsAlly ? field.AllyBattlePlayer : field.EnemyBattlePlayer).InPlayCards;
				if (!actorSidePlayer.Any((BattleCardBase c) => c.Index == actor.CardIndex))
				{
					i = num;
				}
				else
				{
					if (actionInfo.ActionType == AIOperationType.EVOLVE)
					{
						result = actionInfo;
						break;
					}
					if (actionInfo.ActionType == AIOperationType.ATTACK)
					{
						AIVirtualCard actionTarget = actionInfo.ActionTarget;
						if (actionTarget == null)
						{
							i = num;
						}
						else
						{
							// Only the first break-last target is stored as the fallback. A later
							// attack on a target that is still present overwrites it.
							if (actionTarget.IsBreakLast(playPtn) && !actionTarget.IsGuard)
							{
								if (result == null)
								{
									result = actionInfo;
								}
								i = num;
							}
							else
							{
								// The target may be a class as well as an in-play card, so the
								// class-and-in-play list of the target's side is searched.
								IEnumerable<BattleCardBase> targetSidePlayer = (actionTarget.IsAlly ? field.AllyBattlePlayer : field.EnemyBattlePlayer).ClassAndInPlayCardList;
								if (targetSidePlayer.Any((BattleCardBase c) => c.Index == actionTarget.CardIndex))
								{
									result = actionInfo;
									break;
								}
								i = num;
							}
						}
					}
					else
					{
						i = num;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike ExecuteAttack, this adds the attack bonus before simulating and without any
		/// lethal or discard check. A leader attack here also skips IsAttackPossible. If the target
		/// is neither a unit nor a leader, the bonus stays added and the result is false.
		/// </summary>
		public static void ForceExecuteAttack(AIVirtualField field, AIVirtualAttackInfo situation)
		{
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			List<int> playPtn = field.BestPlayPtn;
			field.SimulationExtraBonus += attacker.GetAttackBonus(playPtn, situation);
			bool flag = false;
			if (target.IsUnit)
			{
				flag = AIVirtualAttackSimulator.SimulateAttackFollower(situation, field);
			}
			else if (target.IsLeader)
			{
				AISimulationBuffInfoCollection buffInfoCollection = AIAttackTagSimulator.GetBuffInfoListWhenCertainAttack(field, situation);
				flag = AIVirtualAttackSimulator.SimulateAttackLeader(situation, field, buffInfoCollection);
			}
			situation.IsAttackSuccessed = flag;
		}

		/// <summary>
		/// Returns whether the simulated attack succeeded. isAttackerUsed is only ever set to true
		/// here, never reset. It is raised when the attack would kill our own class, conflicts with
		/// a discard in the best play pattern, or is impossible or not worth it against a leader.
		/// It is also raised when the attacker ends up dead or unable to attack again.
		/// </summary>
		public static bool ExecuteAttack(AIVirtualAttackInfo situation, AIVirtualField field, bool useAttackLeaderPreCheck, ref bool isAttackerUsed)
		{
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			AIVirtualCard allyClass = field.AllyClass;
			int damageToAllyClass = AIAttackTagSimulator.GetAttackDamageToCertainCard(field, situation, allyClass);
			// The attack is abandoned if the damage it reflects onto our own class would reach or
			// exceed that class's current life.
			if (field.AllyClass.SimulateDamageAmount(damageToAllyClass, true, false) >= allyClass.Life)
			{
				isAttackerUsed = true;
				return false;
			}
			if (AIDiscardUtility.CheckAttackDiscardTargetInPlayPtn(attacker.SelfField, field.BestPlayPtn, situation))
			{
				isAttackerUsed = true;
				return false;
			}
			// The bonus is computed once and added only on a path that actually simulates the
			// attack. On the follower path it is added even if SimulateAttackFollower later finds
			// the attack impossible.
			float attackBonus = attacker.GetAttackBonus(field.BestPlayPtn, situation);
			bool attackSuccessed = false;
			if (target.IsUnit)
			{
				field.SimulationExtraBonus += attackBonus;
				attackSuccessed = AIVirtualAttackSimulator.SimulateAttackFollower(situation, field);
			}
			else if (AIVirtualAttackSimulator.IsAttackPossible(field, situation, null))
			{
				// Leader path: the damage the attacker itself takes and its buffs are worked out
				// up front, so IsExecuteAttackValuable can judge the attacker's state after the
				// attack.
				int preDamage = AIAttackTagSimulator.GetAttackDamageToCertainCard(field, situation, attacker);
				AISimulationBuffInfoCollection buffInfoCollection = AIAttackTagSimulator.GetBuffInfoListWhenCertainAttack(field, situation);
				AISimulationBuffInfo attackerBuffInfo = (buffInfoCollection != null && buffInfoCollection.Contains(attacker)) ? buffInfoCollection.GetBuffInfo(attacker) : null;
				// When useAttackLeaderPreCheck is false, the value check is skipped and any
				// possible leader attack is simulated.
				if (!useAttackLeaderPreCheck || AIVirtualAttackSimulator.IsExecuteAttackValuable(field, attacker, preDamage, attackerBuffInfo, attackBonus))
				{
					field.SimulationExtraBonus += attackBonus;
					attackSuccessed = AIVirtualAttackSimulator.SimulateAttackLeader(situation, field, buffInfoCollection);
				}
				else
				{
					isAttackerUsed = true;
				}
			}
			else
			{
				isAttackerUsed = true;
			}
			// Checked with an empty play pattern after the simulation, so an attacker that has
			// used up its attacks is no longer offered.
			if (attacker.IsDead || !attacker.IsAttackable(EnemyAI.EmptyPlayPtn))
			{
				isAttackerUsed = true;
			}
			// The attack may change the conditions behind the AttackableClass tag, so every living
			// unit holder recomputes its status.
			if (field.CardListSet.HasAttackableClassHolder)
			{
				for (int i = 0; i < field.CardListSet.AttackableClassHolders.Count; i++)
				{
					AIVirtualCard holder = field.CardListSet.AttackableClassHolders[i];
					if (holder.IsUnit && !holder.IsDead)
					{
						(holder.TagCollectionContainer.GetTagCollection(AIPlayTagType.AttackableClass, true) as AttackableClassTagCollection).ChangeAttackableClassStatus(holder, field, field.BestPlayPtn);
					}
				}
			}
			situation.IsAttackSuccessed = attackSuccessed;
			return attackSuccessed;
		}

		/// <summary>
		/// Returns false only when the action is not an attack or IsAttackPossible rejects it.
		/// Otherwise it returns true, even if the clash never happens because a pre-clash effect
		/// killed a participant.
		/// </summary>
		private static bool SimulateAttackFollower(AIVirtualAttackInfo situation, AIVirtualField field)
		{
			if (situation.ActionType != AIOperationType.ATTACK)
			{
				return false;
			}
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			List<int> playPtn = field.BestPlayPtn;
			if (!AIVirtualAttackSimulator.IsAttackPossible(field, situation, null))
			{
				return false;
			}
			AIPreprocessSimulationUtility.SimulatePreprocess(attacker, situation, field, AIScriptTokenArgType.WHEN_ATTACK, false);
			AIVirtualAttackSimulator.ExecBeforeClashSkills(situation, field);
			// The preprocessed WHEN_ATTACK effects must be merged into the queue before it runs,
			// or they would never resolve ahead of the clash.
			situation.ProcessCollection.CombinePreprocessToProcessQueue();
			situation.ExecuteAllSkillProcess();
			if ((field.AllyClass.Life <= 0) || (field.EnemyClass.Life <= 0))
			{
				return true;
			}
			// The clash itself happens only if both cards survive the pre-clash skills. The attack
			// count was already used up in ExecBeforeClashSkills.
			if (!attacker.IsDead && !target.IsDead)
			{
				int attackerAttack = attacker.Attack;
				int targetAttack = target.Attack;
				// Attack values are adjusted in order: first by life-based attack tags and
				// side-wide added damage, then by the damage modifier.
				AIVirtualAttackSimulator.ExecDuringClashSkills(attacker, target, field, ref attackerAttack, ref targetAttack);
				attackerAttack = AIDamageSimulationUtility.CalcDamageModifier(field, attacker, playPtn, situation, attackerAttack);
				targetAttack = AIDamageSimulationUtility.CalcDamageModifier(field, target, playPtn, situation, targetAttack);
				// Both cards take damage before either is removed, so the exchange is
				// simultaneous. The amounts returned are passed to the after-clash skills.
				int attackDamage = target.AddDamage(situation, attackerAttack, false);
				int targetDamage = attacker.AddDamage(situation, targetAttack, false);
				situation.ExecuteAllSkillProcess();
				// Removal waits until the queue has run, so effects triggered by the damage
				// resolve first.
				if (target.IsDead)
				{
					target.RemoveCard(situation, AIRemovalType.Destroy, false);
				}
				if (attacker.IsDead)
				{
					attacker.RemoveCard(situation, AIRemovalType.Destroy, false);
				}
				AIVirtualAttackSimulator.ExecAfterClashSkills(situation, field, attackDamage, targetDamage);
				situation.ExecuteAllSkillProcess();
			}
			return true;
		}

		/// <summary>
		/// Returns false only when the target is not a leader. Every other outcome counts as
		/// success, including an attacker destroyed by pre-attack effects before any damage is
		/// dealt.
		/// </summary>
		public static bool SimulateAttackLeader(AIVirtualAttackInfo situation, AIVirtualField field, AISimulationBuffInfoCollection buffCollection)
		{
			if (!situation.ActionTarget.IsLeader)
			{
				return false;
			}
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			List<int> playPtn = field.BestPlayPtn;
			// The attack is used up and counted as an action before any effect resolves.
			attacker.AttackableCount--;
			field.ActionLength++;
			AIPreprocessSimulationUtility.SimulatePreprocess(attacker, situation, field, AIScriptTokenArgType.WHEN_ATTACK, false);
			// Each buff is split into its temporary part (flag true) and the rest (flag false).
			// For example, TotalAttackBuff 3 with TempAttackBuff 1 applies 1 as temporary and 2 as
			// the remainder.
			if (buffCollection != null)
			{
				int i = 0;
				while (i < buffCollection.Count)
				{
					AIVirtualCard buffTarget = buffCollection.GetBuffTarget(i);
					AISimulationBuffInfo buffInfo = buffCollection.GetBuffInfo(i);
					AISkillSimulationUtility.BuffSingle(buffTarget, field, buffInfo.TempAttackBuff, buffInfo.TempLifeBuff, true, playPtn, situation);
					int totalExtraAttackBuff = buffInfo.TotalAttackBuff - buffInfo.TempAttackBuff;
					int totalExtraLifeBuff = buffInfo.TotalLifeBuff - buffInfo.TempLifeBuff;
					AISkillSimulationUtility.BuffSingle(buffTarget, field, totalExtraAttackBuff, totalExtraLifeBuff, false, playPtn, situation);
					i++;
				}
			}
			attacker.BeforeAttackProcess(situation);
			situation.ProcessCollection.CombinePreprocessToProcessQueue();
			situation.ExecuteAllSkillProcess();
			if ((field.AllyClass.Life <= 0) || (field.EnemyClass.Life <= 0))
			{
				return true;
			}
			// An attacker killed by its own pre-attack effects is removed and deals no damage.
			if (attacker.Life <= 0)
			{
				attacker.RemoveCard(situation, AIRemovalType.Destroy, false);
				return true;
			}
			// The side-wide added damage is taken from the attacker's own side.
			int num = attacker.IsAlly ? field.AllyAddDamageFromAll : field.EnemyAddDamageFromAll;
			int attack = attacker.SimulateAttackAmount(attacker.Attack, num);
			attack = AIDamageSimulationUtility.CalcDamageModifier(field, attacker, playPtn, situation, attack);
			attacker.DepriveSneakWithGiveSneakTag();
			// If any active countdown shield exists, it takes the hit and the leader receives no
			// direct damage from this attack.
			List<AIVirtualCard> countdownShields = AIVirtualAttackSimulator.GetCountdownShieldCards(field, situation);
			if ((countdownShields != null) && (countdownShields.Count > 0))
			{
				AIVirtualAttackSimulator.ExecuteCountdownShield(countdownShields, target, attack, situation);
			}
			else
			{
				target.AddDamage(situation, attack, false);
				if (target.IsDead)
				{
					target.RemoveCard(situation, AIRemovalType.Destroy, false);
				}
			}
			// Checked before the queue runs again, so a lethal hit ends the simulation without
			// resolving further effects.
			if ((field.AllyClass.Life <= 0) || (field.EnemyClass.Life <= 0))
			{
				return true;
			}
			situation.ExecuteAllSkillProcess();
			if (attacker.Life <= 0)
			{
				attacker.RemoveCard(situation, AIRemovalType.Destroy, false);
			}
			// After-attack tags apply only to an attacker that survived the whole attack.
			if (!attacker.IsDead)
			{
				AIAttackTagSimulator.ApplyOtherAfterAttackOrClashTags(field, situation);
				situation.ExecuteAllSkillProcess();
			}
			return true;
		}

		/// <summary>
		/// Only an ally attacker hitting a non-ally defender can pass. replacedEnemyInplayCards
		/// lets a caller test guard and forced-attack rules against another list of enemy cards
		/// instead of the field's.
		/// </summary>
		public static bool IsAttackPossible(AIVirtualField field, AISituationInfo attackSituation, List<AIVirtualCard> replacedEnemyInplayCards = null)
		{
			if ((attackSituation == null) || (attackSituation.ActionType != AIOperationType.ATTACK))
			{
				return false;
			}
			AIVirtualCard attacker = attackSituation.Actor;
			AIVirtualCard defender = attackSituation.ActionTarget;
			if (attacker.IsDead || defender.IsDead || !attacker.IsAttackable(EnemyAI.EmptyPlayPtn))
			{
				return false;
			}
			if (!attacker.IsAlly || defender.IsAlly)
			{
				return false;
			}
			List<AIVirtualCard> enemyInplayCards = (replacedEnemyInplayCards == null) ? field.EnemyInplayCards : replacedEnemyInplayCards;
			bool existedGuard = false;
			if (enemyInplayCards != null)
			{
				for (int i = 0; i < enemyInplayCards.Count; i++)
				{
					AIVirtualCard card = enemyInplayCards[i];
					// A guard counts only if it is alive and this attacker is allowed to attack
					// it.
					if (card.IsGuard && !card.IsDead && !card.IsCantUnderAttack(field.ParamQuery, attacker, null, field))
					{
						existedGuard = true;
						break;
					}
				}
			}
			bool defenderIsGuard = defender.IsGuard;
			bool defenderIsClass = defender == field.EnemyClass;
			// An attacker that cannot attack units is judged only on whether it may attack the
			// enemy class.
			if (attacker.IsSkillCantAttackUnit)
			{
				return defenderIsClass && !attacker.IsCantAttackClass();
			}
			if (defenderIsClass && attacker.IsCantAttackClass())
			{
				return false;
			}
			if (!field.AllyInplayCards.Contains(attacker))
			{
				return false;
			}
			if (defender.IsAmulet || defender.IsCantUnderAttack(field.ParamQuery, attacker, null, field))
			{
				return false;
			}
			// If any holder forces this attacker to attack units, a class attack is refused while
			// an eligible enemy unit exists. Eligible means attackable and not an amulet, and also
			// a guard if the attacker may only hit guarded units.
			if (defenderIsClass)
			{
				bool isAttackForceUnitBehavior = false;
				List<AIVirtualCard> forceAttackUnitTagHolders = field.CardListSet.ForceAttackUnitTagHolders;
				if (forceAttackUnitTagHolders != null)
				{
					for (int j = 0; j < forceAttackUnitTagHolders.Count; j++)
					{
						AIVirtualCard holder = forceAttackUnitTagHolders[j];
						if ((holder.TagCollectionContainer.GetTagCollection(AIPlayTagType.ForceAttackUnit, true) as ForceAttackUnitTagCollection).IsForceAttackUnit(holder, attacker, field.BestPlayPtn, attackSituation))
						{
							isAttackForceUnitBehavior = true;
							break;
						}
					}
				}
				if (isAttackForceUnitBehavior && enemyInplayCards.Any((AIVirtualCard c) => !c.IsCantUnderAttack(field.ParamQuery, attacker, null, field) && !c.IsAmulet && (!attacker.IsSkillCantAtkUnitNotHasGuard || c.IsGuard)))
				{
					return false;
				}
			}
			// While an attackable guard exists, only a guard may be targeted, unless the attacker
			// ignores guard.
			if (existedGuard && !attacker.IsIgnoreGuard && !defenderIsGuard)
			{
				return false;
			}
			if (!defenderIsClass && attacker.IsSkillCantAtkUnitNotHasGuard && !defenderIsGuard)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Projects the attacker's attack and life after preDamage and buffs. If both stay
		/// positive, the attack is worth it. Otherwise the sum of bonus, break value and leave
		/// value, minus the card's value (counted only when life reaches zero), must be positive.
		/// For example, attack 2 and life 3 with preDamage 3 and a +0/+1 buff gives life 1, so the
		/// result is true.
		/// </summary>
		public static bool IsExecuteAttackValuable(AIVirtualField field, AIVirtualCard attacker, int preDamage, AISimulationBuffInfo buffInfo, float attackBonus)
		{
			int patternAttack = attacker.Attack;
			int patternLife = attacker.Life;
			patternLife -= preDamage;
			if (buffInfo != null)
			{
				patternAttack += buffInfo.TotalAttackBuff;
				patternLife += buffInfo.TotalLifeBuff;
			}
			if ((patternLife > 0) && (patternAttack > 0))
			{
				return true;
			}
			float totalBonus = attackBonus;
			if (patternLife <= 0)
			{
				float breakValue = attacker.EvaluateBreakValue(field.BestPlayPtn, true);
				float leaveValue = attacker.EvaluateLeaveValue(field.BestPlayPtn, true, null);
				totalBonus += breakValue + leaveValue - attacker.Value;
			}
			return totalBonus > 0f;
		}

		/// <summary>
		/// Runs before the clash. The attack is used up first. The attacker's when-attack skills
		/// resolve, then its clash, then ally clash damage from other cards, then the target's
		/// clash. Each later step is skipped if a class died or the card that acts next is dead.
		/// </summary>
		public static void ExecBeforeClashSkills(AISituationInfo situation, AIVirtualField field)
		{
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			if (attacker.IsDead || target.IsDead || situation.ActionType != AIOperationType.ATTACK)
			{
				return;
			}
			attacker.AttackableCount--;
			field.ActionLength++;
			attacker.ActivateSkillsWhenAttackFollower(situation);
			if ((attacker.SelfField.AllyClass.Life <= 0) || (attacker.SelfField.EnemyClass.Life <= 0))
			{
				return;
			}
			if (attacker.IsDead)
			{
				return;
			}
			attacker.Clash(situation, false);
			AIVirtualAttackSimulator.ExecuteAllyClashDamage(situation, field);
			if ((attacker.SelfField.AllyClass.Life <= 0) || (attacker.SelfField.EnemyClass.Life <= 0))
			{
				return;
			}
			if (target.IsDead)
			{
				return;
			}
			target.Clash(situation, false);
		}

		/// <summary>
		/// Scans class and in-play cards of both sides. The attacker and the target are excluded,
		/// so their own AllyClashDamage tags do not fire here.
		/// </summary>
		private static void ExecuteAllyClashDamage(AISituationInfo situation, AIVirtualField field)
		{
			List<AIVirtualCard> cardsUsedAllyClashDamageTags = field.CardListSet.BothClassAndInplayCards;
			for (int i = 0; i < cardsUsedAllyClashDamageTags.Count; i++)
			{
				AIVirtualCard card = cardsUsedAllyClashDamageTags[i];
				if (card.TagCollectionContainer.HasTag(AIPlayTagType.AllyClashDamage) && !card.IsSameCard(situation.Actor) && !card.IsSameCard(situation.ActionTarget))
				{
					(card.TagCollectionContainer.GetTagCollection(AIPlayTagType.AllyClashDamage, true) as AllyClashDamageTagCollection).ExecuteAllyClashDamage(card, field.BestPlayPtn, situation);
				}
			}
		}

		/// <summary>
		/// Adjusts both attack values in place. Each side's added damage comes from that card's own
		/// side.
		/// </summary>
		private static void ExecDuringClashSkills(AIVirtualCard attacker, AIVirtualCard target, AIVirtualField field, ref int attackerAtk, ref int targetAtk)
		{
			AIAttackTagSimulator.ExecuteAttackByLife(field, attacker, target, ref attackerAtk, ref targetAtk);
			int attackerCardbuff = attacker.IsAlly ? field.AllyAddDamageFromAll : field.EnemyAddDamageFromAll;
			attackerAtk = attacker.SimulateAttackAmount(attackerAtk, attackerCardbuff);
			int targetCardBuff = target.IsAlly ? field.AllyAddDamageFromAll : field.EnemyAddDamageFromAll;
			targetAtk = target.SimulateAttackAmount(targetAtk, targetCardBuff);
		}

		/// <summary>
		/// The attacker's AfterClash receives the damage it dealt to the target, and the target's
		/// receives the damage it dealt back.
		/// </summary>
		private static void ExecAfterClashSkills(AIVirtualAttackInfo situation, AIVirtualField field, int attackDamage, int defendDamage)
		{
			AIVirtualCard attacker = situation.Actor;
			AIVirtualCard target = situation.ActionTarget;
			List<int> playPtn = field.BestPlayPtn;
			attacker.AfterClash(target, attackDamage, true, playPtn, situation);
			target.AfterClash(attacker, defendDamage, false, playPtn, situation);
			AIAttackTagSimulator.ApplyOtherAfterAttackOrClashTags(field, situation);
		}

		/// <summary>
		/// Collects enemy countdown amulets whose chant count is positive and whose CountdownShield
		/// tag is enabled. Returns null when none qualify.
		/// </summary>
		private static List<AIVirtualCard> GetCountdownShieldCards(AIVirtualField field, AISituationInfo situation)
		{
			List<AIVirtualCard> countdownShields = null;
			List<int> playPtn = field.BestPlayPtn;
			for (int i = 0; i < field.EnemyInplayCards.Count; i++)
			{
				AIVirtualCard card = field.EnemyInplayCards[i];
				if (card.IsCountdownAmulet && (card.ChantCount > 0) && card.TagCollectionContainer.HasTag(AIPlayTagType.CountdownShield) && card.TagCollectionContainer.CountdownShieldTags.IsEnabledTag(card, field, playPtn, situation))
				{
					countdownShields = AIParamQuery.AddElementToList<AIVirtualCard>(card, countdownShields, false);
				}
			}
			return countdownShields;
		}

		/// <summary>
		/// Each shield counts down by the attack amount. Whenever one reaches zero or below, the
		/// target's damage clipping is removed.
		/// </summary>
		private static void ExecuteCountdownShield(List<AIVirtualCard> countdownShields, AIVirtualCard target, int attack, AISituationInfo situation)
		{
			for (int i = 0; i < countdownShields.Count; i++)
			{
				AIVirtualCard countdownShield = countdownShields[i];
				countdownShield.ChantCountDown(situation, attack);
				if (countdownShield.ChantCount <= 0)
				{
					target.BarrierInfoCollection.DepriveDamageClipping(0, AIDamageType.All, 9999);
				}
			}
		}
	}
}

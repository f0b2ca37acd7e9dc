/*
 * Defines four tag collections that each walk their tags, check each tag's condition against the
 * owner card, play pattern and field, and turn the passing tags into a number or an effect. Ally
 * clash damage is either estimated for one target or applied to filtered cards. Ally play bonus
 * adds up ordinary tags and lowers a running minimum for use-min tags. Attack bonus adds up
 * evaluated arguments, and attack-by-life can replace an attack value with the target's life. Each
 * Clone uses a private copy constructor that passes the source to the base.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AllyClashDamageTagCollection : TagCollection
	{
		public AllyClashDamageTagCollection()
		{
		}

		private AllyClashDamageTagCollection(AllyClashDamageTagCollection param) : base(param)
		{
		}

		public override TagCollection Clone()
		{
			return new AllyClashDamageTagCollection(this);
		}

		public int GetAllyClashDamageExpectation(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
		{
			// A null or dead owner, or an empty collection, yields zero, so callers can add the
			// result without checks.
			if (tagOwner == null || tagOwner.IsDead || !HasTag)
			{
				return 0;
			}

			// If the owner is on the actor's side, the clash target is the action target;
			// otherwise it is the actor. For example, an ally owner with an ally actor uses
			// situation.ActionTarget.
			AIVirtualCard clashTarget = tagOwner.IsAlly == situation.Actor.IsAlly ? situation.ActionTarget : situation.Actor;
			int totalDamage = 0;
			AIVirtualField field = tagOwner.SelfField;
			for (int i = 0; i < TagList.Count; i++)
			{
				AIPlayTag tag = TagList[i];
				if (tag.CheckCondition(tagOwner, playPtn, field, situation) && tag.ArgumentExpressions is AIAllyClashDamage)
				{
					AIAllyClashDamage clashDamage = tag.ArgumentExpressions as AIAllyClashDamage;
					int damage = clashDamage.GetDamage(tagOwner, playPtn, situation);
					// Damage is computed before the filter check, but it counts only if the clash
					// target passes this tag's filters. For example, passing tags worth 2 and 3
					// whose filters both match give 5.
					if (AIFilteringUtility.CheckMatchTargetFiltering(clashTarget, null, clashDamage.Filters, playPtn, tagOwner, situation))
					{
						totalDamage += damage;
					}
				}
			}
			return totalDamage;
		}

		public void ExecuteAllyClashDamage(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
		{
			if (tagOwner == null || tagOwner.IsDead || !HasTag)
			{
				return;
			}

			AIVirtualField field = tagOwner.SelfField;
			for (int i = 0; i < TagList.Count; i++)
			{
				AIPlayTag tag = TagList[i];
				if (tag.CheckCondition(tagOwner, playPtn, field, situation) && tag.ArgumentExpressions is AIAllyClashDamage)
				{
					AIAllyClashDamage clashDamage = tag.ArgumentExpressions as AIAllyClashDamage;
					int damage = clashDamage.GetDamage(tagOwner, playPtn, situation);
					// Unlike the estimate, each passing tag damages every class and in-play card
					// that passes its filters, not one clash target.
					List<AIVirtualCard> targets = AIFilteringUtility.MultipleFiltering<AIVirtualCard>(field.CardListSet.BothClassAndInplayCards, clashDamage.Filters, tagOwner, playPtn, situation, true);
					if (targets != null && targets.Count > 0)
					{
						AISkillSimulationUtility.DamageAll(targets, tagOwner, field, damage, situation);
					}
				}
			}
		}
	}

	public class AllyPlayBonusTagCollection : AIUseMinTagCollection
	{
		public AllyPlayBonusTagCollection()
		{
		}

		private AllyPlayBonusTagCollection(AllyPlayBonusTagCollection param) : base(param)
		{
		}

		public override TagCollection Clone()
		{
			return new AllyPlayBonusTagCollection(this);
		}

		/// <summary>
		/// Returns the sum from non-use-min tags. Because currentUseMinValue is passed by ref, the
		/// caller's value is lowered in place by passing use-min tags, and the change carries over
		/// to the caller's later uses.
		/// </summary>
		public float GetAllyPlayBonus(AIVirtualCard tagOwner, AIVirtualCard targetCard, List<int> playPtn, AISituationInfo situation, ref float currentUseMinValue)
		{
			if (tagOwner == null || tagOwner.IsDead || (!HasTag && !HasUseMinTag) || targetCard.IsDead)
			{
				return 0f;
			}

			float bonus = 0f;
			AIVirtualField field = tagOwner.SelfField;
			if (HasNonUseMinTag)
			{
				for (int i = 0; i < _nonUseMinTagList.Count; i++)
				{
					AIPlayTag tag = _nonUseMinTagList[i];
					AIOtherPlayBonus playBonus = tag.ArgumentExpressions as AIOtherPlayBonus;
					// The target is filtered against the ally hand cards, and no situation is
					// passed to the filter even though the tag condition receives one.
					if (tag.CheckCondition(tagOwner, playPtn, field, situation) && AIFilteringUtility.CheckMatchTargetFiltering(targetCard, field.AllyHandCards, playBonus.Filters, playPtn, tagOwner, null))
					{
						bonus += playBonus.GetEvaluateValue(tagOwner, playPtn, situation);
					}
				}
			}
			if (HasUseMinTag)
			{
				for (int i = 0; i < _useMinTagList.Count; i++)
				{
					AIPlayTag tag = _useMinTagList[i];
					AIOtherPlayBonus playBonus = tag.ArgumentExpressions as AIOtherPlayBonus;
					if (tag.CheckCondition(tagOwner, playPtn, field, situation) && AIFilteringUtility.CheckMatchTargetFiltering(targetCard, field.AllyHandCards, playBonus.Filters, playPtn, tagOwner, null))
					{
						float value = playBonus.GetEvaluateValue(tagOwner, playPtn, situation);
						// The running minimum is replaced only when EnemyAI.IsLargerThan judges it
						// larger than this tag's value. Use-min values never add to the returned
						// bonus.
						if (EnemyAI.IsLargerThan(currentUseMinValue, value))
						{
							currentUseMinValue = value;
						}
					}
				}
			}
			return bonus;
		}
	}

	//-----------------------------------------
	// 攻撃力タグ
	//-----------------------------------------
	public class AttackBonusTagCollection : TagCollection
	{
		public AttackBonusTagCollection()
		{
		}

		private AttackBonusTagCollection(AttackBonusTagCollection tagCollection) : base(tagCollection)
		{
		}

		public override TagCollection Clone()
		{
			return new AttackBonusTagCollection(this);
		}

		/// <summary>
		/// Adds up the first argument of each tag whose condition passes; for example, tags
		/// evaluating to 1.5 and 2 give 3.5.
		/// </summary>
		public float GetAttackBonus(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
		{
			if (tagOwner.IsDead || !HasTag)
			{
				return 0f;
			}

			AIVirtualField field = tagOwner.SelfField;
			float bonus = 0f;
			for (int i = 0; i < TagList.Count; i++)
			{
				AIPlayTag tag = TagList[i];
				if (tag.CheckCondition(tagOwner, playPtn, field, situation))
				{
					bonus += tag.EvalArg(tagOwner, playPtn, field, situation, 0);
				}
			}
			return bonus;
		}
	}

	public class AttackByLifeTagCollection : TagCollection
	{
		public AttackByLifeTagCollection()
		{
		}

		private AttackByLifeTagCollection(AttackByLifeTagCollection param) : base(param)
		{
		}

		public override TagCollection Clone()
		{
			return new AttackByLifeTagCollection(this);
		}

		/// <summary>
		/// Returns skillTarget's life in place of the attack at the first tag whose condition and
		/// filter both pass. If no tag matches or the target is dead, the given attack is returned
		/// unchanged.
		/// </summary>
		public int GetRealAttack(AIVirtualCard tagOwner, AIVirtualCard skillTarget, int attack)
		{
			if (skillTarget.IsDead)
			{
				return attack;
			}

			if (HasTag)
			{
				for (int i = 0; i < TagList.Count; i++)
				{
					AIPlayTag tag = TagList[i];
					AIVirtualField field = tagOwner.SelfField;
					// No play pattern is passed in, so the condition uses the field's best play
					// pattern and no situation.
					List<int> playPtn = field.BestPlayPtn;
					if (tag.CheckCondition(tagOwner, playPtn, field, null))
					{
						AIFiltersArgument filters = tag.ArgumentExpressions as AIFiltersArgument;
						// The filter is matched against the in-play cards of the owner's own side.
						List<AIVirtualCard> inplayCards = tagOwner.IsAlly ? field.AllyInplayCards : field.EnemyInplayCards;
						if (AIFilteringUtility.CheckMatchTargetFiltering(skillTarget, inplayCards, filters.Filters, playPtn, tagOwner, null))
						{
							// The counter is raised before the return, so each matching call adds
							// exactly one.
							skillTarget.AttackByLifeCount++;
							return skillTarget.Life;
						}
					}
				}
			}
			return attack;
		}
	}
}

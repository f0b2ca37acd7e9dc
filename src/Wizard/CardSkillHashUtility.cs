/*
 * Builds a numeric fingerprint of a card's skills by summing per-skill hashes, each a weighted sum
 * of GetHashCode values of the skill's type, timing, option and joined condition and target keys.
 * GetSkillHash adds the collection hash times 2591 to the apply-information hash times 131. The
 * apply-information part counts repeat-skill timing entries only from version 1 upward, so the
 * version passed in decides which fields take part. Because skills are added together, reordering
 * them leaves the hash unchanged.
 */
using System.Collections.Generic;

namespace Wizard
{
    public static class CardSkillHashUtility
    {
		// バグ修正時に繰り上げてね
		public static int NEWEST_CARD_SKILL_HASH_VERSION = 1;

		public static ulong GetSkillHash(BattleCardBase card, int skillHashVersion)
		{
			ulong hashUnit = 0;

			hashUnit += GetSkillCollectionHash(card.Skills) * 2591;
			hashUnit += GetSkillApplyInformationHash(card.SkillApplyInformation, skillHashVersion) * 131;

			return hashUnit;
		}

		private static ulong GetSkillCollectionHash(SkillCollectionBase skillCollection)
		{
			ulong hashUnit = 0;
			foreach (SkillBase skill in skillCollection)
			{
				hashUnit += GetSingleSkillBaseHash(skill);
			}
			return hashUnit;
		}

		/// <summary>
		/// Returns null for an empty collection, since the list starts null and the loop body never
		/// runs.
		/// </summary>
		public static List<string> GetSingleSkillHashStringList(SkillCollectionBase skillCollection)
		{
			List<string> hashStringList = null;
			foreach (SkillBase skill in skillCollection)
			{
				hashStringList = AIParamQuery.AddElementToList(GetSingleSkillBaseHash(skill).ToString(), hashStringList, false);
			}
			return hashStringList;
		}

		public static ulong GetSingleSkillBaseHash(SkillBase skill)
		{
			ulong hashUnit = 0;

			var skillType = skill.SkillPrm.buildInfo;

			// Each int hash code is cast to ulong, so a negative value sign-extends; the sums wrap
			// in the default unchecked context.
			hashUnit += (ulong)skillType._type.GetHashCode() * 6007;
			hashUnit += (ulong)skillType._timing.GetHashCode() * 17;
			hashUnit += (ulong)skillType._option.GetHashCode() * 47;

			// Condition keys are joined with '&', so keys A and B give "A&B", and their order
			// within the list changes the hash.
			string conditionKeyText = "";
			for (int i = 0; i < skillType._parsedConditionNew.Count; ++i)
			{
				var conditionKey = skillType._parsedConditionNew[i];
				if (i > 0)
				{
					conditionKeyText += "&";
				}
				conditionKeyText += conditionKey;
			}
			hashUnit += (ulong)conditionKeyText.GetHashCode() * 107;

			string targetKey = "";
			for (int i = 0; i < skillType._parsedTargetNew.Count; ++i)
			{
				var target = skillType._parsedTargetNew[i];
				if (i > 0)
				{
					targetKey += "&";
				}
				targetKey += target;
			}
			hashUnit += (ulong)targetKey.GetHashCode() * 227;

			return hashUnit;
		}

		private static ulong GetSkillApplyInformationHash(ISkillApplyInformation skillApplyInformation, int version)
		{
			ulong hashUnit = 0;

			if (version >= 1)
			{
				hashUnit += GetRepeatSkillTimingInfoHash(skillApplyInformation.RepeatSkillTimingList);
			}

			return hashUnit;
		}

		private static ulong GetRepeatSkillTimingInfoHash(List<RepeatSkillInfo> repeatSkillInfoList)
		{
			ulong hashUnit = 0;

			if (repeatSkillInfoList == null || repeatSkillInfoList.Count <= 0)
			{
				return hashUnit;
			}
			for (int i = 0; i < repeatSkillInfoList.Count; ++i)
			{
				var skillInfo = repeatSkillInfoList[i];

				hashUnit += (ulong)skillInfo.Timing.GetHashCode() * 37;
				hashUnit += (ulong)skillInfo.Target.GetHashCode() * 67;
				hashUnit += GetSingleSkillBaseHash(skillInfo.Skill);
				hashUnit += (ulong)(skillInfo.IsRemoveReservation ? 127 : 0);
			}

			return hashUnit;
		}
	}
}

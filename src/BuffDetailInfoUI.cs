/*
 * Builds a multi-line summary of the buffs on a battle card and shows it under a fixed title
 * label. SetBuffDetailLabel first collects the skills behind the card's buffs, replacing
 * attach-skill buffs with the skills they attached to this card. It then appends one localized
 * line per buff category in a fixed order, each on its own line. The static predicates let callers
 * check beforehand whether a card has anything worth listing, and NeedBuffDetailText excludes
 * class cards. Initialize sets the title text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class BuffDetailInfoUI : MonoBehaviour
{
	[SerializeField]
	private UILabel _titleLabel;

	[SerializeField]
	private UILabel _buffLabel;

	private const float TITLE_HEIGHT = 50f;

	public float Height
	{
		get
		{
			// Adds a fixed 50 for the title area to the buff label's current height, so a 120-high
			// label gives 170.
			return 50f + this._buffLabel.height;
		}
	}

	public void Initialize()
	{
		this._titleLabel.text = Wizard.Data.SystemText.Get("BattleLog_0268");
	}

	public void SetBuffDetailLabel(BattleCardBase cardBase)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The list holds the skill behind every buff, with attach-skill wrappers unwrapped, so the
		// type checks below see the attached skills directly.
		List<SkillBase> list = BuffDetailInfoUI.GetAllBuffSkills(cardBase, (from b in cardBase.BuffInfoList
		select b.SkillFrom).ToList<SkillBase>());
		if (cardBase.Cost != cardBase.BaseCost)
		{
			// Equal costs never reach this point, so a non-positive difference is always negative.
			// A cost of 3 against a base of 5 shows "-2", and 6 against 4 shows "+2".
			int num = cardBase.Cost - cardBase.BaseCost;
			string text = (num <= 0) ? num.ToString() : ("+" + num.ToString());
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0273", new string[]
			{
				text
			}));
		}
		if (list.Any((SkillBase s) => s is Skill_powerup || s is Skill_power_down))
		{
			int currentAtkBuff = cardBase.GetCurrentAtkBuff();
			int currentLifeBuff = cardBase.GetCurrentLifeBuff();
			// Attack and life are checked separately, so a line appears if either one is non-zero.
			if (currentAtkBuff != 0 || currentLifeBuff != 0)
			{
				string text2 = string.Empty;
				string text3 = string.Empty;
				Wizard.Battle.UI.BattleLogUtility.GetBuffValueStringFormatted(currentAtkBuff, currentLifeBuff, ref text2, ref text3, false, false);
				this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0040", new string[]
				{
					text2,
					text3
				}));
			}
		}
		// These flags record whether quick, rush or killer has already been listed, so the
		// copied-skill pass below doesn't repeat the same line.
		bool flag = false;
		if (list.Any((SkillBase s) => s is Skill_quick))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0011"));
			flag = true;
		}
		bool flag2 = false;
		if (list.Any((SkillBase s) => s is Skill_rush))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0012"));
			flag2 = true;
		}
		bool flag3 = false;
		if (list.Any((SkillBase s) => s is Skill_killer))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0009"));
			flag3 = true;
		}
		if (list.Any((SkillBase s) => s is Skill_attack_count))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0018", new string[]
			{
				cardBase.MaxAttackableCount.ToString()
			}));
		}
		if (list.Any((SkillBase s) => s is Skill_ignore_guard))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0008"));
		}
		// The EP line also shows when NeedNoConsumeEpText matches, which checks the raw buffs and
		// DetailPanelControl as well.
		if (list.Any((SkillBase s) => s is Skill_consume_ep_modifier) || BuffDetailInfoUI.NeedNoConsumeEpText(cardBase))
		{
			this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0201"));
		}
		if (BuffDetailInfoUI.ExistCopiedSkillNeedDetailText(cardBase))
		{
			// Among copied buffs, only the rush, quick and killer skill types add text here. Any
			// other type is passed over.
			IEnumerable<BuffInfo> source = from b in cardBase.BuffInfoList
			where b.IsCopied
			select b;
			for (int i = 0; i < source.Count<BuffInfo>(); i++)
			{
				SkillBaseCopy skillBaseCopy = source.ElementAt(i).SkillFrom as SkillBaseCopy;
				if (skillBaseCopy != null)
				{
					string skillType = skillBaseCopy.SkillType;
					if (skillType != null)
					{
						if (!(skillType == "rush"))
						{
							if (!(skillType == "quick"))
							{
								if (skillType == "killer")
								{
									if (!flag3)
									{
										this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0009"));
									}
								}
							}
							else if (!flag)
							{
								this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0011"));
							}
						}
						else if (!flag2)
						{
							this.AppendBuffText(stringBuilder, Wizard.Data.SystemText.Get("BattleLog_0012"));
						}
					}
				}
			}
		}
		this._buffLabel.text = stringBuilder.ToString();
	}

	/// <summary>
	/// Recurses into each attach skill, keeping only the attached skills whose target is this card,
	/// so nested attach skills unwrap fully. Every other skill is kept as it is.
	/// </summary>
	private static List<SkillBase> GetAllBuffSkills(BattleCardBase cardBase, List<SkillBase> buffSkills)
	{
		List<SkillBase> list = new List<SkillBase>();
		foreach (SkillBase skillBase in buffSkills)
		{
			if (skillBase is Skill_attach_skill)
			{
				list.AddRange(BuffDetailInfoUI.GetAllBuffSkills(cardBase, (from b in skillBase.GetBuffInfoContainer()
				where cardBase == b._targetCard
				select b._attachSkill).ToList<SkillBase>()));
			}
			else
			{
				list.Add(skillBase);
			}
		}
		return list;
	}

	public void AppendBuffText(StringBuilder buffTextsStringBuilder, string buffText)
	{
		// A separator is added only between entries, so the text has no leading or trailing line
		// break.
		if (buffTextsStringBuilder.Length > 0)
		{
			buffTextsStringBuilder.Append("\r\n");
		}
		buffTextsStringBuilder.Append(buffText);
	}

	public static bool NeedBuffDetailText(BattleCardBase cardBase)
	{
		// True when any buff's skill would produce a line, or when the no-EP-cost text applies.
		return !cardBase.IsClass && (cardBase.BuffInfoList.Exists((BuffInfo b) => BuffDetailInfoUI.ExistSkillNeedBuffDetailText(cardBase, b.SkillFrom)) || BuffDetailInfoUI.NeedNoConsumeEpText(cardBase));
	}

	private static bool ExistSkillNeedBuffDetailText(BattleCardBase cardBase, SkillBase skill)
	{
		// The copied-skill check looks at every buff on the card, not at the skill passed in. So
		// it is true for any skill once some copied buff needs detail.
		return skill is Skill_quick || skill is Skill_ignore_guard || skill is Skill_attack_count || skill is Skill_rush || skill is Skill_cost_change || skill is Skill_consume_ep_modifier || skill is Skill_killer || BuffDetailInfoUI.ExistSKillPowerChangeNeedDetailText(cardBase, skill) || BuffDetailInfoUI.ExistAttachSkillNeedDetailText(cardBase, skill) || BuffDetailInfoUI.ExistCopiedSkillNeedDetailText(cardBase);
	}

	public static bool NeedNoConsumeEpText(BattleCardBase cardBase)
	{
		return cardBase.BuffInfoList.Any((BuffInfo b) => b.SkillFrom is Skill_consume_ep_modifier) || DetailPanelControl.IsNeedNoConsumeEp(cardBase);
	}

	private static bool ExistSKillPowerChangeNeedDetailText(BattleCardBase cardBase, SkillBase skill)
	{
		if (skill is Skill_powerup || skill is Skill_power_down)
		{
			int currentAtkBuff = cardBase.GetCurrentAtkBuff();
			int currentLifeBuff = cardBase.GetCurrentLifeBuff();
			return currentAtkBuff != 0 || currentLifeBuff != 0;
		}
		return false;
	}

	private static bool ExistAttachSkillNeedDetailText(BattleCardBase cardBase, SkillBase skill)
	{
		// Recurses through ExistSkillNeedBuffDetailText, but only for skills this attach skill
		// placed on this card.
		return skill is Skill_attach_skill && skill.GetBuffInfoContainer().Any((SkillBase.BuffInfoContainer b) => cardBase == b._targetCard && BuffDetailInfoUI.ExistSkillNeedBuffDetailText(cardBase, b._attachSkill));
	}

	private static bool ExistCopiedSkillNeedDetailText(BattleCardBase cardBase)
	{
		// A buff counts only if it is copied and its source is a SkillBaseCopy whose IsNeedDetail
		// is set.
		return cardBase.BuffInfoList.Any(delegate(BuffInfo b)
		{
			if (!b.IsCopied)
			{
				return false;
			}
			SkillBaseCopy skillBaseCopy = b.SkillFrom as SkillBaseCopy;
			return skillBaseCopy != null && skillBaseCopy.IsNeedDetail;
		});
	}
}

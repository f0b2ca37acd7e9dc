/*
 * Singleton that maps battle icon resource names, substituting replacements only when
 * Certification.IsBanshuOpen is true.
 */
namespace Wizard
{
	using UnityEngine;
	using System;
	using Cute;
	
	public class ZenvaLorBanshuBattleIconReplaceMgr
	{
		private static ZenvaLorBanshuBattleIconReplaceMgr m_instance;
		
		private ZenvaLorBanshuBattleIconReplaceMgr()
		{
		}
		
		~ZenvaLorBanshuBattleIconReplaceMgr()
		{
		}
		
		public static ZenvaLorBanshuBattleIconReplaceMgr GetInstance()
		{
			// Returns null until Data.Master is set. This class offers no way to clear the
			// instance once it is built.
			if (m_instance == null && Data.Master != null)
			{
				m_instance = new ZenvaLorBanshuBattleIconReplaceMgr();
			}
			
			return m_instance;
		}
		
		/// <summary>
		/// Passes the path through unchanged.
		/// </summary>
		public string IsNeedShieldEffectByBanshu(string path)
		{
			return path;
		}
		
		/**
		 * 处理可能需要绑“枫”的图标替换
		 * @param	skillIconName 目标处理的原始图标资源名
		 * return 被替换后的图标资源名（没被替换的就是原始图标）
		 */
		public string GetKuluTouSkillIconReplace(string skillIconName)
		{
			// Example: with the flag on, "battle_notice_status_05" and "battle_notice_status_06"
			// both become "battle_notice_status_07", while every other name, or any name with the
			// flag off, is returned as given.
			if (Certification.IsBanshuOpen)
			{
				//kulu tou
				if (skillIconName.Equals("battle_notice_status_05") || skillIconName.Equals("battle_notice_status_06"))
				{
					skillIconName = "battle_notice_status_07";
				}
			}
			
			return skillIconName;
		}
	}
}

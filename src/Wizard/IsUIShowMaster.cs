/*
 * Lazily created singleton that answers whether a named UI element should be shown, with the
 * FILTER_MENU_* constants serving as the keys.
 */
namespace Wizard
{
	using UnityEngine;
	using Cute;

    public class IsUIShowMaster
	{
		public const string FILTER_MENU_PACK_BTN1 = "FILTER_MENU_PACK_BTN1";

		public const string FILTER_MENU_PACK_BTN2 = "FILTER_MENU_PACK_BTN2";

		public const string FILTER_MENU_PACK_BTN3 = "FILTER_MENU_PACK_BTN3";

		public const string FILTER_MENU_PACK_BTN4 = "FILTER_MENU_PACK_BTN4";

		public const string FILTER_MENU_PACK_BTN5 = "FILTER_MENU_PACK_BTN5";

		public const string FILTER_MENU_FOIL_BTN = "FILTER_MENU_FOIL_BTN";

		/// <summary>
		/// Takes the master data but keeps no state from it.
		/// </summary>
		private IsUIShowMaster(Data.MasterData master)
		{
		}

		/// <summary>
		/// Returns null until Data.Master is set, and DeleteInstance clears it so the next call
		/// rebuilds it.
		/// </summary>
		public static IsUIShowMaster GetInstance()
		{
			if (m_instance == null && Data.Master != null)
			{
				m_instance = new IsUIShowMaster(Data.Master);
			}

			return m_instance;
		}

		public static void DeleteInstance()
		{
			m_instance = null;
		}

		/// <summary>
		/// Every key, known or unknown, yields true.
		/// </summary>
		public bool GetIsUIShow(string key)
		{
			return true;
		}

		private static IsUIShowMaster m_instance;
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The player's data from the load API.</summary>
	public class LoadDetail
	{
		public UserTutorial _userTutorial = new UserTutorial();

		public UserConfig _userConfig = new UserConfig();

		/// <summary>The login bonus the load API gave; null when none.</summary>
		public LitJson.JsonData login_bonus;

		public bool IsExistLoginBonusData()
		{
			return login_bonus != null;
		}

		/// <summary>Non-zero while a battle can be recovered.</summary>
		public int BattleRecoveryStatus;

		/// <summary>How many room invites the player received.</summary>
		public int _receiveInviteCount;

		/// <summary>The exchange shop as ExchangeInfoTask last read it: products by exchange id, series, currencies and owned rewards by id.</summary>
		public Dictionary<int, List<ExchangeInfoTask.ExchangeProduct>> _exchangeProducts;
		public List<ExchangeInfoTask.ExchangeSeries> _exchangeSeries;
		public Dictionary<long, int> _exchangeCurrency;
		public Dictionary<long, int> _exchangeOwnReward;

		/// <summary>What the last ExchangeBuyTask received and the counts after it.</summary>
		public List<ExchangeInfoTask.ExchangeProductReward> _exchangeRewards;
		public int _exchangeProductAmountAfterBuy;
		public int _exchangeCurrencyAmountAfterBuy;
		public int _userTriggerLimit;

		public UserCrystalCount _userCrystalCount = new UserCrystalCount();

		/// <summary>The home screen's banner bar; null until the home screen's data came.</summary>
		public List<NtMyPageBannerListWrap.BannerInfo> _myPageBannerList;

		public int _playerChatSkinID;

		/// <summary>Non-zero while a room battle can be recovered.</summary>
		public int RoomRecoveryStatus;

		/// <summary>Clears the battle and room recovery statuses: nothing is left to recover.</summary>
		public void InitRecoveryStatus()
		{
			BattleRecoveryStatus = 0;
			RoomRecoveryStatus = 0;
		}

		/// <summary>The card master version the server holds.</summary>
		public string CardMasterUpdateInfo = "";

		/// <summary>The card sets of the rotation format.</summary>
		public List<int> RotationCardSetList = new List<int>();
	}
}

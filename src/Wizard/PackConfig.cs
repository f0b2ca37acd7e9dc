using System.Collections.Generic;

namespace Wizard
{
	/// <summary>One pack on sale: its kind, its gacha points and its extra purchase rewards.</summary>
	public class PackConfig
	{
		public MasterDataDefineLabel.PackCategory Category;

		/// <summary>Null when the pack collects no gacha points.</summary>
		public GachaPointData GachaPointData;

		/// <summary>Null when the pack has no appended purchase rewards.</summary>
		public PackSpecialPurchaseInfo AppendSpecialGraceGachaInfo;

		public int PackId;
		/// <summary>The card set an additional pack belongs to; a basic pack's own id.</summary>
		public int BasePackId;
		public int GachaType;
		public string Title = "";
		public string Description = "";
		public bool IsNew;
		public bool IsSpecialCardPack;
		public bool IsRotationStarterCardPack;
		/// <summary>Hidden from the list while it cannot be bought.</summary>
		public bool IsHideNotEnoughBuy;
		public int OpenCount;
		public int OpenCountLimit;
		/// <summary>The pack whose opening effect and gacha points a special pack uses.</summary>
		public int OverrideDrawEffectPackId;
		public int TicketId;
		/// <summary>When the gacha crystals paying for it expire, as shown in the confirm.</summary>
		public string ExpirtyInfo = "";
		public List<int> card_ids = new List<int>();
		public List<PackBannerData> ListPackBanner = new List<PackBannerData>();
		/// <summary>The ways of buying it, in the order of its purchase buttons.</summary>
		public List<PackChildGachaInfo> GachaInfoList = new List<PackChildGachaInfo>();
		/// <summary>Null when the pack has no purchase-count rewards.</summary>
		public PackSpecialPurchaseInfo NtSpecialPurchaseInfo;
		/// <summary>Null unless the pack is on prerelease.</summary>
		public PrereleasePurchaseInfo PrereleasePurchaseInfo;

		public bool IsPrerelease {
			get { return PrereleasePurchaseInfo != null; }
		}

		/// <summary>True while some way of buying it is affordable or free.</summary>
		public bool EnableBuyPack()
		{
			return GachaInfoList.Exists(info => info.AvailableCount > 0 || info.CostGoodsCount >= info.Cost);
		}

		public long GetTicketId()
		{
			return TicketId;
		}

		public string GetPackIconTexturePath(bool isLoad)
		{
			return GetTexturePath("cardpack_icon_", isLoad);
		}

		public string GetPackDrumrollLogoTexturePath(bool isLoad)
		{
			return GetTexturePath("cardpack_drumroll_logo_", isLoad);
		}

		public string GetPackPosterTexturePath(bool isLoad)
		{
			return GetTexturePath("cardpack_poster_", isLoad);
		}

		public string GetPackTitleLogoTexturePath(bool isLoad)
		{
			return GetTexturePath("cardpack_title_logo_", isLoad);
		}

		public string GetPackBounsPosterTexturePath(bool isLoad)
		{
			return GetTexturePath("cardpack_bonus_poster_", isLoad);
		}

		private string GetTexturePath(string prefix, bool isLoad)
		{
			return Cute.Toolbox.ResourcesManager.GetAssetTypePath(prefix + PackId, Cute.ResourcesManager.AssetLoadPathType.ShopCardPack);
		}
	}
}

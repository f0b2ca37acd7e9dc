using UnityEngine;
using Wizard;

/// <summary>Puts a received goods' icon (and count) on a texture, loading it through a ResourceHandler.</summary>
public static class ReceiveReward
{
	/// <summary>A lottery ticket's icon and count.</summary>
	public static void SetTicket(int ticketId, int num, UITexture icon, UILabel numLabel, ResourceHandler resourceHandler)
	{
		SetIcon(UserGoods.GetUserGoodsImageName(UserGoods.Type.LotteryTicket, ticketId), Cute.ResourcesManager.AssetLoadPathType.Item, icon, resourceHandler);
		numLabel.text = num.ToString();
	}

	/// <summary>An exchange ticket's icon (its thumbnail in the item table) and count.</summary>
	public static void SetExchangeTicketTexture(long ticketId, int num, UITexture icon, UILabel numLabel, ResourceHandler resourceHandler)
	{
		string texName = ShopCommonUtility.GetExchangeTexName(254, ticketId, ShopCommonUtility.TexType.thumbnail);
		SetIcon(texName, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, icon, resourceHandler);
		numLabel.text = num.ToString();
	}

	/// <summary>The icon of a goods type.</summary>
	public static void SetTexture(UserGoods.Type type, UITexture icon, ResourceHandler resourceHandler)
	{
		SetIcon(UserGoods.GetUserGoodsImageName(type, 0), Cute.ResourcesManager.AssetLoadPathType.Item, icon, resourceHandler);
	}

	private static void SetIcon(string name, Cute.ResourcesManager.AssetLoadPathType type, UITexture icon, ResourceHandler resourceHandler)
	{
		string path = Cute.Toolbox.ResourcesManager.GetAssetTypePath(name, type);
		resourceHandler.Add(path, () => {
			icon.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(name, type, true), true, false);
		});
	}
}

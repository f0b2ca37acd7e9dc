using Cute;
using static Wizard.Data;

namespace Wizard
{
	/// <summary>Shop helpers shared by the exchange, gacha and skin shops.</summary>
	public static class ShopCommonUtility
	{
		/// <summary>Which picture of an item: its currency icon or its thumbnail.</summary>
		public enum TexType
		{
			currency,
			thumbnail,
		}

		/// <summary>What a product is paid with.</summary>
		public enum SalesType
		{
			free,
			crystal,
			rupy,
			ticket,
		}

		/// <summary>
		/// True when the player holds the crystals or rupies the product costs. Otherwise a shortage
		/// dialog opens (onOpen), whose button runs onGoShop and leads to where crystals or rupies are had
		/// (the jump tips); onClose runs when it closes.
		/// </summary>
		public static bool IsHaveEnoughCost(ShopCommonSaleInfo saleInfo, SalesType salesType, System.Action onOpen, System.Action onClose, System.Action onGoShop)
		{
			int cost = (salesType == SalesType.crystal ? saleInfo.costCrystal : saleInfo.costRupy) ?? 0;
			int have = salesType == SalesType.crystal ? PlayerStaticData.UserCrystalCount : PlayerStaticData.UserRupyCount;
			if (have >= cost) {
				return true;
			}
			onOpen.Call();
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetText(SystemText.Get(salesType == SalesType.crystal ? "Shop_0045" : "Shop_0046"));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialog.onPushButton1 = () => {
				onGoShop.Call();
				NtJumpTipsMgr.GetInstance().OpenJumpTips(UIManager.GetInstance().NtJumpTipsObj, salesType == SalesType.crystal ? NtJumpTipsMgr.JumpType.Crystal : NtJumpTipsMgr.JumpType.Coin);
			};
			dialog.OnClose = onClose;
			return false;
		}

		/// <summary>The purchase confirm of a product: its cost and what the player holds; Buy runs onBuy.</summary>
		public static DialogBase CreatePurchaseConfirmPopup(ShopCommonSaleInfo saleInfo, SalesType salesType, PurchaseConfirm prefab, System.Action onBuy, string message)
		{
			DialogBase dialog = CreateBasePopupPurchaseConfirm(new EventDelegate(() => onBuy()));
			PurchaseConfirm confirm = UnityEngine.Object.Instantiate(prefab);
			dialog.SetObj(confirm.gameObject);
			switch (salesType) {
			case SalesType.crystal:
				confirm.SetGachaClystalConfirmDialog(saleInfo.costCrystal ?? 0, message, PlayerStaticData.UserCrystalCount, string.Empty);
				break;
			case SalesType.rupy:
				confirm.SetRupyConfirmDialog(saleInfo.costRupy ?? 0, message, PlayerStaticData.UserRupyCount);
				break;
			case SalesType.ticket:
				confirm.SetTicketConfirmDialog(1, message, GetItemAmount(0, saleInfo.costTicketItemId), null);
				break;
			}
			return dialog;
		}

		/// <summary>The item table's row of the goods type and id; null when there is none.</summary>
		public static ZenvalorItemData GetItemDataByType(int type, int id)
		{
			foreach (ZenvalorItemData item in Master.ZenvalorItemDic.Values) {
				if (item.type == type && item.item_id == id) {
					return item;
				}
			}
			return null;
		}

		/// <summary>How much of the exchange currency the player holds, as the exchange info sent it.</summary>
		public static int GetItemAmount(int type, int id)
		{
			int num;
			return Load.data._exchangeCurrency != null && Load.data._exchangeCurrency.TryGetValue(id, out num) ? num : 0;
		}

		/// <summary>How many of the exchange product the player has bought.</summary>
		public static int GetRewardAmount(int productId)
		{
			int num;
			return Load.data._exchangeOwnReward != null && Load.data._exchangeOwnReward.TryGetValue(productId, out num) ? num : 0;
		}

		/// <summary>The picture name of the goods from the item table; empty when the item is unknown.</summary>
		public static string GetExchangeTexName(int type, long id, TexType texType)
		{
			ZenvalorItemData item = GetItemDataByType(type, (int)id);
			if (item == null) {
				return string.Empty;
			}
			return texType == TexType.currency ? item.currency_path : item.thumbnail_path;
		}
	
		/// <summary>The purchase confirm's frame: Buy runs onBuy, Cancel closes.</summary>
		public static DialogBase CreateBasePopupPurchaseConfirm(EventDelegate onBuy)
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetSize(DialogBase.Size.M);
			dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
			dialog.SetButtonText(SystemText.Get("Shop_0044"));
			dialog.SetButtonDelegate(onBuy, null);
			return dialog;
		}

		/// <summary>Tells that today's draws of the pack are used up.</summary>
		public static DialogBase CreateDailyGachaLimits()
		{
			DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetText(SystemText.Get("Nt_Shop_DailyLimit"));
			dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			return dialog;
		}

		/// <summary>Draws the button's label white while the button can be pressed, grey when it can't.</summary>
		public static void SetButtonLabelStyle(UIButton button, UILabel label)
		{
			label.color = button.isEnabled ? UnityEngine.Color.white : UnityEngine.Color.gray;
		}
	}
}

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

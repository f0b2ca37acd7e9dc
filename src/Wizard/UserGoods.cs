namespace Wizard
{
	/// <summary>Something the player can own: its kind, its id and its shown name.</summary>
	public class UserGoods
	{
		public enum Type
		{
			None,
			Item,
			Emblem,
			Degree,
			Sleeve,
			Card,
			Skin,
			Emotion,
			LotteryTicket,
		}

		public Type GoodsType { get; private set; }

		public long Id { get; private set; }

		/// <summary>The name text of the goods, "UserGoods_{type}_{id}" in the texts.</summary>
		public string Name {
			get { return Data.SystemText.Get("UserGoods_" + GoodsType + "_" + Id); }
		}

		/// <summary>The goods' thumbnail picture name.</summary>
		public string ThumbnailNt {
			get { return GetUserGoodsImageName(GoodsType, Id); }
		}

		/// <summary>Picture name of goods: "{type}_{id}", e.g. "Item_10001".</summary>
		public static string GetUserGoodsImageName(Type type, long id, bool isThumbnail = true)
		{
			return type + "_" + id;
		}

		public static string getUserGoodsName(Type type, long id)
		{
			return new UserGoods(type, id).Name;
		}

		public UserGoods(Type type, long id)
		{
			GoodsType = type;
			Id = id;
		}
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The cheer event: two camps, each with its currency and exchange products, and the player's camp.</summary>
	public class ActivityCheerInfo
	{
		public class CampInfo
		{
			public string camp_name;
			public string img_name;
			public string img_name_2;
			public int currency_type;
			public int currency_id;
			public List<ExchangeInfoTask.ExchangeProduct> product_list = new List<ExchangeInfoTask.ExchangeProduct>();
		}

		/// <summary>The player's camp, an ActivityCamp value.</summary>
		public int my_camp;
		public string title_1;
		public string title_2;
		public string img_name;
		public string img_name_2;
		public string info_url;
		public int my_currency_count;
		public long camp_1_all_currency;
		public long camp_2_all_currency;
		public CampInfo camp_1_info = new CampInfo();
		public CampInfo camp_2_info = new CampInfo();
	}
}

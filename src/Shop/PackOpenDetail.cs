using System.Collections.Generic;

namespace Shop
{
	/// <summary>What a pack opening gave: the cards drawn.</summary>
	public class PackOpenDetail
	{
		public List<CardPack> pack_list = new List<CardPack>();
	}
}

/*
 * Sends a skin pack id and, on an OK reply, rebuilds SkinCardListInClassDic with one list per
 * class from MIN up to NUM, pairing each card id with whether its skin is owned.
 */
using System.Collections.Generic;
using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>Reads a skin pack's cards per class and which of their skins the player owns.</summary>
	public class GetSelectSkinOwnedStatusTask : BaseTask
	{
		/// <summary>Every class has its list, empty when the server sent none.</summary>
		public Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>> SkinCardListInClassDic { get; } = new Dictionary<CardBasePrm.ClanType, List<SelectSkinCardInfo>>();

		public GetSelectSkinOwnedStatusTask()
		{
			type = ApiType.Type.GetSelectSkinOwnedStatus;
		}

		public void SetParameter(int packId)
		{
			Params = new SkinOwnedStatusParam { pack_id = packId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData classes = ResponseData["data"]["class_list"];
			// Looping over the classes rather than the reply's keys is what gives every class an
			// entry; keys outside MIN to NUM-1 are ignored.
			for (CardBasePrm.ClanType classId = CardBasePrm.ClanType.MIN; classId < CardBasePrm.ClanType.NUM; classId++) {
				List<SelectSkinCardInfo> list = new List<SelectSkinCardInfo>();
				// class_list is keyed by the class's numeric value as text, so class 3 is looked
				// up as "3".
				string key = ((int)classId).ToString();
				if (classes.Keys.Contains(key)) {
					for (int i = 0; i < classes[key].Count; i++) {
						// A skin counts as owned only when has_skin equals 1.
						list.Add(new SelectSkinCardInfo { CardId = classes[key][i]["card_id"].ToInt(), HasSkin = classes[key][i]["has_skin"].ToInt() == 1 });
					}
				}
				SkinCardListInClassDic[classId] = list;
			}
			return result;
		}

		public class SkinOwnedStatusParam : BaseParam
		{
			public int pack_id;
		}
	}
}

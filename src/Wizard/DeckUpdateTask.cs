/*
 * Sends a whole deck for one slot (its classes, name and card ids) once SetParameter has filled
 * Params; Url joins the server address with this API's path.
 */
using System.Collections.Generic;
using Cute;

namespace Wizard
{
	/// <summary>Saves a deck of a format into its slot: its classes, name and cards.</summary>
	public class DeckUpdateTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.DeckUpdate]; }
		}

		public void SetParameter(int deckId, Format format, int classId, int subClassId, string deckName, List<int> cardIdList)
		{
			// card_id_array gets its own copy of cardIdList, so later changes to the caller's list
			// do not reach Params.
			Params = new DeckUpdateParam {
				deck_no = deckId,
				deck_format = (int)format,
				class_id = classId,
				sub_class_id = subClassId,
				deck_name = deckName,
				card_id_array = new List<int>(cardIdList),
			};
		}

		public class DeckUpdateParam : BaseParam
		{
			public int deck_no;
			public int deck_format;
			public int class_id;
			public int sub_class_id;
			public string deck_name;
			public List<int> card_id_array;
		}
	}
}

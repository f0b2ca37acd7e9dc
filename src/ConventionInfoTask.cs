/*
 * Reads the convention_list reply into a ConventionList once the base parse reports OK. Any other
 * result is handed back unchanged, and ConventionList then keeps its earlier value, null if unset.
 */
using Cute;
using LitJson;

/// <summary>The conventions open to the player (offline_event/info): each one's name, state, deck entry deadline and turn rule.</summary>
public class ConventionInfoTask : BaseTask
{
	public ConventionInfoTask()
	{
		type = ApiType.Type.ConventionInfo;
	}

	public ConventionList ConventionList { get; private set; }

	protected override int Parse()
	{
		int result = base.Parse();
		if (result != (int)Manager.Result.OK) {
			return result;
		}
		ConventionList = new ConventionList();
		JsonData list = ResponseData["data"]["convention_list"];
		// An empty convention_list gives an empty ConventionList.
		for (int i = 0; i < list.Count; i++) {
			JsonData convention = list[i];
			// status is cast with no range check; is_selectable_turn is true only when it equals
			// 1.
			ConventionList.List.Add(new ConventionInfo {
				Name = convention["name"].ToString(),
				Status = (ConventionInfo.ConventionStatus)convention["status"].ToInt(),
				DeckEntryLimitText = convention["deck_entry_limit_time"].ToString(),
				IsSelectableTurn = convention["is_selectable_turn"].ToInt() == 1,
			});
		}
		return result;
	}
}

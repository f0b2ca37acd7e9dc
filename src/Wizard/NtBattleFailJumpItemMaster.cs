/*
 * Holds one fixed-layout CSV row with ID, text ID, jump ID and URL in that column order; a row
 * with fewer than four columns throws.
 */
namespace Wizard
{
	public class NtBattleFailJumpItemMaster
	{
		public int id;
		public string text_id = "";
		public int JumpId;
		public string url = "";

		public NtBattleFailJumpItemMaster(string[] columns)
		{
			int index = 0;
			id = int.Parse(columns[index++]);
			text_id = columns[index++];
			JumpId = int.Parse(columns[index++]);
			url = columns[index++];
		}
	}
}

using System.Collections;
using System.Text;

namespace Cute
{
	public static class Utility
	{
		/// <summary>
		/// Splits CSV text into rows of string fields (an ArrayList of ArrayLists). Quoted fields
		/// may hold commas, newlines and doubled quotes. skipHeader drops the first row.
		/// </summary>
		public static ArrayList ConvertCSV(string text, bool skipHeader = false)
		{
			var rows = new ArrayList();
			var row = new ArrayList();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') {
						field.Append('"');
						i++;
					}
					else if (c == '"') {
						quoted = false;
					}
					else {
						field.Append(c);
					}
				}
				else if (c == '"') {
					quoted = true;
				}
				else if (c == ',') {
					row.Add(field.ToString());
					field.Length = 0;
				}
				else if (c == '\n' || c == '\r') {
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
						i++;
					}
					row.Add(field.ToString());
					field.Length = 0;
					rows.Add(row);
					row = new ArrayList();
				}
				else {
					field.Append(c);
				}
			}
			if (field.Length > 0 || row.Count > 0) {
				row.Add(field.ToString());
				rows.Add(row);
			}
			if (skipHeader && rows.Count > 0) {
				rows.RemoveAt(0);
			}
			return rows;
		}
	}
}

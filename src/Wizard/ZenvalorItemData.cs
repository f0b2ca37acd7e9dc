/*
 * Item config row parsed from nine fixed columns; its name and output path can be replaced through
 * a text dictionary after loading.
 */
namespace Wizard
{
	using UnityEngine;

	public class ZenvalorItemData : ZenvalorCommonData
	{
		public int id { get; private set; }
		public int item_id { get; private set; }
		public int type { get; private set; }
		public string name { get; private set; }
		public string outputPath { get; private set; }
		public string item_name { get; private set; }
		public string thumbnail_path { get; private set; }
		public string currency_path { get; private set; }
		public string item_classifier { get; private set; }

		/// <summary>
		/// Column order is id, item_id, type, name, outputPath, item_name, thumbnail_path,
		/// currency_path, item_classifier. The first three must parse as integers, and a short row
		/// throws.
		/// </summary>
		public ZenvalorItemData(string[] columns)
		{
			int i = 0;

			id = int.Parse(columns[i++]);
			item_id = int.Parse(columns[i++]);
			type = int.Parse(columns[i++]);
			name = columns[i++];
			outputPath = columns[i++];
			item_name = columns[i++];
			thumbnail_path = columns[i++];
			currency_path = columns[i++];
			item_classifier = columns[i++];
		}

		/// <summary>
		/// Only name and outputPath are treated as keys: each is replaced by its dictionary value
		/// when present and left as is otherwise.
		/// </summary>
		public override void InitText(System.Collections.Generic.IDictionary<string, string> txtDic)
		{
			if(txtDic == null) {
				return;
			}

			base.InitText(txtDic);

			if (txtDic.ContainsKey(name)) {
				name = txtDic[name];
			}

			if (txtDic.ContainsKey(outputPath)) {
				outputPath = txtDic[outputPath];
			}
		}
	}
}

/*
 * Sharing config row read from six fixed columns (id, title, desc, weibo, weixin_friend,
 * weixin_circle), where every text field can afterwards be replaced from a text dictionary.
 */
namespace Wizard
{
	using Cute;

	/// <summary>
	/// 共有用サンプル設定ファイル（管理画面に使用欄が無いので確保のみ）
	/// </summary>
	public class ZenvalorShareConfig : ZenvalorCommonData
	{
		/// <summary>ID </summary>
		public int id { get; private set; }

		/// <summary>タイトル </summary>
		public string title { get; private set; }

		/// <summary>説明 </summary>
		public string desc { get; private set; }

		/// <summary>微博 </summary>
		public string weibo { get; private set; }

		/// <summary>微信</summary>
		public string weixin_friend { get; private set; }

		/// <summary>微信(朋友圏)</summary>
		public string weixin_circle  { get; private set; }

		/// <summary>
		/// カラム
		/// </summary>
		public ZenvalorShareConfig(string[] columns)
		{
			// Only id must parse as an integer, and a row shorter than six columns throws.
			int i = 0;
			id = int.Parse(columns[i++]);
			title = columns[i++];
			desc = columns[i++];
			weibo = columns[i++];
			weixin_friend = columns[i++];
			weixin_circle = columns[i++];
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override void InitText(System.Collections.Generic.IDictionary<string, string> txtDic)
		{
			// Each text field is replaced only if its current value is a key in txtDic, and a null
			// dictionary leaves all fields as read. Example: if desc is "share_desc" and txtDic
			// maps that key to a sentence, desc becomes that sentence.
			if (txtDic == null) {
				return;
			}

			if (txtDic.ContainsKey(title)) {
				title = txtDic[title];
			}

			if (txtDic.ContainsKey(desc)) {
				desc = txtDic[desc];
			}

			if (txtDic.ContainsKey(weibo)) {
				weibo  = txtDic[weibo];
			}

			if (txtDic.ContainsKey(weixin_friend)) {
				weixin_friend = txtDic[weixin_friend];
			}

			if (txtDic.ContainsKey(weixin_circle)) {
				weixin_circle = txtDic[weixin_circle];
			}
		}
	}
}

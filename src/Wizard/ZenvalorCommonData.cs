/*
 * Base class for CSV config rows. Its InitText does nothing, and subclasses override it to replace
 * text keys with entries from a dictionary.
 */
namespace Wizard
{
	using System.Collections.Generic;
	using Cute;

	/// <summary>
	/// コンフィグデータ共通クラス
	/// </summary>
	public class ZenvalorCommonData
	{
		public virtual void InitText(IDictionary<string, string> txtDic)
		{
		}
	}
}

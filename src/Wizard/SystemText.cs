using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// The game's texts by id, read from the text resource once resources are ready. An id with no
	/// text reads as the id itself. Texts may hold {0}, {1} ... for the arguments.
	/// Data.SystemText is the instance the screens call through.
	/// </summary>
	public class SystemText
	{
		public const string RESOURCE_PATH = "Text/SystemText";

		private static Dictionary<string, string> s_Texts = new Dictionary<string, string>();

		/// <summary>Reads the text resource: one "id,text" a line.</summary>
		public void Initialize()
		{
			var texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>(RESOURCE_PATH);
			if (asset != null) {
				foreach (string line in asset.text.Split('\n')) {
					int comma = line.IndexOf(',');
					if (comma > 0) {
						texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r').Replace("\\n", "\n");
					}
				}
			}
			s_Texts = texts;
		}

		public static string Get(string id, params object[] args)
		{
			string text;
			if (!s_Texts.TryGetValue(id, out text)) {
				text = id;
			}
			return args.Length == 0 ? text : string.Format(text, args);
		}
	}
}

/// <summary>Lets the Data.SystemText instance answer Get as the class does.</summary>
public static class SystemTextExtension
{
	public static string Get(this Wizard.SystemText systemText, string id, params object[] args)
	{
		return Wizard.SystemText.Get(id, args);
	}
}

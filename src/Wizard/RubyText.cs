using System.Text.RegularExpressions;

namespace Wizard
{
	/// <summary>Ruby (reading) tags of scenario texts: [ruby=reading]text[/ruby]; a dot tag [dot]text[/dot] puts a dot over each character.</summary>
	public static class RubyText
	{
		private static readonly Regex RubyTag = new Regex(@"\[ruby=([^\]]*)\](.*?)\[/ruby\]");
		private static readonly Regex DotTag = new Regex(@"\[dot\](.*?)\[/dot\]");

		public static string RemoveRubyTag(string text)
		{
			return text == null ? null : RubyTag.Replace(text, "$2");
		}

		public static string ReplaceDotTagToRubyTag(string text)
		{
			return text == null ? null : DotTag.Replace(text, m => Regex.Replace(m.Groups[1].Value, ".", c => "[ruby=・]" + c.Value + "[/ruby]"));
		}
	}
}

/*
 * Turns an error report string into a small JSON object tagged with
 * __PREFORKD_HEADLESS_APP_ERROR__. A no-contest report yields its four numeric IDs, and an
 * exception report yields its scene and exception names. Any other text is escaped with JSONEncode
 * and embedded whole as an UNKNOWN_ERROR string.
 */
using System.Text.RegularExpressions;
using System.Text;

namespace SimilarAI {
	class JsonUtils
	{
		private static readonly Regex NOCONTEST_RE = new Regex(@"ノーコンテスト発生[\s\S]*■ バトル詳細\s*【Battle ID】(\d+)[\s\S]*【Self Viewer ID】(\d+)[\s\S]*【Opponent Viewer ID】(\d+)[\s\S]*【No Contest Type】(\d+)[\s\S]*■", RegexOptions.Compiled);
		private static readonly Regex EXCEPTION_RE = new Regex(@"例外発生:\s*([A-Za-z]+)[\s\S]*■ 概要\s*・例外名\s*([A-Za-z]+)\s*", RegexOptions.Compiled);

		public static string ErrorStringToJSON( string str )
		{
			var match = NOCONTEST_RE.Match( str );
			if ( match.Success )
			{
				// The groups are written unquoted, and the regex captures only digits for them, so
				// they come out as JSON numbers.
				return
					"{ \"__PREFORKD_HEADLESS_APP_ERROR__\":\"NO_CONTEST\",\"errors\":{\"battle_id\":" +
					match.Groups[1] + ",\"self_viewer_id\":" + match.Groups[2] +
					", \"opponent_viewer_id\":" + match.Groups[3] +
					", \"no_contest_type\":" + match.Groups[4] + " }}";
			}
			else
			{
				match = EXCEPTION_RE.Match( str );
				if ( match.Success )
				{
					// Both groups match only ASCII letters, so they can be quoted without
					// escaping.
					return
						"{ \"__PREFORKD_HEADLESS_APP_ERROR__\":\"EXCEPTION\",\"errors\":{\"scene\":\"" + match.Groups[1] +
						"\",\"exception\":\"" + match.Groups[2] + "\" }}";
				}
				else
				{
					return
						"{ \"__PREFORKD_HEADLESS_APP_ERROR__\":\"UNKNOWN_ERROR\",\"errors\":\"" + JSONEncode(str) +
						"\"}";
				}
			}
		}

		/// <summary>
		/// Backslash-escapes quote, backslash and slash, and maps backspace, tab, newline, form
		/// feed and carriage return to their short escapes. Every other character passes through
		/// unchanged, so "a/b" becomes "a\/b".
		/// </summary>
		public static string JSONEncode( string str )
		{
			StringBuilder sb = new StringBuilder();
			for ( int i = 0; i < str.Length; i++ )
			{
				switch ( (char)str[ i ] )
				{
					case '"':
					case '\\':
					case '/':
						sb.Append( '\\' );
						sb.Append( str[ i ] );
						break;
					case '\b':
						sb.Append( "\\b" );
						break;
					case '\t':
						sb.Append( "\\t" );
						break;
					case '\n':
						sb.Append( "\\n" );
						break;
					case '\f':
						sb.Append( "\\f" );
						break;
					case '\r':
						sb.Append( "\\r" );
						break;
					default:
						sb.Append( str[ i ] );
						break;
				}
			}

			return sb.ToString();
		}
	}
}

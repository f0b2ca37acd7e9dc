// Stand-in for the content-review SDK (not the real SDK): no review server. A run or test lists
// words with SetWordCode (201 ban, 202 filter); a text holding a listed word answers with that
// word's code, any other text with 200. The reply JSON carries "code" and "message".
using System;
using System.Collections.Generic;

public static class EnvSDKHelper
{
	private static readonly Dictionary<string, int> s_WordCodes = new Dictionary<string, int>();

	public static void SetWordCode(string word, int code) { s_WordCodes[word] = code; }

	public static void Reset() { s_WordCodes.Clear(); }

	public static void InitSDKAsync(string gameId, string secretKey, string host, Action<int, string> callback)
	{
		callback(200, "{\"code\":200,\"message\":\"ok\"}");
	}

	public static int ReviewNickname(string nickname, out string result)
	{
		return Review(nickname, out result);
	}

	public static int ReviewWords(string content, string level, string channel, out string result)
	{
		return Review(content, out result);
	}

	private static int Review(string text, out string result)
	{
		int code = 200;
		foreach (var pair in s_WordCodes) {
			if (!string.IsNullOrEmpty(text) && text.Contains(pair.Key)) {
				code = Math.Max(code, pair.Value);
			}
		}
		result = "{\"code\":" + code + ",\"message\":\"" + (code == 200 ? "ok" : "blocked") + "\"}";
		return code;
	}
}

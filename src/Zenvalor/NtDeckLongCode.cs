using System;
using System.Collections.Generic;

namespace Zenvalor
{
	/// <summary>
	/// The long deck code: "AADE" and then, in URL-safe base64 without padding, the bytes class,
	/// deck type (1 single class, 3 with a sub class), sub class (10 for none), the cards in
	/// ascending order each as the 7-bit varint of its step from the one before (the first from 0),
	/// and a check byte, the sum of all bytes before it. Letters, digits, '-' and '_' only, so the
	/// code can be pasted into the deck code input.
	/// </summary>
	public static class NtDeckLongCode
	{
		public const string PREFIX = "AADE";

		/// <summary>Reads a code (without its prefix); throws FormatException for what is not one.</summary>
		public static DeckBuilder.GetDeckDataFromCode ConvToCardList(string code)
		{
			string b64 = code.Replace('-', '+').Replace('_', '/');
			byte[] bytes = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
			int last = bytes.Length - 1;
			if (last < 3 || bytes[last] != Sum(bytes, last)) {
				throw new FormatException("deck long code damaged: " + code);
			}
			int deckType = bytes[1], subClan = bytes[2];
			if ((deckType != 1 && deckType != 3) || (deckType == 3) == (subClan == 10)) {
				throw new FormatException("deck long code of an unknown deck type: " + code);
			}
			List<int> cards = new List<int>();
			long card = 0;
			for (int i = 3; i < last; ) {
				long step = 0;
				for (int shift = 0; ; shift += 7) {
					if (i == last || shift > 28) {
						throw new FormatException("deck long code cut short: " + code);
					}
					byte b = bytes[i++];
					step |= (long)(b & 0x7F) << shift;
					if (b < 0x80) break;
				}
				card += step;
				if (card > int.MaxValue) {
					throw new FormatException("deck long code card out of range: " + code);
				}
				cards.Add((int)card);
			}
			return new DeckBuilder.GetDeckDataFromCode { ClanId = bytes[0], SubClanId = subClan, CardIds = cards.ToArray() };
		}

		/// <summary>The long code of a deck, with its prefix.</summary>
		public static string ConvToLongCode(int clan, int deckType, int[] cardIds, int subClan)
		{
			List<byte> bytes = new List<byte> { (byte)clan, (byte)deckType, (byte)subClan };
			int[] sorted = (int[])cardIds.Clone();
			Array.Sort(sorted);
			int previous = 0;
			foreach (int card in sorted) {
				uint step = (uint)(card - previous);
				previous = card;
				for (; step >= 0x80; step >>= 7) {
					bytes.Add((byte)(step | 0x80));
				}
				bytes.Add((byte)step);
			}
			bytes.Add(Sum(bytes.ToArray(), bytes.Count));
			return PREFIX + Convert.ToBase64String(bytes.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}

		private static byte Sum(byte[] bytes, int count)
		{
			int sum = 0;
			for (int i = 0; i < count; i++) {
				sum += bytes[i];
			}
			return (byte)sum;
		}
	}
}

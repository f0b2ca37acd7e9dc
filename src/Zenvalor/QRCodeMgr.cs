using System;

namespace Zenvalor
{
	/// <summary>Receives the SDK's QR code results and hands them to whoever asked.</summary>
	public class QRCodeMgr
	{
		/// <summary>What a QR code leads to.</summary>
		public enum QRType
		{
			Friend,
			DeckEdit,
		}

		/// <summary>Why a QR code was made, for the log.</summary>
		public enum QRLogType
		{
			CreateDeck,
		}

		/// <summary>Called with the code and the scanned text when a scan ends.</summary>
		public static Action<int, string> OnScanned;

		/// <summary>True when a scanned room code is to be watched rather than joined.</summary>
		public static bool RoomBattleIsWatch;

		/// <summary>Called with the code and the image path when a QR code was made.</summary>
		public static Action<int, string> OnCreated;

		/// <summary>
		/// Asks the SDK for the QR picture of a deck's share link (deck type 3 for a deck with a sub
		/// class: the crossover link); onDone gets whether it was made and its path.
		/// Returns the code's id as "deck=&lt;long code&gt;".
		/// </summary>
		public static string GenerateFromDeckEdit(int clan, int deckType, int[] cardIds, Action<bool, string> onDone, QRLogType logType, int subClan)
		{
			string longCode = NtDeckLongCode.ConvToLongCode(clan, deckType, cardIds, subClan);
			Wizard.Format format = deckType == 3 ? Wizard.Format.Crossover : Wizard.Format.Unlimited;
			string link = Wizard.Sns.ClickConversion.DECK_SHARE_HEAD + (deckType == 3 ? "/deck_co/" : "/deck/")
				+ Wizard.QRCodeUtility.GenerateQRCodeText(new System.Collections.Generic.List<int>(cardIds), (CardBasePrm.ClanType)clan,
					new Wizard.ClassSet(clan, subClan), Wizard.FormatBehaviorManager.Create(format, null), format);
			NtUniSdk.Unity3d.SdkU3d.setPropStr("QRCODE_CONTENT", link);
			OnCreated = (code, path) => onDone(code == 0, path);
			NtUniSdk.Unity3d.SdkU3d.callSdkApi("ntCreateQRCode");
			return "deck=" + longCode;
		}

		/// <summary>Hands a scan's result to the one who asked for the scan (OnScanned), once.</summary>
		public static void OnCodeScannerFinish(int code, string text)
		{
			Action<int, string> onScanned = OnScanned;
			OnScanned = null;
			onScanned.Call(code, text);
		}

		public static void OnCreateQRCodeDone(int code, string data)
		{
			OnCreated.Call(code, data);
		}
	}
}

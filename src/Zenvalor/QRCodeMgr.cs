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
		}

		/// <summary>Called with the code and the scanned text when a scan ends.</summary>
		public static Action<int, string> OnScanned;

		/// <summary>True when a scanned room code is to be watched rather than joined.</summary>
		public static bool RoomBattleIsWatch;

		/// <summary>Called with the code and the image path when a QR code was made.</summary>
		public static Action<int, string> OnCreated;

		public static void OnCodeScannerFinish(int code, string text)
		{
			OnScanned.Call(code, text);
		}

		public static void OnCreateQRCodeDone(int code, string data)
		{
			OnCreated.Call(code, data);
		}
	}
}

namespace Wizard
{
	/// <summary>A deck code the server made and the path of its QR picture (Data.GenerateDeckCode).</summary>
	public class GenerateDeckCodeData
	{
		public string deck_code = "";
		public string deck_qr_path = "";
	}
}

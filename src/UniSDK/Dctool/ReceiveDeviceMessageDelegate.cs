namespace UniSDK.Dctool
{
	/// <summary>Receives a message from the device tool.</summary>
	public delegate void ReceiveDeviceMessageDelegate(string message);
}

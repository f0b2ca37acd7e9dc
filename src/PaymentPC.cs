/// <summary>Billing of the PC version: purchases go through the platform SDK.</summary>
public class PaymentPC
{
	private static PaymentPC s_Instance;

	public static PaymentPC GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new PaymentPC();
		}
		return s_Instance;
	}

	/// <summary>Finishes the purchase of productId once the player confirmed it.</summary>
	public void purchaceFinish(string productId)
	{
		UnisdkMgr.GetInstance().Pay(productId);
	}
}

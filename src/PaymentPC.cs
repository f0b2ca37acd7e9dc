using System;
using System.Collections.Generic;
using Cute;
using Wizard;

/// <summary>Billing of the PC version: purchases go through the platform SDK; the limited offers come from the server.</summary>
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

	/// <summary>The product list came (ProductListSucceeded) or could not be had (ProductListFailed).</summary>
	public event Action ProductListSucceeded;
	public event Action ProductListFailed;

	public List<string> ProductIdList { get; private set; } = new List<string>();
	public Dictionary<string, int> ProductCurrentPurchaseCount { get; private set; } = new Dictionary<string, int>();
	public Dictionary<string, int> ProductPurchaseLimitCount { get; private set; } = new Dictionary<string, int>();
	/// <summary>Unix time at which each offer ends.</summary>
	public Dictionary<string, long> ProductEndTime { get; private set; } = new Dictionary<string, long>();

	/// <summary>Asks the server for the product list.</summary>
	public void initialize()
	{
		SpecialCrystalInfoTask task = new SpecialCrystalInfoTask();
		UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, _ => {
			ProductIdList = task.ProductIdList;
			ProductCurrentPurchaseCount = task.ProductCurrentPurchaseCount;
			ProductPurchaseLimitCount = task.ProductPurchaseLimitCount;
			ProductEndTime = task.ProductEndTime;
			if (ProductListSucceeded != null) {
				ProductListSucceeded();
			}
		}, _ => OnListFailed(), _ => OnListFailed(), false, false, false, false));
	}

	private void OnListFailed()
	{
		if (ProductListFailed != null) {
			ProductListFailed();
		}
	}

	/// <summary>Finishes the purchase of productId once the player confirmed it.</summary>
	public void purchaceFinish(string productId)
	{
		UnisdkMgr.GetInstance().Pay(productId);
	}
}

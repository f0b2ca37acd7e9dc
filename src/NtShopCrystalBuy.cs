using UnityEngine;

/// <summary>The crystal shop screen; nsDialog is its open purchase dialog, if any.</summary>
public class NtShopCrystalBuy : MonoBehaviour
{
	private static NtShopCrystalBuy s_Instance;

	public DialogBase nsDialog;

	void Awake()
	{
		s_Instance = this;
	}

	public static NtShopCrystalBuy GetInstance()
	{
		return s_Instance;
	}
}

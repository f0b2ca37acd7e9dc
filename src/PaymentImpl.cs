using System.Collections;
using UnityEngine;

/// <summary>
/// The store billing of this build: it keeps the purchase interface (PaymentUI) and the timer that
/// gives up waiting for the store, showing the time-out dialog of what was awaited.
/// </summary>
public class PaymentImpl
{
	private const float TIME_COUNT_SECONDS = 30f;

	private static PaymentImpl s_Instance;

	private Coroutine m_TimeCount;

	public PaymentUI UI { get; private set; } = new PaymentUI();

	public static PaymentImpl GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new PaymentImpl();
		}
		return s_Instance;
	}

	public void StartTimeCount(bool forProductListInit)
	{
		StopTimeCount();
		m_TimeCount = UIManager.GetInstance().StartCoroutine(TimeCount(forProductListInit));
	}

	public void StopTimeCount()
	{
		if (m_TimeCount != null && UIManager.GetInstance() != null) {
			UIManager.GetInstance().StopCoroutine(m_TimeCount);
		}
		m_TimeCount = null;
	}

	private IEnumerator TimeCount(bool forProductListInit)
	{
		yield return new WaitForSeconds(TIME_COUNT_SECONDS);
		m_TimeCount = null;
		UI.StopLoading();
		if (forProductListInit) {
			UI.ProductListInitTimeOut();
		} else {
			UI.PurchaseTimeOut();
		}
	}
}

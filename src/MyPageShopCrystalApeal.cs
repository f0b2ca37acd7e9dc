/*
 * Shows the shop crystal appeal on the my-page. A coroutine starts a product-list request on the
 * PaymentPC singleton and waits until one of two event handlers changes a private state, then
 * unhooks both. On success it finds the soonest-ending product that can still be bought and ends
 * inside the border window, and shows that time or hides the label. The new icon then follows user
 * crystal data. On failure it stops before touching either element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyPageShopCrystalApeal : MonoBehaviour
{
	private enum State
	{
		INIT,
		SUCCESS,
		ERROR
	}

	/// <summary>
	/// 172800 seconds is 48 hours, the same value Initialize tests inline.
	/// </summary>
	private const int TIME_LIMIT_BORDER_SECOND = 172800;

	[SerializeField]
	private UILabel _timeLimit;

	[SerializeField]
	private GameObject _newIcon;

	private State _state;

	public IEnumerator Initialize(double serverTime)
	{
		// Reset before subscribing so a result from an earlier run cannot end the wait at once.
		_state = State.INIT;
		PaymentPC paymentPC = PaymentPC.GetInstance();
		paymentPC.initialize();
		paymentPC.ProductListSucceeded += OnSuccessGetProductList;
		paymentPC.ProductListFailed += OnFailedGetProductList;
		// Polls once per frame with no timeout, so the coroutine only moves on after a success or
		// failure handler fires.
		while (_state == State.INIT)
		{
			yield return null;
		}
		// Unhooked on both outcomes so later product-list events from the shared singleton leave
		// this state alone.
		ClearPaymentHandler();
		if (_state == State.ERROR)
		{
			// On error the time label and new icon keep whatever state they already had.
			yield break;
		}
		Wizard.RemainTime remainTime = null;
		List<string>.Enumerator enumerator = paymentPC.ProductIdList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string current = enumerator.Current;
			// A product with no current purchase count counts as buyable; one bought 1 time
			// against a limit of 1 is skipped.
			if (paymentPC.ProductCurrentPurchaseCount.ContainsKey(current))
			{
				int num = paymentPC.ProductCurrentPurchaseCount[current];
				int num2 = paymentPC.ProductPurchaseLimitCount[current];
				if (num >= num2)
				{
					continue;
				}
			}
			Wizard.RemainTime remainTime2 = new Wizard.RemainTime(paymentPC.ProductEndTime[current], serverTime);
			// Keeps products that have not ended and end within 48 hours, then picks the smallest:
			// remaining 3600 and 90000 shows 3600, while 200000 is ignored.
			if (remainTime2.Second <= 172800 && remainTime2.Second > 0)
			{
				if (remainTime == null)
				{
					remainTime = remainTime2;
				}
				else if (remainTime2.Second < remainTime.Second)
				{
					remainTime = remainTime2;
				}
			}
		}
		if (remainTime != null)
		{
			_timeLimit.gameObject.SetActive(true);
			_timeLimit.text = remainTime.GetShowText();
		}
		else
		{
			_timeLimit.gameObject.SetActive(false);
		}
		_newIcon.SetActive(Wizard.Data.Load.data._userCrystalCount.NeedNewIcon);
	}

	private void OnSuccessGetProductList()
	{
		_state = State.SUCCESS;
	}

	private void OnFailedGetProductList()
	{
		_state = State.ERROR;
	}

	private void ClearPaymentHandler()
	{
		PaymentPC instance = PaymentPC.GetInstance();
		instance.ProductListSucceeded -= OnSuccessGetProductList;
		instance.ProductListFailed -= OnFailedGetProductList;
	}
}

using System;
using UnityEngine;
using Wizard.Scripts.Network.Data.TaskData.SkinPurchase;

/// <summary>The choice of how to pay for a leader skin: crystals, rupies or a ticket, as the product is priced.</summary>
public class ClassSkinSelectBuyMeansDialog : MonoBehaviour
{
    [SerializeField] private UIButton _crystalButton;
    [SerializeField] private UIButton _rupyButton;
    [SerializeField] private UIButton _ticketButton;

    /// <summary>Shows a button per price the product has; a press closes parent and runs that means.</summary>
    public void Init(SkinProductInfo productInfo, DialogBase parent, Action crystalAct, Action rupyAct, Action ticketAct)
    {
        Bind(_crystalButton, productInfo.saleInfo.costCrystal.HasValue ? crystalAct : null, parent);
        Bind(_rupyButton, productInfo.saleInfo.costRupy.HasValue ? rupyAct : null, parent);
        Bind(_ticketButton, productInfo.saleInfo.costTicketItemId != 0 ? ticketAct : null, parent);
    }

    private static void Bind(UIButton button, Action act, DialogBase parent)
    {
        button.gameObject.SetActive(act != null);
        UIEventListener.Get(button.gameObject).onClick = go =>
        {
            parent.CloseWithoutSelect();
            act();
        };
    }
}

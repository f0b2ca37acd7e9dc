/*
 * Shows or hides the gacha point gauge and exchange button for one pack. SetPackPointLayout is the
 * entry point. It turns the layout off unless the pack is in the gacha category and has point
 * data. Otherwise it fills the gauge and its label from the current and exchangeable points. It
 * then sets the exchange button's text and sprites by whether an exchange is possible and rebinds
 * its click.
 */
using System;
using UnityEngine;
using Cute;

namespace Wizard
{
    public class GachaPackPointLayout : MonoBehaviour
    {
        [SerializeField]
        GameObject _packPointGaugeRoot;
        [SerializeField]
        UIGauge _packPointGauge;
        [SerializeField]
        UILabel _packPointGaugePointLabel;
        [SerializeField]
        UIButton _packPointExchangeButton;
        [SerializeField]
        UILabel _packPointExchangeButtonLabel;

        public void SetActivePackPointLayout(bool isActive)
        {
            _packPointGaugeRoot.gameObject.SetActive(isActive);
        }

        public void SetPackPointLayout( PackConfig packConfig, Action onClickExchange )
        {
            // Both conditions are checked before GachaPointData is read, so a non-gacha pack or a
            // null point entry never reaches SetPointGauge.
            if (packConfig.Category != MasterDataDefineLabel.PackCategory.Gasha || packConfig.GachaPointData == null)
            {
                // ガチャ以外か交換ポイント情報がない場合は、ガチャポイントレイアウトをOffにする。
                SetActivePackPointLayout(false);
                return;
            }

            SetActivePackPointLayout(true);
            var gachaPoinData = packConfig.GachaPointData;

            SetPointGauge(gachaPoinData);
            SetExchangeButton(gachaPoinData, onClickExchange);
        }

        void SetPointGauge(GachaPointData pointData)
        {
            // The fill is the current points over the exchangeable points, for example 150 / 300 =
            // 0.5, so the gauge reads half full.
            _packPointGauge.Value = (float)pointData.GachaPoint / (float)pointData.ExchangeableGachaPoint;
            _packPointGaugePointLabel.text = pointData.GachaPoint.ToString() + "/" + pointData.ExchangeableGachaPoint.ToString();
        }

        void SetExchangeButton(GachaPointData pointData, Action onClickExchange)
        {
            // Only the label key and the two sprite names change between the exchangeable and
            // non-exchangeable states, and the same click handler is bound in both.
            if (pointData.IsExchangeableGachaPoint)
            {
                _packPointExchangeButtonLabel.text = Data.SystemText.Get("Shop_0168");
                _packPointExchangeButton.normalSprite = "btn_common_03_s_off";
                _packPointExchangeButton.pressedSprite = "btn_common_03_s_on";
            }
            else
            {
                _packPointExchangeButtonLabel.text = Data.SystemText.Get("Shop_0169");
                _packPointExchangeButton.normalSprite = "btn_common_02_s_off";
                _packPointExchangeButton.pressedSprite = "btn_common_02_s_on";
            }

            // Clearing first keeps repeated calls from stacking several handlers on the button.
            _packPointExchangeButton.onClick.Clear();
            _packPointExchangeButton.onClick.Add(new EventDelegate(() => {
                onClickExchange.Call();
            }));
        }
    }
}

/*
 * Fills one exchange-shop row from a series, which supplies the currency, and a product. SetData
 * stores both, replaces the buy button's click handlers and calls UpdateUI. UpdateUI sets the
 * name, price text and colour, button sprites and label, limit counters, currency and item
 * textures, discount badge and sold-out state. When discount_price is above zero it replaces price
 * in every price, colour and affordability check. HaveEnoughCurrency and IsSoldOut are public
 * checks that UpdateUI also uses.
 */
using System;
using UnityEngine;
using Wizard;

public class TradeScrollItem : MonoBehaviour
{
    [SerializeField]
    private UIButton m_BtnBuy;

    [SerializeField]
    private UILabel _labelName;

    [SerializeField]
    private UILabel _labelSetAmount;

    [SerializeField]
    private UITexture _itemTexture;

    [SerializeField]
    private UILabel _labelOwnAmount; // 特殊购买限制显示,商品购买上限等

    [SerializeField]
    private UILabel _labelOwn;    // 特殊购买类型,商品购买上限、购买上限(1、2)、挑战上限

    [SerializeField]
    private UILabel _labelNewMark;   // “新”文字

    [SerializeField]
    private UILabel _labelPrice;

    [SerializeField]
    private UILabel m_LabelBuy;

    [SerializeField]
    private UITexture _texCurrency;

    [SerializeField]
    private UILabel _soldOut;

    [SerializeField]
    private UITexture _discountTexture;

    [SerializeField]
    private UILabel _labelDiscount;

    public ExchangeInfoTask.ExchangeProduct ProductInfo { get; private set; }

    public ExchangeInfoTask.ExchangeSeries ExchangeSeries { get; private set; }

    public void SetData(ExchangeInfoTask.ExchangeSeries exchangeInfo, ExchangeInfoTask.ExchangeProduct productInfo, EventDelegate onPushBuyBtnCallback = null, Action onTapImage = null)
    {
        ExchangeSeries = exchangeInfo;
        ProductInfo = productInfo;

        // Clearing before adding keeps a reused row from stacking handlers across repeated SetData
        // calls.
        m_BtnBuy.onClick.Clear();
        m_BtnBuy.onClick.Add(onPushBuyBtnCallback);

        UpdateUI();
    }

    public void UpdateUI()
    {
        SystemText systemText = Wizard.Data.SystemText;
        // An inactive row is left untouched and keeps its previous content until UpdateUI runs
        // again while it is active.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        _labelName.text = Wizard.Data.SystemText.Get(ProductInfo.product_name);

        // For emotion products, the name is replaced by text from the emotion master data, keyed
        // by the first reward's detail id.
        if (ProductInfo.IsEmotionProduct())
        {
            int itemID = (int)ProductInfo.rewards[0].reward_detail_id;
            ZenvalorEmotionData dataById = Wizard.Data.Master.ZenvalorEmotionData[itemID];
            _labelName.text = Wizard.Data.Master.ZenvalorEmotionConfigTextDic[dataById.stamp_description];
        }

        // itemName stays empty when no item data is found, so the price text becomes just the
        // amount, then "/" and the classifier.
        ZenvalorItemData itemData = ShopCommonUtility.GetItemDataByType(ExchangeSeries.currency_type, ExchangeSeries.currency_id);
        string itemName = string.Empty;
        if (itemData != null)
        {
            itemName = Wizard.Data.SystemText.Get(itemData.item_name);
        }

        string classifier = Wizard.Data.SystemText.Get(ProductInfo.product_classifier);

        // 免费产品
        if (ProductInfo.price <= 0)
        {
            // A price of zero or less shows a fixed text and hides the currency icon, whatever the
            // discount price is.
            _labelPrice.text = Wizard.Data.SystemText.Get("Nt_Trade_012");
            MonoUtils.SetActive(_texCurrency, false);
        }
        else
        {
            // The discount price wins when it is above zero; discount_price 80, itemName "Gold"
            // and classifier "pc" give "80Gold/pc".
            _labelPrice.text = ProductInfo.discount_price > 0 ?
                string.Format("{0}{1}/{2}", ProductInfo.discount_price, itemName, classifier) :
                string.Format("{0}{1}/{2}", ProductInfo.price, itemName, classifier);

            MonoUtils.SetActive(_texCurrency, true);
        }

        string off_Purple = "btn_common_03_m2_off";
        string on_Purple = "btn_common_03_m2_on";

        string off_Red = "btn_common_02_m2_off";
        string on_Red = "btn_common_02_m2_on";

        // A discounted price is yellow when affordable and red otherwise, and a normal price is
        // white or red. Both use the same comparison as HaveEnoughCurrency.
        _labelPrice.color = ProductInfo.discount_price > 0 ? // 折扣产品
                                (ShopCommonUtility.GetItemAmount(ExchangeSeries.currency_type, ExchangeSeries.currency_id) >= ProductInfo.discount_price ? Color.yellow : Color.red)
                                : (HaveEnoughCurrency() ? Color.white : Color.red);
        m_BtnBuy.normalSprite = ProductInfo.discount_price > 0 ? off_Purple : off_Red;
        m_BtnBuy.pressedSprite = ProductInfo.discount_price > 0 ? on_Purple : on_Red;

        // The sprite is set directly so the button shows the chosen normal sprite at once.
        m_BtnBuy.GetComponent<UISprite>().spriteName = m_BtnBuy.normalSprite;

        // button_type 1 takes priority over the discount when choosing the button text.
        m_LabelBuy.text = ExchangeSeries.button_type == 1 ? Wizard.Data.SystemText.Get("Nt_tokuten_card_kit_008") :
                            ProductInfo.discount_price > 0 ? Wizard.Data.SystemText.Get("Nt_exchange_001") : Wizard.Data.SystemText.Get("Nt_Shop_029");
        _labelSetAmount.text = ProductInfo.product_count.ToString();

        // 优先判断是否是服务器总限,再判断用户触发限制
        if (ProductInfo.total_limit > 0)
        {
            // A server-wide total limit takes precedence and shows only the limit, with no owned
            // count.
            _labelOwnAmount.text = ProductInfo.total_limit.ToString();
            _labelOwn.text = systemText.Get("Nt_Trade_013");
        }
        else
        {
            // 这条商品无购买限制
            if (ProductInfo.purchase_limit <= 0)
            {
                _labelOwnAmount.text = string.Empty;
                _labelOwn.text = systemText.Get("Nt_Trade_011");
            }
            else
            {
                // Type 0 counts from the reward amount and types 1 to 3 from user_trigger_limit,
                // each with its own text. Any other type leaves both labels as they were.
                switch (ProductInfo.limit_type)
                {
                    case 0:
                        _labelOwnAmount.text = string.Format("{0}/{1}", ShopCommonUtility.GetRewardAmount(ProductInfo.product_id), ProductInfo.purchase_limit);
                        _labelOwn.text = systemText.Get("Nt_Trade_010");
                        break;
                    case 1:
                        _labelOwnAmount.text = string.Format("{0}/{1}", ProductInfo.user_trigger_limit, ProductInfo.purchase_limit);
                        _labelOwn.text = systemText.Get("Nt_Trade_016");
                        break;
                    case 2:
                        _labelOwnAmount.text = string.Format("{0}/{1}", ProductInfo.user_trigger_limit, ProductInfo.purchase_limit);
                        _labelOwn.text = systemText.Get("Nt_Trade_015");
                        break;
                    case 3:
                        _labelOwnAmount.text = string.Format("{0}/{1}", ProductInfo.user_trigger_limit, ProductInfo.purchase_limit);
                        _labelOwn.text = systemText.Get("Nt_Trade_014");
                        break;
                }
            }
        }

        string szNetterHeadIcon = ShopCommonUtility.GetExchangeTexName(ExchangeSeries.currency_type, ExchangeSeries.currency_id, ShopCommonUtility.TexType.currency);
        var URLCurrency = Cute.Toolbox.ResourcesManager.GetAssetTypePath(szNetterHeadIcon, Cute.ResourcesManager.AssetLoadPathType.ExchangeCurrency);
        Texture tex = Cute.Toolbox.ResourcesManager.LoadObject(URLCurrency) as Texture;
        _texCurrency.mainTexture = tex;

        // 商品图片
        string itemURLName = string.Empty;
        // Emotion and normal products load their item image from different path types.
        if (ProductInfo.IsEmotionProduct())
        {
            itemURLName = Cute.Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeEmotionItem);
        }
        else
        {
            itemURLName = Cute.Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeItem);
        }

        Texture netterHeadIcon = Cute.Toolbox.ResourcesManager.LoadObject(itemURLName) as Texture;
        _itemTexture.mainTexture = netterHeadIcon;

        // 折扣Icon
        MonoUtils.SetActive(_discountTexture, ProductInfo.discount_price > 0);
        // Both discount widgets are shown only while a discount price is set.
        MonoUtils.SetActive(_labelDiscount, ProductInfo.discount_price > 0);
        if (ProductInfo.discount_price > 0)
        {
            _discountTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("nt_title_discount", Cute.ResourcesManager.AssetLoadPathType.Exchange));
            // The discount is shown as a ratio in tenths: a discount price of 80 on a price of 100
            // gives 80*10/100 = "8.0".
            _labelDiscount.text = Wizard.Data.SystemText.Get("Nt_glowstone_009", new string[1] { (ProductInfo.discount_price * 10f / ProductInfo.price).ToString("f1") });
        }

        // 售罄标
        if (IsSoldOut())
        {
            MonoUtils.SetActive(_soldOut, true);
            MonoUtils.SetActive(m_BtnBuy, false);
        }
        else
        {
            MonoUtils.SetActive(_soldOut, false);
            MonoUtils.SetActive(m_BtnBuy, true);
        }
    }

    public bool HaveEnoughCurrency()
    {
        // Owned currency is compared with the discount price when one is set, and otherwise with
        // the base price.
        if (ProductInfo.discount_price > 0)
        {
            return ShopCommonUtility.GetItemAmount(ExchangeSeries.currency_type, ExchangeSeries.currency_id) >= ProductInfo.discount_price;
        }
        else
        {
            return ShopCommonUtility.GetItemAmount(ExchangeSeries.currency_type, ExchangeSeries.currency_id) >= ProductInfo.price;
        }
    }

    public bool IsSoldOut()
    {
        // Without a purchase limit a product is never sold out, even if a total limit is set.
        if (ProductInfo.purchase_limit <= 0)
        {
            return false;
        }

        if (ProductInfo.total_limit > 0)
        {
            // The product is sold out when either the server total or the user's own count reaches
            // its limit.
            return ProductInfo.product_server_total_count >= ProductInfo.total_limit ||
                ShopCommonUtility.GetRewardAmount(ProductInfo.product_id) >= ProductInfo.purchase_limit;
        }

        // The count checked follows limit_type, matching the counters UpdateUI shows.
        if (ProductInfo.limit_type == 0)
        {
            return ShopCommonUtility.GetRewardAmount(ProductInfo.product_id) >= ProductInfo.purchase_limit;
        }
        else
        {
            return ProductInfo.user_trigger_limit >= ProductInfo.purchase_limit;
        }
    }
}

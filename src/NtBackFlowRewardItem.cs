/*
 * Shows one reward icon and count for a returning-player day, greyed with a finished mark when the
 * day is done. In the multi-reward grid, SetData hands the icon to ReceiveReward according to
 * rewardType. For the single-reward slot it uses SetOneTexture, which resolves an asset path per
 * UserGoods type and queues it on the shared ResourceHandler. Once the asset loads, SetOneTexture
 * assigns the texture and applies the size, position and rotation from USERGOODS_LAYOUT_DATA_LIST.
 */
using System.Collections.Generic;
using UnityEngine;
using static Wizard.Data;
using static Cute.Toolbox;
using ResourcesManager = Cute.ResourcesManager;
using Wizard;
using Cute;
using System;

public class NtBackFlowRewardItem : MonoBehaviour
{
    /// <summary>
    /// Fixed icon geometry for one goods type, applied after the texture has loaded.
    /// </summary>
    private class LayoutData
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Vector3 Position { get; private set; }
        public Quaternion Rotation { get; private set; }
        public int BGWidth { get; private set; }

        public LayoutData(int width, int height, Vector3 pos, Quaternion rotation)
        {
            this.Width = width;
            this.Height = height;
            this.Position = pos;
            this.Rotation = rotation;
        }
    }
    public UITexture Icon;
    public UILabel Num;
    public GameObject FinishFlag;
    /// <summary>
    /// Types missing from this table fall back to the Item entry.
    /// </summary>
    private readonly Dictionary<UserGoods.Type, LayoutData> USERGOODS_LAYOUT_DATA_LIST
        = new Dictionary<UserGoods.Type, LayoutData>()
        {
            {UserGoods.Type.Item,                       new LayoutData(200, 200, new Vector3(0.0f, -192.3f, 0.0f), Quaternion.identity) },
            {UserGoods.Type.Emblem,                     new LayoutData(200, 200, new Vector3(0.0f, -192.3f, 0.0f), Quaternion.identity) },
            {UserGoods.Type.Degree,                     new LayoutData(350, 88,  new Vector3(0.0f, -192.3f, 0.0f), Quaternion.identity) },
            {UserGoods.Type.Emotion,                    new LayoutData(200, 200, new Vector3(0.0f, -192.3f, 0.0f), Quaternion.identity) },
        };

    public void SetData(BackFlowActivityInfo.BFRewardInfo reward, bool IsFinish, ResourceHandler resourceHandler ,bool isOneType = false)
    {
        if (!isOneType)
        {
            // rewardType is compared as a raw number here; any other value is cast to
            // UserGoods.Type.
            bool isLotteryTicket = reward.rewardType == 4;
            bool isExchangeTicket = (reward.rewardType == 254);
            if (isLotteryTicket)
            {
                ReceiveReward.SetTicket((int)reward.RewardUserGoodsId, reward.rewardNumber, Icon, Num, resourceHandler);
            }
            else if (isExchangeTicket)
            {
                ReceiveReward.SetExchangeTicketTexture(reward.RewardUserGoodsId, reward.rewardNumber, Icon, Num, resourceHandler);
            }
            else
            {
                ReceiveReward.SetTexture((Wizard.UserGoods.Type)reward.rewardType, Icon, resourceHandler);
            }
        }
        else
        {
            SetOneTexture(Icon, (Wizard.UserGoods.Type)reward.rewardType, (long)reward.RewardUserGoodsId, resourceHandler);
        }

        Num.text = reward.rewardNumber.ToString();
        // A zero count hides the label, though its text is still set.
        MonoUtils.SetActive(Num, reward.rewardNumber > 0);

        // Colour and flag are reset first because pooled items are reused across days, so a
        // finished look must not carry over.
        Icon.color = UnityEngine.Color.white;
        FinishFlag.SetActive(false);
        if (IsFinish)
        {
            Icon.color = new Color(0.4117647f, 0.4117647f, 0.4117647f);  // グレー
            FinishFlag.SetActive(true);
        }
    }

    /// <summary>
    /// For example, id 12 formatted with 0000 gives nt_emoji_0012_item.
    /// </summary>
    public static string EmotionPathWrapper(string id)
    {
        return string.Format("nt_emoji_{0}_item", id);
    }

    public void SetMoreTexture(UITexture icon, UserGoods.Type itemID, long userGoodId, ResourceHandler resourceHandler)
    {

    }
    public void SetOneTexture(UITexture icon, UserGoods.Type itemID, long userGoodId, ResourceHandler resourceHandler)
    {
        // assetName is the download key given to the handler; loadTexturePath, built with the true
        // flag, is what LoadObject reads afterwards.
        string assetName = string.Empty;
        string loadTexturePath = string.Empty;

        switch (itemID)
        {
            case UserGoods.Type.Item:
                Item item = Data.Master.ItemList.Find(data => data.UserGoodsId == userGoodId);
                // An item with no master entry returns without queuing anything, so the icon keeps
                // whatever it showed before.
                if (item == null)
                {
                    return;
                }
                assetName = Toolbox.ResourcesManager.GetAssetTypePath(item.thumbnail, ResourcesManager.AssetLoadPathType.Item, false);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(item.thumbnail, ResourcesManager.AssetLoadPathType.Item, true);
                break;
            case UserGoods.Type.Emblem:
                assetName = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_M, false);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_M, true);
                break;
            case UserGoods.Type.Degree:
                assetName = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Degree_S, false);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Degree_S, true);
                break;
            case UserGoods.Type.Emotion:
                assetName = Toolbox.ResourcesManager.GetAssetTypePath(EmotionPathWrapper(userGoodId.ToString("0000")), ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, false);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(EmotionPathWrapper(userGoodId.ToString("0000")), ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, true);
                break;
            // LotteryTicket uses an exchange texture name; other unlisted types use the generic
            // goods image name.
            default:
                bool isItem = itemID == UserGoods.Type.Item;
                bool isLotteryTicket = itemID == UserGoods.Type.LotteryTicket;
                if (isItem)
                {
                    Item item1 = Data.Master.ItemList.Find(data => data.UserGoodsId == userGoodId);
                    if (item1 == null)
                    {
                        return;
                    }
                    assetName = Toolbox.ResourcesManager.GetAssetTypePath(item1.thumbnail, ResourcesManager.AssetLoadPathType.Item, false);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(item1.thumbnail, ResourcesManager.AssetLoadPathType.Item, true);
                }
                else if (isLotteryTicket)
                {
                    string iconTexName = ShopCommonUtility.GetExchangeTexName(254,
                        userGoodId,
                        ShopCommonUtility.TexType.thumbnail);
                    assetName = Toolbox.ResourcesManager.GetAssetTypePath(iconTexName, ResourcesManager.AssetLoadPathType.ExchangeTicketItem, false);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(iconTexName, ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                }
                else
                {
                    string name = UserGoods.GetUserGoodsImageName(itemID, 0, false);
                    assetName = Toolbox.ResourcesManager.GetAssetTypePath(name, ResourcesManager.AssetLoadPathType.Item, false);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(name, ResourcesManager.AssetLoadPathType.Item, true);
                }
                break;
        }

        // The callback runs once the asset is ready and uses the captured itemID, userGoodId and
        // paths.
        resourceHandler.Add(assetName, () =>
        {
            Texture texture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(loadTexturePath, true, false);
            icon.mainTexture = texture;
            icon.material = null;

            if (itemID == UserGoods.Type.Sleeve)
            {
                Sleeve currentSleeve = Data.Master.SleeveMgr.Get(userGoodId);
                // Premium sleeves get their texture set again through the card manager.
                if (currentSleeve.IsPremiumSleeve)
                {
                    UIManager.GetInstance().getUIBase_CardManager().SetSleeveTexture(icon, currentSleeve.sleeve_id);
                }
            }

            LayoutData offsetData = null;
            // For example, Sleeve is not in the table, so it takes Item's 200 by 200 layout.
            if (!this.USERGOODS_LAYOUT_DATA_LIST.TryGetValue(itemID, out offsetData))
            {
                offsetData = this.USERGOODS_LAYOUT_DATA_LIST[UserGoods.Type.Item];
            }
            // This moves the whole reward item, not only the icon.
            this.transform.localPosition = offsetData.Position;
            icon.width = offsetData.Width;
            icon.height = offsetData.Height;
            icon.transform.localRotation = offsetData.Rotation;
        });
    }
}

/*
 * Shows one friend-recruit reward as an icon and a count. SetData turns the reward type into a
 * frame path and a texture path and registers the frame path with resourceHandler. Its callback
 * loads the texture and sets premium sleeve textures. It then sizes and rotates the icon from
 * USERGOODS_LAYOUT_DATA_LIST, falling back to the Item layout. The count label shows RewardNumber.
 */
using Cute;
using static Cute.Toolbox;
using ResourcesManager = Cute.ResourcesManager;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class NtFriendRecruitRewardItem : UIBase
{
    [SerializeField]
    private UITexture _icon = null;

    [SerializeField]
    private UILabel _num = null;

    public void SetData(NtFriendRecruitActivityInfo.FRRewardInfo reward, ResourceHandler resourceHandler)
    {
        long userGoodId = reward.RewardUserGoodsId;
        UserGoods.Type itemID = (UserGoods.Type)reward.RewardType;
        string loadTexturePath = string.Empty;
        string LoadFramePath = string.Empty;

        switch(itemID)
        {
            case UserGoods.Type.Item:
            {
                // Finds the first master item with this UserGoodsId; if there is none, SetData
                // returns early and sets neither the icon nor the count label.
                Item tmp = Data.Master.ItemList.Find(
                    (data) =>
                    {
                        return (data.UserGoodsId == userGoodId);
                    }
                );
                if (tmp == null)
                {
                    return;
                }
                LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(tmp.thumbnail, ResourcesManager.AssetLoadPathType.Item);
                // Each type asks GetAssetTypePath twice with the same name and type, differing
                // only in the trailing true; the first path is registered with resourceHandler and
                // the second is what the callback loads.
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(tmp.thumbnail, ResourcesManager.AssetLoadPathType.Item, true);
                break;
            }
            case UserGoods.Type.Emblem:
            {
                LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_M);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Emblem_M, true);
                break;
            }
            case UserGoods.Type.Degree:
            {
                LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Degree_S);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.Degree_S, true);
                break;
            }
            case UserGoods.Type.Emotion:
            {
                // Emotion ids are zero-padded to four digits and wrapped by EmotionPathWrapper, so
                // id 12 gives "nt_emoji_0012_item".
                LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(EmotionPathWrapper(userGoodId.ToString("0000")), ResourcesManager.AssetLoadPathType.ExchangeEmotionItem);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(EmotionPathWrapper(userGoodId.ToString("0000")), ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, true);
                break;
            }
            case UserGoods.Type.Sleeve:
            {
                LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.SleeveTexture);
                loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(userGoodId.ToString(), ResourcesManager.AssetLoadPathType.SleeveTexture, true);
                break;
            }
            default:
            {
                var isItem = (itemID == UserGoods.Type.Item);
                var isLotteryTicket = (itemID == UserGoods.Type.LotteryTicket);

                if (isItem)
                {
                    Item tmp = Data.Master.ItemList.Find(
                        (data) =>
                        {
                            return (data.UserGoodsId == userGoodId);
                        }
                    );
                    if (tmp == null)
                    {
                        return;
                    }
                    LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(tmp.thumbnail, ResourcesManager.AssetLoadPathType.Item);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(tmp.thumbnail, ResourcesManager.AssetLoadPathType.Item, true);
                }
                else if (isLotteryTicket)
                {
                    // Lottery tickets use the exchange thumbnail name from ShopCommonUtility, with
                    // 254 as its fixed first argument.
                    string texName = ShopCommonUtility.GetExchangeTexName(254, userGoodId, ShopCommonUtility.TexType.thumbnail);
                    LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(texName, ResourcesManager.AssetLoadPathType.ExchangeTicketItem);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(texName, ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                }
                else
                {
                    // Any other type uses the generic user-goods image name, with 0 as the second
                    // argument, loaded as an Item asset.
                    string fileName = UserGoods.GetUserGoodsImageName(itemID, 0);
                    LoadFramePath = Toolbox.ResourcesManager.GetAssetTypePath(fileName, ResourcesManager.AssetLoadPathType.Item);
                    loadTexturePath = Toolbox.ResourcesManager.GetAssetTypePath(fileName, ResourcesManager.AssetLoadPathType.Item, true);
                }
                break;
            }

        }
        
        // アイテムフレーム設定
        resourceHandler.Add(LoadFramePath, () =>
        {
            // Runs inside the resourceHandler callback, so the texture is read only when that
            // callback runs; itemID and userGoodId are captured from SetData.
            Texture texture = Toolbox.ResourcesManager.LoadObject<Texture>(loadTexturePath, true);
            _icon.mainTexture = texture;
            // The material is cleared before the premium-sleeve step, which may set the icon's
            // texture again.
            _icon.material = null;

            // スリーブの場合はタイプを適した形へ入れなおす
            if (itemID == UserGoods.Type.Sleeve)
            {
                var sleeveData = Wizard.Data.Master.SleeveMgr.Get(userGoodId);
                // Only premium sleeves are redrawn through the card manager; ordinary sleeves keep
                // the loaded texture.
                if (sleeveData.IsPremiumSleeve)
                {
                    UIManager.GetInstance().getUIBase_CardManager().SetSleeveTexture(_icon, sleeveData.sleeve_id);
                }
            }

            LayoutData layoutData;
            // Types without an entry, such as LotteryTicket and the generic image types, take the
            // Item layout of 86 by 86.
            if(!USERGOODS_LAYOUT_DATA_LIST.TryGetValue(itemID, out layoutData))
            {
                layoutData = USERGOODS_LAYOUT_DATA_LIST[UserGoods.Type.Item];
            }

            _icon.width = layoutData.Width;
            _icon.height = layoutData.Height;
            _icon.transform.localRotation = layoutData.Rotation;
        });

        _num.text = reward.RewardNumber.ToString();
        // A count of 1 hides the label, so only counts of 2 or more are shown.
        MonoUtils.SetActive(_num, reward.RewardNumber > 1);
    }

    public string EmotionPathWrapper(string id)
    {
        return string.Format("nt_emoji_{0}_item", id);
    }

    /// <summary>
    /// Holds a fixed width, height and rotation for one reward type's icon.
    /// </summary>
    private class LayoutData
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Quaternion Rotation { get; private set; }

        public LayoutData(int width, int height, Quaternion rotation)
        {
            Width = width;
            Height = height;
            Rotation = rotation;
        }
    }
    
    /// <summary>
    /// Sets icon sizes per type: sleeves are 65 wide by 86 high, the other listed types 86 by 86,
    /// and none are rotated.
    /// </summary>
    private readonly Dictionary<UserGoods.Type, LayoutData> USERGOODS_LAYOUT_DATA_LIST = new Dictionary<UserGoods.Type, LayoutData>()
    {
        { UserGoods.Type.Item, new LayoutData(86, 86, Quaternion.identity) },
        { UserGoods.Type.Emblem, new LayoutData(86, 86, Quaternion.identity) },
        { UserGoods.Type.Degree, new LayoutData(86, 86, Quaternion.identity) },
        { UserGoods.Type.Emotion, new LayoutData(86, 86, Quaternion.identity) },
        { UserGoods.Type.Sleeve, new LayoutData(65, 86, Quaternion.identity) },
    };
}

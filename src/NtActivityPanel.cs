/*
 * Runs a two-camp cheer event screen. On first start it asks the server for the event state and
 * builds one list of asset paths: backgrounds, camp images, currency icons, reward icons and a
 * sakura effect. It loads that list as a group, then fills the textures, labels and both reward
 * grids. UpdateUI switches between a choose view, where the player drags the centre button onto
 * one camp's anchor, and an exchange view for the joined camp. A drag that ends on an anchor asks
 * for confirmation before the choice is sent to the server, and onClose releases the same path
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cute;
using DeckData = Wizard.DeckData;

public class NtActivityPanel : UIBase
{
    // UI
    public GameObject BtnClose;
    public GameObject BtnActivityDetail;
    public GameObject BtnChooseLeft;
    public GameObject BtnChooseRight;
    public GameObject BtnChooseConfirm;

    public UITexture TexBG;
    public UITexture TexTitle;
    public UITexture TexBar;
    public UITexture TexCampLeft;
    public UITexture TexCampRight;

    public UILabel TxtTitleSub1;
    public UILabel TxtTitleSub2;
    /// <summary>
    /// Containers for the camp totals. UpdateUI puts them at the origin in the choose view and at x
    /// offsets of -131 and 178 in the exchange view.
    /// </summary>
    public GameObject ObjAllNumLeft;
    public GameObject ObjAllNumRight;

    public UILabel TxtCampLeftReward;
    public UITexture TexCampLeftReward;
    public UILabel TxtCampLeftNum;

    public UILabel TxtCampRightReward;
    public UITexture TexCampRightReward;
    public UILabel TxtCampRightNum;

    /// <summary>
    /// Template for the exchange dialog. Each exchange click instantiates a new copy instead of
    /// showing this object.
    /// </summary>
    public NtActivityExchange ObjExchangeDialog;

    public GameObject ObjChoosePanel;
    public UILabel TxtCampLeft;
    public UILabel TxtCampRight;
    public UILabel TxtBarMiddle;

    /// <summary>
    /// Sprite on the centre button. Its name switches between the selected-on and selected-off
    /// images while the button is pressed and dragged.
    /// </summary>
    public UISprite SpMiddle;

    // exchange
    public GameObject ObjExchangePanel;
    public GameObject BtnExchangeLeft;
    public UIGrid GridLeft;
    public GameObject ItemLeft;
    public GameObject BtnExchangeRight;
    public UIGrid GridRight;
    public GameObject ItemRight;
    public UITexture TexCampIcon;
    public UITexture TexCampItem;

    public UILabel TxtCampItemName;
    public UILabel TxtRewardNum;

    public GameObject BtnJumpToBattle;

    public GameObject EffectCenter;
    public GameObject EffectLeft;
    public GameObject EffectRight;

    /// <summary>
    /// Hint arrow. It is hidden on press and shown again 0.2 seconds after a drag ends, unless a
    /// new press has started by then.
    /// </summary>
    public GameObject ArrowObj;
    public GameObject ObjBarbg;

    /// <summary>
    /// Stays null until the info request's callback runs. UpdateUI, the detail button and the
    /// confirmation dialog all read it.
    /// </summary>
    private Wizard.ActivityCheerInfo ActivityInfo;

    // CAMP
    private int curChoose = (int)ActivityCamp.NOT_CHOOSE;

    /// <summary>
    /// World positions of the centre button and the two camp anchors. They are captured in initUI
    /// and used to clamp the drag, pick a camp and snap the button back.
    /// </summary>
    private Vector3 btnPosition;
    private Vector3 btnPositionLeft;
    private Vector3 btnPositionRight;

    /// <summary>
    /// Every path added here is loaded as one group in initUI and released as the same group in
    /// onClose. An asset the panel reads with LoadObject has to be queued here before the group
    /// load starts.
    /// </summary>
    private List<string> abList = new List<string>();
    /// <summary>
    /// Loaded as an Effect2D asset. After the group load, effectObj is instantiated from it under
    /// the panel.
    /// </summary>
    string effectName = "nt_activity_sakura_1";
    GameObject effectObj;

    /*****************
     * UIBase
     *****************/

    override public void onFirstStart()
    {
        // Hides the footer for this panel: the flag is set on the panel and the menu is hidden
        // right away through UIManager.
        this.IsShowFooterMenu = false;
        UIManager.GetInstance().ShowFooterMenu(false);

        // initUI records the button start positions synchronously before initEventListener
        // attaches the drag handlers. No drag can move the button before btnPosition is stored.
        initUI();
        initEventListener();

        base.onFirstStart();
    }

    /// <summary>
    /// Releases the list initUI filled, so every queued asset stays loaded until the panel closes.
    /// </summary>
    override protected void onClose()
    {
        // 释放资源
        Toolbox.ResourcesManager.RemoveAssetGroup(this.abList);
    }

    /*************
     * UI
     *************/

    private void initUI()
    {
        btnPosition = BtnChooseConfirm.transform.position;
        btnPositionLeft = BtnChooseLeft.transform.position;
        btnPositionRight = BtnChooseRight.transform.position;

        Wizard.SystemText text = Wizard.Data.SystemText;
        TxtBarMiddle.text = text.Get("Nt_Activity_001") + "\n" + text.Get("Nt_Activity_002");

        Wizard.ActivityCheerInfoTask task = new Wizard.ActivityCheerInfoTask();
        // The rest of the setup runs in the response callback, so nothing below is filled until
        // the server answers. The result argument is not inspected; the data comes from the task's
        // static ActivityInfo.
        StartCoroutine(Toolbox.NetworkManager.Connect(task, (result) =>
        {
            this.ActivityInfo = Wizard.ActivityCheerInfoTask.ActivityInfo;
            // Seeds the local choice from the server. A player who already joined a camp therefore
            // goes straight to the exchange view when UpdateUI runs.
            this.curChoose = ActivityInfo.my_camp;

            TxtCampLeft.text = this.ActivityInfo.camp_1_info.camp_name;
            TxtCampRight.text = this.ActivityInfo.camp_2_info.camp_name;
            TxtCampLeftNum.text = this.ActivityInfo.camp_1_all_currency.ToString();
            TxtCampRightNum.text = this.ActivityInfo.camp_2_all_currency.ToString();
            TxtTitleSub1.text = ActivityInfo.title_1;
            TxtTitleSub2.text = ActivityInfo.title_2;

            // Paths here are built with the last argument false for the group load. The load
            // callback rebuilds the same names with true before calling LoadObject.
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_1_info.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_2_info.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath("nt_activity_img_000", Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_1_info.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_2_info.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));

            // The currency lookup may return null. In that case the reward label keeps its editor
            // text, no thumbnail is queued, and the load callback repeats the same null check
            // before loading.
            Wizard.ZenvalorItemData itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_1_info.currency_type, ActivityInfo.camp_1_info.currency_id);
            string currencyThumbnail1 = null;
            string currencyThumbnail2 = null;
            if (itemData != null) {
                TxtCampLeftReward.text = text.Get("Nt_Activity_009") + text.Get(itemData.item_name);
                currencyThumbnail1 = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, false);
                abList.Add(currencyThumbnail1);
            }
            itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_2_info.currency_type, ActivityInfo.camp_2_info.currency_id);
            if (itemData != null) {
                TxtCampRightReward.text = text.Get("Nt_Activity_009") + text.Get(itemData.item_name);
                currencyThumbnail2 = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, false);
                abList.Add(currencyThumbnail2);
            }

            // Queues one icon per product, choosing the asset type by reward type. Sleeves,
            // emblems and degrees use rewards[0].reward_detail_id, with emblems and degrees queued
            // in both M and S sizes; emotion and plain items use item_image. Currency products are
            // queued too, even though the grids skip them.
            foreach (var ProductInfo in ActivityInfo.camp_1_info.product_list) {
                string path;
                if (ProductInfo.rewardType == Wizard.UserGoods.Type.Sleeve) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.SleeveTexture, false);
                } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Emblem) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_M, false);
                    abList.Add(path);
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_S, false);
                } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Degree) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Degree_M, false);
                    abList.Add(path);
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Degree_S, false);
                } else if (ProductInfo.IsEmotionProduct()) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, false);
                } else {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeItem, false);
                }
                abList.Add(path);
            }
            // Same selection as the first camp's loop, applied to the second camp's products.
            foreach (var ProductInfo in ActivityInfo.camp_2_info.product_list) {
                string path;
                if (ProductInfo.rewardType == Wizard.UserGoods.Type.Sleeve) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.SleeveTexture, false);
                } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Emblem) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_M, false);
                    abList.Add(path);
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_S, false);
                } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Degree) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Degree_M, false);
                    abList.Add(path);
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Degree_S, false);
                } else if (ProductInfo.IsEmotionProduct()) {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, false);
                } else {
                    path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeItem, false);
                }
                abList.Add(path);
            }
            abList.Add(Toolbox.ResourcesManager.GetAssetTypePath(effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D, false));

            // The callback runs once the whole group has loaded, so the LoadObject calls inside it
            // read assets that are already in memory.
            Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(this.abList,
                () => {

                // The background, title, both camp images and the bar texture are fetched by the
                // same names queued before the load.
                TexBG.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                TexTitle.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                TexCampLeft.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_1_info.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                TexCampRight.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_2_info.img_name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                TexBar.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath("nt_activity_img_000", Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;

                // The item lookup is repeated here because the thumbnail path must be rebuilt with
                // true. A null result leaves that reward texture untouched.
                itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_1_info.currency_type, ActivityInfo.camp_1_info.currency_id);
                if (itemData != null) {
                    currencyThumbnail1 = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                    TexCampLeftReward.mainTexture = Toolbox.ResourcesManager.LoadObject(currencyThumbnail1, true) as Texture;
                }

                itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_2_info.currency_type, ActivityInfo.camp_2_info.currency_id);
                if (itemData != null) {
                    currencyThumbnail2 = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                    TexCampRightReward.mainTexture = Toolbox.ResourcesManager.LoadObject(currencyThumbnail2, true) as Texture;
                }

                // leftGrid
                int max = GridLeft.transform.childCount;
                // First hides every existing child, so items left over from an earlier longer list
                // stay hidden. Children are then reused by product index, and new ones are cloned
                // from ItemLeft only past the existing count.
                for (int i = 0; i < max; i++)
                {
                    GridLeft.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Example: with 3 children and products A, a currency product, C and D, child 0
                // shows A, child 1 stays hidden, child 2 shows C, and a new child is added for D.
                // Each shown child is named by its product index.
                for (int i = 0; i < ActivityInfo.camp_1_info.product_list.Count; i++)
                {
                    if (!ActivityInfo.camp_1_info.product_list[i].IsCurrencyProduct())
                    {
                        GameObject go;

                        if (i < max)
                        {
                            go = GridLeft.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            go = NGUITools.AddChild(GridLeft.gameObject, ItemLeft);
                        }

                        go.SetActive(true);
                        go.name = i.ToString();

                        UpdateReward(go, ActivityInfo.camp_1_info.product_list[i]);
                    }
                }
                // Lays out the active children after all of them have been set.
                GridLeft.Reposition();

                // rightGrid
                max = GridRight.transform.childCount;
                // The same reuse-by-index and skip-currency rules as the left grid, using
                // ItemRight for new children.
                for (int i = 0; i < max; i++)
                {
                    GridRight.transform.GetChild(i).gameObject.SetActive(false);
                }
                for (int i = 0; i < ActivityInfo.camp_2_info.product_list.Count; i++)
                {
                    if (!ActivityInfo.camp_2_info.product_list[i].IsCurrencyProduct())
                    {
                        GameObject go;

                        if (i < max)
                        {
                            go = GridRight.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            go = NGUITools.AddChild(GridRight.gameObject, ItemRight);
                        }

                        go.SetActive(true);
                        go.name = i.ToString();

                        UpdateReward(go, ActivityInfo.camp_2_info.product_list[i]);
                    }
                }
                GridRight.Reposition();

                    // The effect is instantiated under the panel at local (0, -320, 0) with a
                    // uniform scale of 320.
                    GameObject effect = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D, true), true) as GameObject;
                    effectObj = NGUITools.AddChild(gameObject, effect);
                    effectObj.transform.localPosition = new Vector3(0, -320, 0);
                    effectObj.transform.localScale = new Vector3(320, 320, 320);

                    // UpdateUI dereferences effectObj, so this call has to stay after the effect
                    // is created just above.
                    UpdateUI();

                    // 尽快进行展示
                    UIManager.GetInstance().OnReadyViewScene(true);

                    // A saved string under the key NtActivityPanel marks that the info page was
                    // already opened. The page opens automatically only when that string is empty
                    // and the event has an info_url, and the string is then set so later visits
                    // skip it.
                    string isRead = Toolbox.SavedataManager.GetString("NtActivityPanel", "");
                    if (!System.String.IsNullOrEmpty(this.ActivityInfo.info_url) && System.String.IsNullOrEmpty(isRead)) {
                        UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(ActivityInfo.info_url);
                        Toolbox.SavedataManager.SetString("NtActivityPanel", "true");
                    }
                }, true
            );

        }));
    }

    /// <summary>
    /// Sets a grid item's UITexture from an icon queued in initUI, using the S variant for emblems
    /// and degrees. The size is 64x64 by default; sleeves are 48 wide and degrees are 16 high.
    /// </summary>
    private void UpdateReward(GameObject go, ExchangeInfoTask.ExchangeProduct ProductInfo) {
        // Icon
        UITexture sprite = go.GetComponent<UITexture>();
        string path;
        int width = 64, height = 64;
        if (ProductInfo.rewardType == Wizard.UserGoods.Type.Sleeve) {
            path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.SleeveTexture, true);
            width = 48;
        } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Emblem) {
            path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_S, true);
        } else if (ProductInfo.rewardType == Wizard.UserGoods.Type.Degree) {
            path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.rewards[0].reward_detail_id.ToString(), Cute.ResourcesManager.AssetLoadPathType.Degree_S, true);
            height = 16;
        } else if (ProductInfo.IsEmotionProduct()) {
            path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeEmotionItem, true);
        } else {
           path = Toolbox.ResourcesManager.GetAssetTypePath(ProductInfo.item_image, Cute.ResourcesManager.AssetLoadPathType.ExchangeItem, true);
        }
        sprite.mainTexture = Toolbox.ResourcesManager.LoadObject(path, true) as Texture;
        sprite.width = width; sprite.height = height;
    }

    /// <summary>
    /// Chooses the view from curChoose. NOT_CHOOSE shows the choose panel, the bar background and
    /// the sakura effect; any other value shows the exchange panel, and every value other than LEFT
    /// is handled as the right camp. It reads ActivityInfo and effectObj, so it only works after
    /// the load callback has run.
    /// </summary>
    public void UpdateUI()
    {
        if (this.curChoose == (int)ActivityCamp.NOT_CHOOSE)
        {
            ObjChoosePanel.SetActive(true);
            ObjBarbg.SetActive(true);
            ObjExchangePanel.SetActive(false);
            ObjAllNumLeft.transform.localPosition = Vector3.zero;
            ObjAllNumRight.transform.localPosition = Vector3.zero;

            // Effect
            EffectCenter.SetActive(true);
            EffectLeft.SetActive(false);
            EffectRight.SetActive(false);
            effectObj.SetActive(true);
        }
        else
        {
            ObjChoosePanel.SetActive(false);
            ObjBarbg.SetActive(false);
            ObjExchangePanel.SetActive(true);
            effectObj.SetActive(false);
            ObjAllNumLeft.transform.localPosition = new Vector3(-131, 0, 0);
            ObjAllNumRight.transform.localPosition = new Vector3(178, 0, 0);

            if (this.curChoose == (int)ActivityCamp.LEFT)
            {
                // The joined camp's image stays white and the other camp's is grayed. The item
                // name, icon and count are taken from the joined camp only.
                TexCampLeft.color = Color.white;
                TexCampRight.color = Color.gray;

                Wizard.ZenvalorItemData itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_1_info.currency_type, ActivityInfo.camp_1_info.currency_id);
                if (itemData != null) {
                    TxtCampItemName.text = Wizard.Data.SystemText.Get("Nt_Activity_008") + Wizard.Data.SystemText.Get(itemData.item_name);
                    string currencyThumbnail = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                    TexCampItem.mainTexture = Toolbox.ResourcesManager.LoadObject(currencyThumbnail, true) as Texture;
                }
                TexCampIcon.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_1_info.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                // An NGUI color tag wraps the player's currency count. The right camp's branch
                // uses its own color.
                TxtRewardNum.text = string.Format("[21c3f0]{0}[-]", ActivityInfo.my_currency_count);
            }
            else
            {
                TexCampLeft.color = Color.gray;
                TexCampRight.color = Color.white;

                Wizard.ZenvalorItemData itemData = Wizard.ShopCommonUtility.GetItemDataByType(ActivityInfo.camp_2_info.currency_type, ActivityInfo.camp_2_info.currency_id);
                if (itemData != null) {
                    TxtCampItemName.text = Wizard.Data.SystemText.Get("Nt_Activity_008") + Wizard.Data.SystemText.Get(itemData.item_name);
                    string currencyThumbnail = Toolbox.ResourcesManager.GetAssetTypePath(itemData.thumbnail_path, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true);
                    TexCampItem.mainTexture = Toolbox.ResourcesManager.LoadObject(currencyThumbnail, true) as Texture;
                }
                TexCampIcon.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(ActivityInfo.camp_2_info.img_name_2, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true) as Texture;
                TxtRewardNum.text = string.Format("[e44b9a]{0}[-]", ActivityInfo.my_currency_count);
            }
        }
    }

    /*****************
     * EVENTS
     *****************/

    private void initEventListener()
    {
        // Only the centre button gets press and drag handlers. Both exchange buttons share one
        // click handler, which tells them apart by the sender.
        UIEventListener.Get(BtnClose).onClick = this.onClickClose;
        UIEventListener.Get(BtnActivityDetail).onClick = this.onClickActivityDetail;

        UIEventListener.Get(BtnChooseConfirm).onDrag = this.onDragChooseConfirm;
        UIEventListener.Get(BtnChooseConfirm).onDragEnd = this.onDragChooseConfirmEnd;
        UIEventListener.Get(BtnChooseConfirm).onPress = this.onPressChooseConfirm;

        UIEventListener.Get(BtnExchangeLeft).onClick = this.onClickActivityExchange;
        UIEventListener.Get(BtnExchangeRight).onClick = this.onClickActivityExchange;
        UIEventListener.Get(BtnJumpToBattle).onClick = this.onClickBattle;
    }

    private void onClickClose(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_CANCEL);

        UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
        // Closing returns to the MyPage main menu.
        param.MyPageMenuIndex = (int)UIEnums.MyPageMenu.Main;

        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, param);
    }

    private void onClickBattle(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
        param.MyPageMenuIndex = (int)UIEnums.MyPageMenu.Mode;

        // Runs after the MyPage view has switched: it sets the battle type to RankBattle, then
        // calls GotoRankMactch.
        param.OnFinishChangeView = () => {
            GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.RankBattle;
            MyPageMenu.Instance.GotoRankMactch();
        };
        UIManager.GetInstance().ChangeViewScene(
           UIManager.ViewScene.MyPage,
           param
        );
    }

    private void onClickActivityExchange(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        // Any sender other than BtnExchangeLeft maps to RIGHT.
        int camp = 0;
        if (btn == BtnExchangeLeft) {
            camp = (int)ActivityCamp.LEFT;
        } else {
            camp = (int)ActivityCamp.RIGHT;
        }

        // Makes a fresh copy of the template and places it in a close-only dialog with no buttons,
        // size L and panel depth 2000. Init then receives the camp, that dialog and this panel.
        NtActivityExchange dialog = Instantiate<NtActivityExchange>(ObjExchangeDialog);
        var menu = UIManager.GetInstance().CreateDialogClose();
        menu.SetButtonLayout(DialogBase.ButtonLayout.NONE);
        menu.SetTitleLabel(Wizard.Data.SystemText.Get("Nt_Activity_010"));
        menu.SetSize(DialogBase.Size.L);
        menu.SetObj(dialog.gameObject);
        menu.SetPanelDepth(2000, false);

        dialog.Init(camp, menu, this);
    }

    private void onClickActivityDetail(GameObject btn)
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        // Opens info_url on every click, whatever the saved flag says.
        UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(ActivityInfo.info_url);
    }


    /// <summary>
    /// Press sets dragging, enlarges the button to 1.1, switches the sprite, hides the arrow and
    /// centre effect, and shows the side effects. Release restores everything except the arrow and
    /// leaves dragging set; onDragChooseConfirmEnd clears it.
    /// </summary>
    private void onPressChooseConfirm(GameObject btn, bool isPress)
    {
        if (isPress)
        {
            this.dragging = true;
            SpMiddle.spriteName = "nt_event_btn_selected_on";
            BtnChooseConfirm.transform.localScale = Vector3.one * 1.1f;
            EffectCenter.SetActive(false);
            ArrowObj.SetActive(false);
            EffectLeft.SetActive(true);
            EffectRight.SetActive(true);
        }
        else
        {
            SpMiddle.spriteName = "nt_event_btn_selected_off";
            BtnChooseConfirm.transform.localScale = Vector3.one;
            EffectCenter.SetActive(true);
            EffectLeft.SetActive(false);
            EffectRight.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the button horizontally by the drag delta, then undoes the move if it passed an
    /// anchor. toLeft below zero means the button is left of the left anchor; toRight above zero
    /// means it is right of the right anchor.
    /// </summary>
    private void onDragChooseConfirm(GameObject btn, Vector2 vec)
    {
        Vector3 offset = new Vector3(vec.x, 0);
        BtnChooseConfirm.transform.localPosition = BtnChooseConfirm.transform.localPosition + offset;
        Vector3 curPosition = BtnChooseConfirm.transform.position;

        float toLeft = curPosition.x - btnPositionLeft.x;
        float toRight = curPosition.x - btnPositionRight.x;

        if (toLeft < 0 || toRight > 0)
        {
            BtnChooseConfirm.transform.localPosition = BtnChooseConfirm.transform.localPosition - offset;
        }

        Vector3 localPos = BtnChooseConfirm.transform.localPosition;
        float scale = 1.1f;
        // Within 0.2 world units of an anchor, on that anchor's side of the parent's centre, the
        // scale shrinks linearly toward 0.7. Otherwise it stays at 1.1. For example, toLeft 0.1
        // gives 0.7 + 0.4 * 0.5 = 0.9, and toLeft 0 gives 0.7.
        if (localPos.x < 0 && toLeft < 0.2f)
        {
            scale = 0.7f;
            scale = scale + 0.4f * (Mathf.Abs(toLeft) / 0.2f);
        } else if (localPos.x > 0 && toRight > -0.2f)
        {
            scale = 0.7f;
            scale = scale + 0.4f * (Mathf.Abs(toRight) / 0.2f);
        }
        BtnChooseConfirm.transform.localScale = Vector3.one * scale;

        // Scale drops below 0.8 only when the button is within 0.05 world units of an anchor.
        // There the off sprite is shown; everywhere else it is on.
        if (scale - 0.7f < 0.1f)
        {
            SpMiddle.spriteName = "nt_event_btn_selected_off";
        } else
        {
            SpMiddle.spriteName = "nt_event_btn_selected_on";
        }
    }

    /// <summary>
    /// A release within 0.2 world units of an anchor picks that camp and opens the confirmation. In
    /// every case the button then snaps back to its start position and size, and the centre effect
    /// returns.
    /// </summary>
    private void onDragChooseConfirmEnd(GameObject go)
    {
        Vector3 curPosition = go.transform.position;

        if (Vector3.Distance(this.btnPositionLeft, curPosition) < 0.2f)
        {
            this.curChoose = (int)ActivityCamp.LEFT;
            this.onChooseConfirm();
        }
        else if (Vector3.Distance(this.btnPositionRight, curPosition) < 0.2f)
        {
            this.curChoose = (int)ActivityCamp.RIGHT;
            this.onChooseConfirm();
        }

        BtnChooseConfirm.transform.position = btnPosition;
        BtnChooseConfirm.transform.localScale = Vector3.one;
        EffectCenter.SetActive(true);
        EffectLeft.SetActive(false);
        EffectRight.SetActive(false);

        // Clears dragging before the delayed arrow check. The arrow comes back after 0.2 s unless
        // a new press sets dragging again first.
        dragging = false;
        StartCoroutine(DelayResetArrow());
    }

    private bool dragging = false;
    private IEnumerator DelayResetArrow()
    {
        yield return new WaitForSeconds(0.2f);
        if (!dragging)
        {
            ArrowObj.SetActive(true);
        }
    }

    /// <summary>
    /// Opens a confirmation with the camp name inserted into the message. Only the first button's
    /// handler sends the choice, and it reads curChoose when the button is pushed, not when the
    /// dialog opens.
    /// </summary>
    private void onChooseConfirm()
    {
        if (this.curChoose != (int)ActivityCamp.NOT_CHOOSE)
        {
            string campName;
            if (this.curChoose == (int)ActivityCamp.LEFT)
            {
                campName = this.ActivityInfo.camp_1_info.camp_name;
            }
            else
            {
                campName = this.ActivityInfo.camp_2_info.camp_name;
            }

            Wizard.SystemText text = Wizard.Data.SystemText;
            DialogBase menu = UIManager.GetInstance().CreateDialogClose();
            menu.SetTitleLabel(text.Get("Nt_Activity_001") + text.Get("Nt_Activity_002"));
            menu.SetText(text.Get("Nt_Activity_003", new string[] { campName + text.Get("Nt_Activity_002") }));
            menu.AddButton(DialogBase.ButtonType.Blue, true, text.Get("Nt_Activity_005"));
            menu.AddButton(DialogBase.ButtonType.Blue, true, text.Get("Nt_Activity_004"));
            menu.SetSize(DialogBase.Size.S);
            menu.onPushButton1 = () => {
                Wizard.ActivityCheerSelectCampTask task = new Wizard.ActivityCheerSelectCampTask();
                task.SetParameter(curChoose);
                StartCoroutine(Toolbox.NetworkManager.Connect(task, (result) =>
                {
                    // Copies the choice into ActivityInfo after the server accepts it, so UpdateUI
                    // shows the exchange view for that camp.
                    this.ActivityInfo.my_camp = this.curChoose;
                    UpdateUI();
                }));
            };
        }
    }
}

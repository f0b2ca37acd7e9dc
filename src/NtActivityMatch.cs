/*
 * Drives the activity-match screen: on first start it hides the footer and runs a coroutine that
 * requests activity data, queues a background and character texture named by system text, waits
 * for the banner list, marks the view ready and builds the top bar. The shared
 * ActivityMatchTask.ActivityInfo._bannerList connects this screen to
 * NtActivityMatchBannerListWrap, whose LoadBanner waits for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XESDKUnity;
using Wizard;
using Cute;
using static Cute.Toolbox;
using ResourcesManager = Cute.ResourcesManager;
using VBlankCancel = Cute.CoroutineTask.VBlankCancel;
using EndBehaviour = Cute.CoroutineTask.EndBehaviour;
using Cute.Http;
using static Wizard.Data;


public class NtActivityMatch:UIBase
{
    public UITexture    TexBg;
    public UITexture    TexChara;
    public NtActivityMatchBannerListWrap NtActivityMatchBannerList;

    //  初期表示開始
    public override void onFirstStart()
    {
        IsShowFooterMenu = false;
        UIManager.GetInstance().ShowFooterMenu(false);

        base.onFirstStart();

        //ロードを開始
        StartCoroutine(LoadUI());
    }

    private IEnumerator LoadUI()
    {
        //API通信
        Wizard.ActivityMatchTask task = new Wizard.ActivityMatchTask();
        // Must stay before Connect: a list left over from an earlier visit would let LoadBanner go
        // ahead at once with old banners.
        Wizard.ActivityMatchTask.ActivityInfo._bannerList = null;
        yield return StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, (NTR) =>
        {
            //バナー
            string bgTxName = Wizard.Data.SystemText.Get("Nt_ActivityMatch_001");
            string charaTxName = Wizard.Data.SystemText.Get("Nt_ActivityMatch_002");
            List<string> resourcesList = new List<string>();
            string bgTexturPath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(bgTxName, ResourcesManager.AssetLoadPathType.StoryBackground, false);
            resourcesList.Add(bgTexturPath);
            string charaTexturePath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(charaTxName, ResourcesManager.AssetLoadPathType.ClassCharaBase, false);
            resourcesList.Add(charaTexturePath);

            // The load runs on UIManager and is not awaited here, so the textures can appear after
            // the banners and after OnReadyViewScene.
            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(resourcesList, () =>
            {
                // The path built with the true flag is what LoadObject reads; the false variant
                // was the key used to queue the download.
                TexBg.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(bgTxName, ResourcesManager.AssetLoadPathType.StoryBackground, true), true, false);
                TexChara.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(charaTxName, ResourcesManager.AssetLoadPathType.ClassCharaBase, true), true, false);
            }));

        }));

        //IphoneXの対応
        if (UIManager.IsIphoneX)
        {
            TexBg.width = 1800;
        }
        // banner
        yield return StartCoroutine(NtActivityMatchBannerList.LoadBanner());
        UIManager.GetInstance().OnReadyViewScene(true, null, null);

        //トップバーのボタンを設定する。
        UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
        param.MyPageMenuIndex = 0;
        param.IsCutCardMotion = true;
        param.OnFinishChangeView = () =>
        {
        };
        // The top bar is created only after the view is marked ready, with menu index 0 and an
        // empty finish callback.
        UIManager.GetInstance().CreateTopBar(this.gameObject, null, UIManager.ViewScene.MyPage, false, param);
    }
    protected override void onOpen()
    {

        base.onOpen();

    }
    //! 共通背景を使用する？
    public override bool IsUseCommonBackground()
    {
        return true;
    }
    protected override void onClose()
    {

    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}

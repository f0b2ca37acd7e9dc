/*
 * Drives a toggleable rank detail panel showing the rank icon, battle or master points, a gauge
 * toward the next rank and win counts per class. Awake sets the labels, builds eight class rows,
 * fills them and shifts the panel for special layouts. The close button calls ShowWithAnimation,
 * which refreshes the data on every opening and fades the panel in or out.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Wizard;
using Wizard.UI.Profile;

public class TopBarDetail : MonoBehaviour {

    public GameObject btnClose;

    public UITexture tx_rankIcon;

    public UILabel   label_headline_BP;
    public UILabel   label_BP;

    public UISprite sprite_BPGauge;

    public UILabel   label_headline_nextBP;
    public UILabel   label_nextBP;

    public UILabel   label_headline_winNum;
    public UILabel   label_winNum;

    public GameObject partsWinNumItem;
    public GameObject obj_itemListRoot;

    public GameObject obj_parent;

    bool isShow;

    void Awake() {

        init();
    }

    void Start() {

    }

    void init() {

        SystemText sysTxt = Data.SystemText;
        label_headline_BP.text  = sysTxt.Get( "Profile_0010" );
        label_headline_winNum.text = sysTxt.Get( "Profile_0027" );
        label_headline_nextBP.text = sysTxt.Get( "Profile_0011" );

        initEventListener();
        initItemList();
        updateUI();
        // The special-match offset takes precedence over the IsIphoneX one; either case only moves
        // the panel's x position.
        if (UIManager.IsSpecialMatch())
        {
            transform.localPosition = new Vector3(-450, this.transform.localPosition.y, this.transform.localPosition.z);
        }
        else if (UIManager.IsIphoneX)
        {
            transform.localPosition = new Vector3(-500, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }

    void initEventListener() {

        UIEventListener.Get( btnClose ).onClick =
            ( go ) => {
                ShowWithAnimation();
            };
    }

    /// <summary>
    /// Every existing child is hidden first. Rows 1 to 8 then reuse the child with the same index
    /// or add a new one from partsWinNumItem, so child 0 stays hidden. The index is also the class
    /// key and, in two-digit form, part of the sprite names, so 3 gives profile_time_use_03.
    /// </summary>
    void initItemList() {

        GameObject root = obj_itemListRoot;

        int cnt = obj_itemListRoot.transform.childCount;
        for ( int i = 0; i < cnt; i++ ) {
            obj_itemListRoot.transform.GetChild(i).gameObject.SetActive( false );
        }

        for ( int i = 1; i < 9; i++ ) {

            GameObject item;
            if ( i < cnt ) {
                item = obj_itemListRoot.transform.GetChild(i).gameObject;
            } else {
                item = NGUITools.AddChild( root, partsWinNumItem );
            }

            ClassWinNumItem winNumItem = item.GetComponent<ClassWinNumItem>();
            winNumItem.gameObject.SetActive(true);
            _itemDict.Add( i, winNumItem );

            winNumItem.name = "Class_" + i.ToString()+ "(Clone)";

            winNumItem.SetSprite( "profile_time_use_" + i.ToString("00") );

		    winNumItem.SetSpriteBar( "gauge_rank_use_time_" + i.ToString("00") );
        }
    }

    void updateUI() {

        // ランク画像
        PlayerStaticData.AttachUserRankTexture( tx_rankIcon, PlayerStaticData.RankTexSize.L );

        // 対戦ポイント or 重大ルールポイント、 ランクゲージ
        Format highFmt = PlayerStaticData.HighRankFormat();
        int nextRankPt   = PlayerStaticData.UserNextRankExp( highFmt );

        if ( PlayerStaticData.IsMasterRank( highFmt )) {
            label_BP.text = PlayerStaticData.UserMasterPoint(highFmt).ToString();
            label_headline_BP.text = Data.SystemText.Get("Nt_MyPage_002");
        }
        else {
            label_BP.text = PlayerStaticData.UserBattlePoint(highFmt).ToString();
            label_headline_BP.text = Data.SystemText.Get("Nt_MyPage_001");
        }

        if ( PlayerStaticData.IsMaxRank( highFmt )) {
            sprite_BPGauge.fillAmount = 1;
            label_headline_nextBP.gameObject.SetActive(false);
            label_nextBP.text = "";
        }
        else {
            label_headline_nextBP.gameObject.SetActive(true);
            int point = PlayerStaticData.UserBattlePointEachRank(highFmt);
            // The gauge shows the share of the current rank span already earned: 300 points with
            // 200 still needed gives 300 / 500 = 0.6.
            sprite_BPGauge.fillAmount = (float)point/(float)(point+nextRankPt);
            label_nextBP.text         = nextRankPt.ToString();
        }

        updateItemList();
    }

    void updateItemList() {

        IDictionary<int, ClassCharaPrm > dict = GameMgr.GetIns().GetDataMgr().GetClassPrmDictionary();

        // Starting at 1 keeps the division below from dividing by zero when no class has any wins.
        // Each key in _itemDict must exist in the class dictionary, or the lookup throws.
        int maxValue = 1;
        foreach ( int key in _itemDict.Keys ) {
            maxValue = Mathf.Max( maxValue, dict[key].GetClassCharaWin() );
        }

        int total = 0;
        foreach ( int key in _itemDict.Keys ) {
            ClassWinNumItem item = _itemDict[key];
            int win = dict[key].GetClassCharaWin();
            total += win;

            item.SetWinNumLabel ( win );
            // Bars are relative to the class with the most wins: with 10 and 5 wins they fill 1.0
            // and 0.5.
            item.SetWinNumBar ( (float)win / maxValue );
        }

        label_winNum.text = total.ToString();
    }

    /// <summary>
    /// Keyed 1 to 8 by initItemList. Add throws on a duplicate key, so the rows can be built only
    /// once.
    /// </summary>
    private Dictionary<int, ClassWinNumItem> _itemDict = new Dictionary<int, ClassWinNumItem>();

    public void SetActive( bool isActive ) {
        obj_parent.SetActive( isActive );
        btnClose.SetActive(isActive);
    }

    /// <summary>
    /// Each call flips isShow. Opening resets alpha to 0, refreshes the data and activates the
    /// panel before fading to 1. Closing starts from alpha 1, fades to 0 and deactivates the panel
    /// only when the tween finishes. The finish callback reads isShow when it runs, so a toggle
    /// during the 0.1 second fade decides the final state.
    /// </summary>
    public void ShowWithAnimation() {

        isShow = !isShow;
        int eValue = 1;

        if ( isShow ) {
            obj_parent.GetComponent<UISprite>().alpha = 0;
            updateUI();
            SetActive( isShow );
        } else {
            obj_parent.GetComponent<UISprite>().alpha = 1;
            eValue = 0;
        }

        TweenAlpha.Begin ( obj_parent, 0.1f, eValue )
            .SetOnFinished( () => {
                SetActive( isShow );
            } );
    }
}

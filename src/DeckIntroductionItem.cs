/*
 * Fills one deck introduction entry from an IntroductionData and passes that data back when the
 * entry is clicked. Initialize takes the deck's format behaviour, which sets the format icon, the
 * deck name width, whether the class parts are shown and which card master the cost curve uses. It
 * then counts the deck's cards by type, draws the cost curve, rewires the button and loads the top
 * card's header texture. Start adds a press listener that runs the scale animation. A click plays
 * a sound and then hands the stored _data to OnClick, so Initialize must run before the first
 * click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;
using Cute;
using static Cute.Toolbox;

/// <summary>
/// アイテム個別UI
/// </summary>
public class DeckIntroductionItem : MonoBehaviour {

    #region 定数

    /// <summary>デッキ名の最大幅</summary>
    const int WIDTH_DECK_NAME_LABEL_NORMAL = 284;

    /// <summary>デッキ名の最大幅(サブクラス使用時)</summary>
    const int WIDTH_DECK_NAME_LABEL_USE_SUBCLASS = 242;
 
    #endregion

    #region フィールド

    /// <summary>コストカーブ</summary>
    [SerializeField]
    private CostCurveUI _costCurve;

    /// <summary>デッキ名</summary>
    [SerializeField]
    private UILabel _deckName;

    /// <summary>フォーマットアイコン</summary>
    [SerializeField]
    private UISprite _formatIcon;

    /// <summary>クラス情報</summary>
    [SerializeField]
    private ClassInfoParts _classInfoParts;

    /// <summary>プレイヤー名</summary>
    [SerializeField]
    private UILabel _playerName;

    /// <summary>デッキ詳細</summary>
    [SerializeField]
    private UILabel _deckDetail;

    /// <summary>フォロワー数</summary>
    [SerializeField]
    private UILabel _followerCount;

    /// <summary>アミュレット数</summary>
    [SerializeField]
    private UILabel _amuletCount;

    /// <summary>スペル数</summary>
    [SerializeField]
    private UILabel _spellCount;

    /// <summary>カード画像</summary>
    [SerializeField]
    private UITexture _cardTexture;

    /// <summary>デッキ選択ボタン</summary>
    [SerializeField]
    private UIButton _button;

    /// <summary>選択ボタンの拡大アニメーション</summary>
    [SerializeField]
    private TweenScale _buttonAnimationTween;

    /// <summary>デッキデータ</summary>
    DeckIntroductionTask.IntroductionData _data = null;

    #endregion

    #region プロパティ
    /// <summary>ボタンを押した際のハンドラ</summary>
    public Action<DeckIntroductionTask.IntroductionData> OnClick { get; set; }

    #endregion

    #region public

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize(DeckIntroductionTask.IntroductionData data) {

        var formatBehavior = FormatBehaviorManager.GetDefaultBehaviour(data.Deck.Format);
        _data = data;

        _playerName.text = data.PlayerName;
        _deckDetail.text = data.Detail;
        _formatIcon.spriteName = formatBehavior.SmallIconSpriteName;
        _deckName.text = data.Deck.GetDeckName();
        // With class parts shown, the name label shrinks from 284 to 242 so the name does not run
        // into them.
        _deckName.width = (formatBehavior.UseSubClass) ? WIDTH_DECK_NAME_LABEL_USE_SUBCLASS : WIDTH_DECK_NAME_LABEL_NORMAL;

        // Visibility is set on every call, not only in the branch, so an entry reused for a
        // non-subclass deck hides parts left from an earlier deck.
        _classInfoParts.gameObject.SetActive(formatBehavior.UseSubClass);
        if (formatBehavior.UseSubClass) {
            _classInfoParts.InitByCharaPrm(GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(data.Deck.GetDeckClassID()));
            // The subclass id is cast straight to ClanType, so the two must use the same
            // numbering.
            _classInfoParts.SetSubClass((CardBasePrm.ClanType)data.Deck.GetDeckSubClassID());
        }


        int f = 0, s = 0, a = 0;
        GetCardCountEachType(data.Deck, out f, out s, out a);

        _followerCount.text = f.ToString();
        _spellCount.text = s.ToString();
        _amuletCount.text = a.ToString();

        // Initialize comes before Refresh so the curve knows its card master. Refresh gets the
        // full id list, so each copy of a card is counted.
        _costCurve.Initialize(formatBehavior.CardMasterId);
        _costCurve.Refresh(data.Deck.GetCardIdList().ToArray());

        // Clearing first keeps repeated Initialize calls from stacking delegates, so one click
        // gives one sound and one OnClick call.
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(() => OnClickButton()));

        string path = GetBattleLogTexturePath(data.TopCardId);
        _cardTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(path);
    }

    /// <summary>
    /// スタート
    /// </summary>
    void Start()
    {
        // The listener is added once in Start, not in Initialize, so reinitialising an entry does
        // not add more press handlers.
        UIEventListener.Get(_button.gameObject)
            .onPress += (g, b) =>
            {
                StartCoroutine(this.ButtonAnimation());
            };
    }

    /// <summary>
    /// ボタン用のアニメション
    /// </summary>
    IEnumerator ButtonAnimation()
    {
        // The collider size is divided by the tween's target scale while the tween plays forward.
        // For example, a width of 200 with to.x of 1.25 becomes 160. The original size is restored
        // when the tween reverses.
        var btn    = _button.GetComponent<BoxCollider>();
        var scale  = this._buttonAnimationTween.to;
        var orgSize = btn.size;
        var newSize = new Vector3(
            btn.size.x / scale.x,
            btn.size.y / scale.y,
            btn.size.z / scale.z);

        if( !this._buttonAnimationTween ) {
            yield break;
        }
        this._buttonAnimationTween.PlayForward();
        btn.size = newSize;

        // Polls the left mouse button once per frame, so the shrink back waits until the button is
        // released, even if the pointer has left the button.
        while (Input.GetMouseButton(0)) {
            yield return null;
        }

        this._buttonAnimationTween.PlayReverse();
        btn.size = orgSize;
    }


    /// <summary>
    /// カード素材ファイルへのパスを取得
    /// </summary>
    public static string GetCardMaterialPath(int cardId)
    {
        CardMaster cm = CardMaster.GetInstance();
        CardParameter basic_data = cm.GetCardParameterFromId(cardId);
        CardParameter normal_data = cm.GetCardParameterFromId(basic_data.NormalCardId);
        Cute.ResourcesManager.AssetLoadPathType cardMaterialPath = Cute.ResourcesManager.AssetLoadPathType.UnitCardMaterial;
        // Non-follower cards use the spell material path unless their base card passes the
        // mutation check. In every case the file name is the resource id of the card's normal
        // version.
        if ((cm.GetCardParameterFromId(cardId).CharType != CardBasePrm.CharaType.NORMAL) && (!CardMaster.IsMutationCardCheck(cm.GetCardParameterFromId(cardId).BaseCardId)))
        {
            cardMaterialPath = Cute.ResourcesManager.AssetLoadPathType.SpellCardMaterial;
        }
        return Cute.Toolbox.ResourcesManager.GetAssetTypePath(normal_data.ResourceCardId.ToString(),
            cardMaterialPath, false);
    }

    /// <summary>
    /// カード素材ファイルへのパスを取得
    /// </summary>
    static private string GetBattleLogTexturePath(int cardId)
    {
        CardMaster cm = CardMaster.GetInstance();

        // フォロワーと進化前フォロワー、疑似トークンはフォロワー側
        // フォロワーのカードはマテリアルを使わない
        Cute.ResourcesManager.AssetLoadPathType cardLogPath = Cute.ResourcesManager.AssetLoadPathType.UnitHeader;
        // The name is the card's resource id with "0" appended.
        string matname = cm.GetCardParameterFromId(cardId).ResourceCardId.ToString() + "0";
        // Followers and cards whose base card passes the mutation check use UnitHeader, and all
        // others use OtherHeader, so the default set above is always overwritten.
        if ((cm.GetCardParameterFromId(cardId).CharType == CardBasePrm.CharaType.NORMAL) || (CardMaster.IsMutationCardCheck(cm.GetCardParameterFromId(cardId).BaseCardId)))
        {
            cardLogPath = Cute.ResourcesManager.AssetLoadPathType.UnitHeader;
        }
        else
        {
            cardLogPath = Cute.ResourcesManager.AssetLoadPathType.OtherHeader;
        }
        return Cute.Toolbox.ResourcesManager.GetAssetTypePath(matname, cardLogPath, true);
    }

    #endregion


    #region private

    /// <summary>
    /// カードの種別ごとの枚数を取得
    /// </summary>
    private void GetCardCountEachType(DeckData deck,
                                      out int followerCount,
                                      out int spellCount,
                                      out int amuletCount)
    {
        CardMaster cardMaster = CardMaster.GetInstance();

        //カード枚数
        int iFolCount = 0;
        int iSpellCount = 0;
        int iFldCount = 0;

        // Each id in the list counts once, so duplicate copies add up. Types other than NORMAL,
        // SPELL, FIELD and CHANT_FIELD are not counted, so the three totals can add up to less
        // than the deck size.
        foreach (int cardId in deck.GetCardIdList()) {
            CardBasePrm prm = cardMaster.GetCardParameterFromId(cardId);
            if (prm.CharType == CardBasePrm.CharaType.NORMAL)
                ++iFolCount;
            else if (prm.CharType == CardBasePrm.CharaType.SPELL)
                ++iSpellCount;
            else if (prm.CharType == CardBasePrm.CharaType.FIELD || prm.CharType == CardBasePrm.CharaType.CHANT_FIELD)
                ++iFldCount;
        }

        followerCount = iFolCount;
        spellCount = iSpellCount;
        amuletCount = iFldCount;
    }


    /// <summary>
    /// ボタンを押した際の処理
    /// </summary>
    private void OnClickButton() {
        // The decide sound plays before the handler runs, so it is heard even if the handler opens
        // another screen.
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        OnClick.Call(_data);
    }
    #endregion

}

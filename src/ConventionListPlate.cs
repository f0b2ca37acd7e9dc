/*
 * Shows one selectable convention entry. Initialize stores the ConventionInfo, shows its name, and
 * either hides the deck deadline and uses the competition sprite once the game has started, or
 * shows the deadline with the deck-entry sprite. A click plays a sound and passes the stored
 * ConventionInfo to OnSelect.
 */
using Cute;
using static Wizard.Data;
using UnityEngine;

public class ConventionListPlate : MonoBehaviour
{
    private const string DECK_ENTRY_SPRITE = "btn_decklogin";
    private const string GAME_START_SPRITE = "btn_competition";

    [SerializeField]
    private UIButton _button;
    [SerializeField]
    private UILabel _conventionName;
    [SerializeField]
    private UILabel _deckSetTimeLimit;

    private ConventionInfo _conventionInfo;

    public System.Action<ConventionInfo> OnSelect
    {
        get;
        set;
    }

    private void Start()
    {
        // The click listener is added in Start, so Initialize may run before or after it.
        _button.onClick.Add(new EventDelegate(() => { OnClickConvention(); }));
    }

    public void Initialize(ConventionInfo convention)
    {
        _conventionInfo = convention;

        _conventionName.text = convention.Name;
        // Started conventions return early, leaving the deadline label hidden.
        if (convention.Status == ConventionInfo.ConventionStatus.GameStart)
        {
            _deckSetTimeLimit.gameObject.SetActive(false);
            _button.normalSprite = GAME_START_SPRITE;
            return;
        }
        
        _deckSetTimeLimit.gameObject.SetActive(true);
        _deckSetTimeLimit.text = SystemText.Get("Arena_0126", convention.DeckEntryLimitText);
        _button.normalSprite = DECK_ENTRY_SPRITE;
    }

    public void FadeOutHide()
    {
        FadeUtility.FadeOutObjectAndNonActive(_button.gameObject);
        // Disabling the button component stops further clicks on the fading plate.
        _button.enabled = false;
    }

    private void OnClickConvention()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

        OnSelect.Call(_conventionInfo);
    }
}

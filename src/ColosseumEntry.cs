/*
 * Drives the colosseum entry panel. It fills the entry button, format, period and status labels
 * from Data.ArenaData.ColosseumData, and carries a paid, free or resumed entry through to deck
 * selection and deck registration. Awake runs the base setup, which stores Init, Resume and IsJoin
 * as delegates on the base class. After an entry succeeds, EntryTaskSuccess handles two-pick rules
 * differently: it jumps straight to the colosseum scene. For other rules it loads decks and offers
 * a deck list, with HOF and WindFall using their own lists. It then confirms the chosen deck and
 * registers it with a network task before changing scene. All entry state is read from and written
 * to the shared colosseum data, not kept in this component.
 */
using Cute;
using static Cute.Toolbox;
using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

public class ColosseumEntry : ArenaEntryBase {
  /// <summary>
  /// Prefab handed to the colosseum data to build the detail dialog once the detail request has
  /// succeeded.
  /// </summary>
  [SerializeField]
  private GameObject _detailPrefab;
  /// <summary>
  /// Only its colosseum card panel is used here, refreshed after a free entry has been spent.
  /// </summary>
  [SerializeField]
  private MyPageItemArena _myPageItemArena;
  [SerializeField]
  private GameObject _costRoot;
  [SerializeField]
  private GameObject _entryStatusRoot;
  [SerializeField]
  private UILabel _entryStatusLabel;
  [SerializeField]
  private UIButton _entryButton;
  [SerializeField]
  private UILabel _formatLabel;
  [SerializeField]
  private UILabel _periodLabel;
  [SerializeField]
  private UILabel _ownStatusLabel;
  [SerializeField]
  private UILabel _retryNumberLabel;
  [SerializeField]
  public GameObject _freeEntryIcon;
  /// <summary>
  /// NGUI colour tag put in front of highlighted text; every use closes it with "[-]".
  /// </summary>
  private string ORANGE_COLOR_CODE = "[fcd24a]";
  /// <summary>
  /// Vertical positions for the format label: 49 when the own-status line has text so both fit, 14
  /// when that line is empty.
  /// </summary>
  private int FORMAT_LABEL_UP_Y = 49;
  private int FORMAT_LABEL_CENTER_Y = 14;
  /// <summary>
  /// Resources path of the deck confirmation prefab, loaded only when the current round belongs to
  /// the final stage.
  /// </summary>
  private string DECK_DECISION_COLOSSEUM_FINAL_PATH = "UI/DeckList/DeckDecisionColosseumFinal";

  /// <summary>
  /// Runs the base setup with the cost root as soon as the object wakes, so the delegates below are
  /// assigned from the start.
  /// </summary>
  private void Awake() {
    this.EntryBaseInit(this._costRoot);
  }

  /// <summary>
  /// Base setup runs first, then the dialog title is set and Resume, IsJoin and Init are stored as
  /// the base class delegates.
  /// </summary>
  protected override void EntryBaseInit(GameObject costRootObject) {
    base.EntryBaseInit(costRootObject);
    SystemText systemText = Data.SystemText;
    this._entryDialogTitleText = systemText.Get("Colosseum_0003");
    this._resumeFunc = this.Resume;
    this._isJoinFunc = new Func<bool>(this.IsJoin);
    this._initFunc = this.Init;
  }

  /// <summary>
  /// The free-entry delegate is assigned only while the colosseum data reports a free entry.
  /// </summary>
  private void Init() {
    if (Data.ArenaData.ColosseumData.IsFreeEntry) {
      this._isFreeEntry = true;
      this._freeeEntryFunc = this.FreeEntry;
    } else {
      this._isFreeEntry = false;
    }
    this.EntryStatusLabelInit();
    // The button greys out when isEntryPossible is false. The same test picks the caption, so the
    // free-entry caption shows only while entry is possible.
    UIManager.SetObjectToGrey(this._entryButton.gameObject, !this.isEntryPossible(), null, true);
    UILabel componentInChildren = this._entryButton.GetComponentInChildren<UILabel>();
    if (this.isEntryPossible() && this._isFreeEntry) {
      componentInChildren.text = Data.SystemText.Get("Colosseum_0103");
    } else {
      componentInChildren.text = Data.SystemText.Get("Arena_0034");
    }
  }

  protected override void EntryDialogCreate(GameObject inDialogObject) {
    inDialogObject.AddComponent<ColosseumEntryDialog>().ColosseumEntryClass = this;
  }

  /// <summary>
  /// Continues an entry that already exists. With a deck registered it opens the colosseum scene.
  /// Otherwise it replays the success path, which reopens deck selection, or opens the scene for
  /// two-pick rules.
  /// </summary>
  private void Resume() {
    if (Data.ArenaData.ColosseumData.IsDeckEntry) {
      UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Colosseum);
    } else {
      this.EntryTaskSuccess(NetworkTask.ResultCode.Success);
    }
  }

  private bool IsJoin() {
    return Data.ArenaData.ColosseumData.isJoin;
  }

  public void OnClickDetailButton() {
    GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
    this.OpenDetail();
  }

  /// <summary>
  /// Sends the entry request with the Free pay type; FreeEntryTaskSuccess continues when it
  /// completes.
  /// </summary>
  private void FreeEntry() {
    ColosseumEntryTask task = new ColosseumEntryTask();
    task.SetParameter(ArenaData.eARENA_PAY.Free);
    this.StartCoroutine(Toolbox.NetworkManager.Connect(task, this.FreeEntryTaskSuccess, null, null, true, false, true, true));
  }

  private void FreeEntryTaskSuccess(NetworkTask.ResultCode inResult) {
    this.EntryTaskSuccess(inResult);
    // Cleared after the shared success path has run; the my-page card panel is then refreshed
    // against the updated flag.
    Data.ArenaData.ColosseumData.IsFreeEntry = false;
    this._myPageItemArena._colosseumCardPanel.GetComponent<ColosseumCardPanel>().NowUpdate();
  }

  /// <summary>
  /// Shared continuation after a paid, free or resumed entry, and it marks the player as joined.
  /// Two-pick rules set their battle type, use Format.Max and open the colosseum scene at once.
  /// Other rules fetch the player's decks for the event's deck format and open deck selection when
  /// that request returns.
  /// </summary>
  public void EntryTaskSuccess(NetworkTask.ResultCode inResult) {
    Data.ArenaData.ColosseumData.isJoin = true;
    if (Data.ArenaData.ColosseumData.IsTwoPickRule) {
      GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.ColosseumTwoPick;
      Data.CurrentFormat = Format.Max;
      UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Colosseum);
    } else {
      this.UpdateEntryResumeButton();
      GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.ColosseumNormal;
      Data.CurrentFormat = Data.ArenaData.ColosseumData.DeckFormat;
      DeckInfoTask task = new DeckInfoTask(false);
      task.SetParameter(Data.ArenaData.ColosseumData.DeckFormat);
      // Runs when the deck request completes; HOF and WindFall rules take over here and the
      // standard list is not shown.
      UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result => {
        DeckSelectUI.ntIsColosseum = true;
        if (this.RunSpecialDeckSelectEntry()) {
          return;
        }
        // The deck list may offer decks holding unowned cards only when the event allows them.
        DeckSelectUI.InitOptions initOptions = new DeckSelectUI.InitOptions() {
          CanUseNonPossessionCard = Data.ArenaData.ColosseumData.CanUseNonPossessionCard
        };
        DeckSelectUIDialog.Create(Data.SystemText.Get("Battle_0488"), task.DeckGroupListData, Data.ArenaData.ColosseumData.DeckFormat, DeckSelectUIDialog.eFormatChangeUIType.SingleFormat, true, (dialogDeckList, deck) => {
          this.CreateDeckSelectConfirmDialog(dialogDeckList, deck);
        }, initOptions, false);
      }, null, null, true, false, true, true));
    }
    // Runs for both branches right after the request is started, without waiting for its result.
    this.HeadLineObject.GetComponent<ColosseumHeadLine>().UpdateHeadLine();
  }

  /// <summary>
  /// Returns true when the rule has its own deck source. For HOF or WindFall it sets that battle
  /// type, requests the rule's deck list and shows it as one custom group in Format.Max. Any other
  /// rule returns false so the caller shows the normal list. The battle type set here later makes
  /// CreateDeckSelectConfirmDialog stop before the normal-rule layout.
  /// </summary>
  private bool RunSpecialDeckSelectEntry() {
    if (Data.ArenaData.ColosseumData.Rule == ArenaColosseum.eRule.HOF) {
      GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.ColosseumHof;
      ColosseumHOFDeckInfoTask task = new ColosseumHOFDeckInfoTask();
      UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result => {
        List<DeckGroup> deckGroupList = new List<DeckGroup>();
        deckGroupList.Add(new DeckGroup(task.DeckList, Format.Max, DeckAttributeType.CustomDeck));
        DeckSelectUIDialog.Create(Data.SystemText.Get("Colosseum_0109"), new DeckGroupListData(deckGroupList), Format.Max, DeckSelectUIDialog.eFormatChangeUIType.SingleFormat, false, (dialogDeckList, deck) => this.CreateDeckSelectConfirmDialog(dialogDeckList, deck), null, false);
      }, null, null, true, false, true, true));
      return true;
    }
    if (Data.ArenaData.ColosseumData.Rule != ArenaColosseum.eRule.WindFall) {
      return false;
    }
    GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.ColosseumWindFall;
    ColosseumWindFallDeckInfoTask task1 = new ColosseumWindFallDeckInfoTask();
    UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task1, result => {
      List<DeckGroup> deckGroupList = new List<DeckGroup>();
      deckGroupList.Add(new DeckGroup(task1.DeckList, Format.Max, DeckAttributeType.CustomDeck));
      DeckSelectUIDialog.Create(Data.SystemText.Get("Colosseum_0117"), new DeckGroupListData(deckGroupList), Format.Max, DeckSelectUIDialog.eFormatChangeUIType.SingleFormat, false, (dialogDeckList, deck) => this.CreateDeckSelectConfirmDialog(dialogDeckList, deck), null, false);
    }, null, null, true, false, true, true));
    return true;
  }

  /// <summary>
  /// A deck failing IsUsable, checked with the unowned-card allowance, gets the incomplete-deck
  /// dialog with no confirm path. A usable deck gets a confirm dialog whose accept action registers
  /// it through DeckSetAndMoveColosseum.
  /// </summary>
  private void CreateDeckSelectConfirmDialog(DialogBase dialogDeckList, DeckData deck) {
    if (!deck.IsUsable(Data.ArenaData.ColosseumData.CanUseNonPossessionCard)) {
      InCompleteDeckDecideDialog.Create(dialogDeckList, deck, null, false, null);
    } else {
      CompleteDeckDecideDialog dialog = CompleteDeckDecideDialog.CreateForSingleDeck(dialogDeckList, deck, true, () => {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        this.DeckSetAndMoveColosseum(deck);
      }, null);
      // Card detail views opened from this dialog hide the flavour text, voice and evolution
      // buttons.
      dialog.DecisionUI.CardDetailCustomize = detailUI => {
        detailUI.IsShowFlavorTextButton = false;
        detailUI.IsShowVoiceButton = false;
        detailUI.IsShowEvolutionButton = false;
      };
      // Special deck-select rules turn sharing off; the card limit is overridden only when the
      // event changes the deck size.
      dialog.DecisionUI.CardListCustomize = cardList => {
        if (Data.ArenaData.ColosseumData.IsSpecialDeckSelectRule) {
          cardList.SetShareButtonUse(false);
        }
        if (!Data.ArenaData.ColosseumData.IsDeckMaxNumberChange) {
          return;
        }
        cardList.SetMaxCardNum(Data.ArenaData.ColosseumData.DeckMaxNumber);
      };
      // HOF decks come from their own list, and the QR code option is turned off for them.
      if (Data.ArenaData.ColosseumData.Rule == ArenaColosseum.eRule.HOF) {
        dialog.DecisionUI.IsCanShowQRCode = false;
      }
      // Only the normal rule continues past here; HOF and WindFall set their own battle types
      // before this dialog opens.
      if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.ColosseumNormal) {
        return;
      }
      // The standard decision UI is made fully transparent, and the dialog body set below is shown
      // in its place.
      dialog.DecisionUI.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
      if (Data.ArenaData.ColosseumData.GetStageNoFromRoundId(Data.ArenaData.ColosseumData.Round) == ArenaColosseum.eStageNo.FinalStage) {
        // In the final stage the deck appears in a dedicated prefab set as the dialog body, and
        // the decision UI is moved under that prefab's parent.
        DeckDecisionColosseum deckDecisionColosseum = UnityEngine.Object.Instantiate<DeckDecisionColosseum>(Cute.Toolbox.ResourcesManager.LoadObject<DeckDecisionColosseum>(this.DECK_DECISION_COLOSSEUM_FINAL_PATH, false, false));
        dialog.Dialog.SetObj(deckDecisionColosseum.gameObject);
        deckDecisionColosseum.Init(deck);
        dialog.DecisionUI.transform.SetParent(deckDecisionColosseum.transform.parent.transform);
      } else {
        // Other stages show the deck name text and a second message, separated by a blank line.
        string str = Data.SystemText.Get("Card_0006", new string[1] {
          deck.GetDeckName()
        });
        string text = str + "\n\n" + Data.SystemText.Get("Colosseum_0081");
        dialog.Dialog.SetText(text);
      }
    }
  }

  /// <summary>
  /// Replaces the registered deck list with the single chosen deck. It then sends the registration
  /// task for the current rule and opens the colosseum scene when that completes.
  /// </summary>
  private void DeckSetAndMoveColosseum(DeckData inDeckData) {
    Data.ArenaData.ColosseumData.DeckList.Clear();
    Data.ArenaData.ColosseumData.DeckList.Add(inDeckData);
    // Special rules draw decks from their own lists, so the last selected deck is saved only for
    // other rules.
    if (!Data.ArenaData.ColosseumData.IsSpecialDeckSelectRule) {
      DeckListUtility.SaveLastSelectDeck(inDeckData.GetDeckID(), false, false, Data.ArenaData.ColosseumData.DeckFormat);
    }
    // The published preference is read only in the final stage and sent only by the normal-rule
    // task; otherwise false is used.
    bool inPublishedSetting = false;
    if (Data.ArenaData.ColosseumData.GetStageNoFromRoundId(Data.ArenaData.ColosseumData.Round) == ArenaColosseum.eStageNo.FinalStage) {
      inPublishedSetting = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.COLOSSEUM_PUBLISHED_SETTING);
    }
    BaseTask task = null;
    if (Data.ArenaData.ColosseumData.Rule == ArenaColosseum.eRule.HOF) {
      ColosseumDeckEntryHOFTask to = new ColosseumDeckEntryHOFTask();
      to.SetParameter(Data.ArenaData.ColosseumData.DeckList);
      task = (BaseTask) to;
    } else if (Data.ArenaData.ColosseumData.Rule == ArenaColosseum.eRule.WindFall) {
      ColosseumWindFallDeckEntry to = new ColosseumWindFallDeckEntry();
      to.SetParameter(Data.ArenaData.ColosseumData.DeckList);
      task = (BaseTask) to;
    } else {
      ColosseumDeckEntryTask to = new ColosseumDeckEntryTask();
      to.SetParameter(Data.ArenaData.ColosseumData.DeckList, inPublishedSetting);
      task = (BaseTask) to;
    }
    // The scene change sits in the completion callback and does not look at resultCode.
    UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, resultCode => {
      UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Colosseum);
    }, null, null, true, false, true, true));
  }

  /// <summary>
  /// Fetches colosseum details first; DetailTaskSuccess then builds the dialog from the fetched
  /// data.
  /// </summary>
  public void OpenDetail() {
    ColosseumDetailTask task = new ColosseumDetailTask();
    UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, this.DetailTaskSuccess, null, null, true, false, true, true));
  }

  private void DetailTaskSuccess(NetworkTask.ResultCode inResultCode) {
    Data.ArenaData.ColosseumData.CreateDetailDialog(this._detailPrefab);
  }

  /// <summary>
  /// Entry is open whenever the player may retry and has neither cleared nor used the final round
  /// try; in every other case it follows isJoin. Example: IsRetry true, IsClear false and
  /// IsFinalRoundTry false give true even if isJoin is false. With IsClear true the result equals
  /// isJoin.
  /// </summary>
  private bool isEntryPossible() {
    ArenaColosseum colosseumData = Data.ArenaData.ColosseumData;
    if (!colosseumData.IsRetry || colosseumData.IsClear || colosseumData.IsFinalRoundTry) {
      return colosseumData.isJoin;
    }
    return true;
  }

  /// <summary>
  /// Fills the format, period and own-status labels first, then the entry status, cost visibility
  /// and retry labels.
  /// </summary>
  protected void EntryStatusLabelInit() {
    this.InfoTextUpdate();
    this.EntryTextUpdate();
  }

  /// <summary>
  /// Shows a small OK-only dialog with a message chosen by whether the rule is two-pick. It then
  /// clears IsDeckDeleted so the same deletion is not reported twice.
  /// </summary>
  private void ColosseumDeckDeletedDialogMessageReceiver() {
    DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
    dialog.SetSize(DialogBase.Size.S);
    if (Data.ArenaData.ColosseumData.IsTwoPickRule) {
      dialog.SetText(Data.SystemText.Get("Colosseum_0102"));
    } else {
      dialog.SetText(Data.SystemText.Get("Error_4403"));
    }
    dialog.SetTitleLabel(Data.SystemText.Get("Common_0021"));
    dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
    Data.ArenaData.ColosseumData.IsDeckDeleted = false;
  }

  /// <summary>
  /// The format line comes from the rule: two-pick, chaos, HOF and WindFall use fixed text, and any
  /// other rule prefixes the deck format's name. The period line shows only the round time during a
  /// round period, otherwise stage text followed by the time. The own-status line depends on stage
  /// and on the current or next round, and stays empty when no case matches.
  /// </summary>
  private void InfoTextUpdate() {
    ArenaColosseum colosseumData = Data.ArenaData.ColosseumData;
    SystemText systemText = Data.SystemText;
    string inFormatName;
    switch (colosseumData.Rule) {
      case ArenaColosseum.eRule.TwoPick:
        inFormatName = systemText.Get("Colosseum_0105") + " " + systemText.Get("Colosseum_0093");
        break;
      case ArenaColosseum.eRule.TwoPickChaos:
        inFormatName = systemText.Get("Chaos_FormatName");
        break;
      case ArenaColosseum.eRule.HOF:
        inFormatName = systemText.Get("Colosseum_0108");
        break;
      case ArenaColosseum.eRule.WindFall:
        inFormatName = systemText.Get("Colosseum_0116");
        break;
      default:
        inFormatName = UIUtil.GetFormatName(colosseumData.DeckFormat) + systemText.Get("Colosseum_0093");
        break;
    }
    this._formatLabel.text = systemText.Get("Colosseum_0054", new string[1] {
      inFormatName
    });
    if (colosseumData.IsRoundPeriod) {
      this._periodLabel.text = colosseumData.NowRoundTimeText;
    } else {
      string text;
      // For non-final stages the integer value of StageNo is inserted as the stage number.
      text = colosseumData.StageNo != ArenaColosseum.eStageNo.FinalStage ? systemText.Get("Colosseum_0007", new string[1] {
        ((int) colosseumData.StageNo).ToString()
      }) : systemText.Get("Colosseum_0008");
      this._periodLabel.text = text + systemText.Get("Colosseum_0101") + colosseumData.NowRoundTimeText;
    }
    this._ownStatusLabel.text = string.Empty;
    if (colosseumData.StageNo == ArenaColosseum.eStageNo.Stage1) {
      if (colosseumData.NextRound == ArenaColosseum.eRound.Round2A || colosseumData.NextRound == ArenaColosseum.eRound.Round2B) {
        this._ownStatusLabel.text = systemText.Get("Colosseum_0048", new string[1] {
          colosseumData.GetGroupText(colosseumData.NextRound)
        });
      }
    } else if (colosseumData.StageNo == ArenaColosseum.eStageNo.Stage2) {
      string str1 = string.Empty;
      string str2 = string.Empty;
      if (colosseumData.IsRoundPeriod) {
        if (colosseumData.Round == ArenaColosseum.eRound.Round2A || colosseumData.Round == ArenaColosseum.eRound.Round2B) {
          str1 = systemText.Get("Colosseum_0100", new string[1] {
            colosseumData.GetGroupText(colosseumData.Round)
          });
        }
        // During a stage 2 round, the first line names the current group and the second names the
        // final group or reports an undecided next round; either part may be empty.
        if (colosseumData.NextRound == ArenaColosseum.eRound.Undecided) {
          str2 = systemText.Get("Colosseum_0052");
        } else if (colosseumData.NextRound == ArenaColosseum.eRound.FinalA || colosseumData.NextRound == ArenaColosseum.eRound.FinalB) {
          str2 = systemText.Get("Colosseum_0037_Group", new string[1] {
            colosseumData.GetGroupText(colosseumData.NextRound)
          });
        }
        this._ownStatusLabel.text = str1 + "\n" + str2;
      } else if (colosseumData.NextRound == ArenaColosseum.eRound.Round2A || colosseumData.NextRound == ArenaColosseum.eRound.Round2B) {
        this._ownStatusLabel.text = systemText.Get("Colosseum_0048", new string[1] {
          colosseumData.GetGroupText(colosseumData.NextRound)
        });
      }
    } else if (colosseumData.StageNo == ArenaColosseum.eStageNo.FinalStage && colosseumData.Round != ArenaColosseum.eRound.Lose) {
      // This branch applies only while the player has not lost in the final stage. A cleared
      // player gets a line with the event name; a player whose final round try is used gets no
      // line.
      if (colosseumData.IsClear) {
        this._ownStatusLabel.text = systemText.Get("Colosseum_0038", new string[1] {
          colosseumData.Name
        });
      } else if (!colosseumData.IsFinalRoundTry) {
        string str = string.Empty;
        if (colosseumData.IsRoundPeriod) {
          if (colosseumData.Round == ArenaColosseum.eRound.FinalA || colosseumData.Round == ArenaColosseum.eRound.FinalB) {
            str = systemText.Get("Colosseum_0100", new string[1] {
              colosseumData.GetGroupText(colosseumData.Round)
            });
          }
          this._ownStatusLabel.text = str;
        } else if (colosseumData.NextRound == ArenaColosseum.eRound.Lose) {
          this._ownStatusLabel.text = string.Empty;
        } else {
          if (colosseumData.NextRound == ArenaColosseum.eRound.FinalA || colosseumData.NextRound == ArenaColosseum.eRound.FinalB) {
            str = systemText.Get("Colosseum_0100", new string[1] {
              colosseumData.GetGroupText(colosseumData.NextRound)
            });
          }
          this._ownStatusLabel.text = str + "\n" + systemText.Get("Colosseum_0037");
        }
      }
    }
    // An empty status puts the format label at y 14. Otherwise the label moves up to y 49 and the
    // status text is wrapped in the orange tag.
    if (this._ownStatusLabel.text == string.Empty) {
      this._formatLabel.transform.localPosition = new Vector3(this._formatLabel.transform.localPosition.x, this.FORMAT_LABEL_CENTER_Y);
    } else {
      this._formatLabel.transform.localPosition = new Vector3(this._formatLabel.transform.localPosition.x, this.FORMAT_LABEL_UP_Y);
      this._ownStatusLabel.text = this.ORANGE_COLOR_CODE + this._ownStatusLabel.text + "[-]";
    }
  }

  /// <summary>
  /// Picks one of three layouts. With entry closed, a reason replaces the cost display; with a free
  /// entry or the final round, a message replaces it; otherwise the cost is shown. The retry label
  /// is set in every case.
  /// </summary>
  private void EntryTextUpdate() {
    ArenaColosseum colosseumData = Data.ArenaData.ColosseumData;
    SystemText systemText = Data.SystemText;
    if (!this.isEntryPossible()) {
      this._costRoot.SetActive(false);
      this._entryStatusRoot.SetActive(true);
      this._entryStatusLabel.text = string.Empty;
      // Reasons are tested in order, so a clear or used final try takes precedence over a lost
      // round.
      if (colosseumData.IsClear || colosseumData.IsFinalRoundTry) {
        this._entryStatusLabel.text = systemText.Get("Colosseum_0086");
      } else if (colosseumData.Round == ArenaColosseum.eRound.Lose) {
        this._entryStatusLabel.text = systemText.Get("Colosseum_0022");
      } else if (!colosseumData.IsRoundPeriod) {
        if (colosseumData.StageNo == ArenaColosseum.eStageNo.Stage1) {
          this._entryStatusLabel.text = systemText.Get("Colosseum_0064");
        } else if (colosseumData.NextRound == ArenaColosseum.eRound.Lose) {
          this._entryStatusLabel.text = systemText.Get("Colosseum_0022");
        } else {
          this._entryStatusLabel.text = systemText.Get("Colosseum_0056");
        }
      } else if (!colosseumData.IsRetry) {
        this._entryStatusLabel.text = !colosseumData.IsLastDay ? systemText.Get("Colosseum_0067") : systemText.Get("Colosseum_0068");
      }
    } else if (colosseumData.IsFreeEntry || colosseumData.IsFinalRound()) {
      this._costRoot.SetActive(false);
      this._entryStatusRoot.SetActive(true);
      // A free entry outside the final round shows the remaining retry count in orange, followed
      // by a second message after a blank line. The final round shows one fixed text.
      if (!colosseumData.IsFinalRound()) {
        string inID = "Colosseum_0047";
        if (colosseumData.IsLastDay) {
          inID = "Colosseum_0050";
        }
        this._entryStatusLabel.text = this.ORANGE_COLOR_CODE + systemText.Get(inID, new string[1] {
          colosseumData.RetryRemainingNum.ToString()
        }) + "[-]\n\n" + systemText.Get("Colosseum_0026");
      } else {
        this._entryStatusLabel.text = systemText.Get("Colosseum_0092");
      }
    } else {
      this._costRoot.SetActive(true);
      this._entryStatusRoot.SetActive(false);
    }
    // The last day uses a different text for the retry count; these are the same two IDs as the
    // free-entry message.
    if (colosseumData.IsLastDay) {
      this._retryNumberLabel.text = systemText.Get("Colosseum_0050", new string[1] {
        colosseumData.RetryRemainingNum.ToString()
      });
    } else {
      this._retryNumberLabel.text = systemText.Get("Colosseum_0047", new string[1] {
        colosseumData.RetryRemainingNum.ToString()
      });
    }
  }
}

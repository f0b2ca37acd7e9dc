/*
 * Plays the timed UI effects of a fast offline competition: a number countdown, a start or end
 * banner, a round-change panel, a tap-to-continue result panel and a button glow. The manager is a
 * lazily created singleton, not a MonoBehaviour, so each effect runs as a coroutine started on
 * UIManager. The coroutine handle fields double as "already playing" guards: a second play call
 * does nothing until the effect finishes or ClearAllOCEffect resets them. Effects chain through
 * callbacks: callers pass boxed OCFAST_EFFECT_FUN values, GetFunByType turns them into methods of
 * this class, and those methods run when an effect ends, so one effect can start the next one or
 * show the timeout dialog. Other callbacks can be queued with addEffectDelay and flushed by
 * effectDelayCall, or queued for the end of the next banner with addStartEffectCallBack.
 */
using UnityEngine;
using System.Collections;
using Wizard;
using static Cute.Toolbox;
using Zenvalor;
using System;
using System.Collections.Generic;

public class OCFastEffectManager
{
    private static OCFastEffectManager instance;
    /// <summary>
    /// Prefab paths passed to ResourcesManager.LoadObject; each effect is instantiated under
    /// UIManager's root or under a parent the caller gives.
    /// </summary>
    private string numCountDownUIName = "UI/OfflineCompetition/OCNumCountEffect";
    private string numStartEffectUIName = "UI/OfflineCompetition/OCFastCompetitionStartEffect";
    private string TurnPanelControlUIName = "UI/OfflineCompetition/OCFastTurnPanel";
    /// <summary>
    /// Coroutine handles: non-null means that effect is playing. Each play method refuses to start
    /// while its handle is set, and each coroutine clears its own handle when it finishes.
    /// </summary>
    private UnityEngine.Coroutine numCountDownCo;
    private UnityEngine.Coroutine competitionStartEffectCo;
    private UnityEngine.Coroutine countAndStart;
    /// <summary>
    /// Set when CompetitionStartEffectCo has opened the NotTouch blocker, so ClearAllOCEffect knows
    /// to close it after stopping that coroutine partway.
    /// </summary>
    private bool isNotTouchOpened = false;
    /// <summary>
    /// Instantiated effect roots, kept so ClearAllOCEffect can destroy them when their coroutine is
    /// stopped before it destroys them itself.
    /// </summary>
    private GameObject OCStartEffect;
    private GameObject OCNumCountEffect;
    private GameObject OCContinueEffect;
    /// <summary>
    /// turnEffectCo reuses this panel if it is still set, and nulls it once the panel is destroyed.
    /// </summary>
    private OCFastTurnPanelControl TurnPanelControl;
    private UnityEngine.Coroutine turnCo;
    private UnityEngine.Coroutine clickConitnueCo;
    /// <summary>
    /// Seconds left on the continue panel, and the fraction of a second gathered toward the next
    /// tick. timePast is a field, so a remainder left when a panel is closed by tap carries into
    /// the next panel's first tick.
    /// </summary>
    private int timeLeft = 0;
    private float timePast = 0;
    /// <summary>
    /// Flags set by other code. After the continue panel closes, isNeedPlayNextRoundEffect starts
    /// the turn effect; after the turn effect ends, isNeedSetHistory calls playSetHistory. Each
    /// flag is cleared when it is used.
    /// </summary>
    public bool isNeedPlayNextRoundEffect = false;
    public bool isNeedSetHistory = false;

    /// <summary>
    /// Multicast delegate built by addStartEffectCallBack. CompetitionStartEffectCo and
    /// DoEffectFinishCallBackList invoke it and then set it to null, so each added callback runs
    /// once.
    /// </summary>
    private System.Action effectFinishCallBackList;
    /// <summary>
    /// First number shown by NumCountEffectCo, which counts down from it to 1.
    /// </summary>
    private int CountDownNum = 5;
    /// <summary>
    /// Shared signature of the chained callbacks, so they can be stored in delayCallList and
    /// returned by GetFunByType. The params array carries optional arguments such as the next
    /// OCFAST_EFFECT_FUN.
    /// </summary>
    public delegate void OCEffectDelayCall(params object[] data);
    /// <summary>
    /// Boxed into object[] arguments and mapped to methods by GetFunByType. None, or any unlisted
    /// value, maps to null and means no follow-up.
    /// </summary>
    public enum OCFAST_EFFECT_FUN {
        OC_FINISH,
        OC_NEXT_TURN,
        OC_FINISH_DIALOG_TIMEOUT_LOSE,
        OC_NEXT_TURN_DIALOG_TIMEOUT_LOSE,
        OC_DIALOG_TIMEOUT_LOSE,
        OC_SET_HISTORY,
        None
    };

    private string ClickConitnueEffectUIName = "UI/OfflineCompetition/OCFastEffectClickPanel";
    /// <summary>
    /// Result shown by the continue panel; clickConitnueEffectCo uses it to pick the title sprite
    /// and the continue label's effect color.
    /// </summary>
    public enum OCFAST_CONTINUE_TYPE {
        GO_IN,
        ELIMINATE,
        CHAMPION,
        RUNNER_UP
    };

    /// <summary>
    /// Parallel lists: the arguments at index i belong to the callback at index i, so both lists
    /// are added to and cleared together.
    /// </summary>
    private List<object[]> delayCallParam = new List<object[]>();
    private List<OCEffectDelayCall> delayCallList = new List<OCEffectDelayCall>();

    /// <summary>
    /// Parent for the countdown that CompetitionStartEffectCo replays when isCountDown is set. That
    /// coroutine sets this back to null after reading it, so it must be assigned again before each
    /// such call.
    /// </summary>
    public GameObject countDownObj = null;

    /// <summary>
    /// Creates the single instance on the first call and returns the same one afterwards.
    /// </summary>
    public static OCFastEffectManager GetInstance()
    {
        if (instance == null)
        {
            instance = new OCFastEffectManager();
        }
        return instance;
    }

    /// <summary>
    /// Queues a callback with its arguments to run later through effectDelayCall. IndexOf compares
    /// delegates by target and method, so adding the same method on the same object again is
    /// dropped along with its new arguments, and the first arguments are kept.
    /// </summary>
    public void addEffectDelay(OCEffectDelayCall delayCall,params object[] data)
    {
        if(delayCallList.IndexOf(delayCall) == -1)
        {
            delayCallList.Add(delayCall);
            delayCallParam.Add(data);
        }
    }

    public void effectDelayCall()
    {
        // Count is re-read on each pass, so a callback queued by another callback during this
        // flush also runs in this flush. Both lists are emptied afterwards.
        if (delayCallList != null && delayCallList.Count > 0)
        {
            for (int i = 0; i < delayCallList.Count; i++)
            {
                delayCallList[i].Invoke(delayCallParam[i]);
            }
        }
        delayCallList.Clear();
        delayCallParam.Clear();
    }
    /// <summary>
    /// data[0] is a boxed OCFAST_CONTINUE_TYPE (GO_IN if missing) and data[1] a boxed
    /// OCFAST_EFFECT_FUN for the follow-up; unboxing any other type throws InvalidCastException.
    /// The call is ignored while a continue panel is already showing.
    /// </summary>
    public void playClickConitnueEffect(params object[] data)
    {
        if (clickConitnueCo == null) {

            OCFastEffectManager.OCFAST_CONTINUE_TYPE type = (data != null && data.Length > 0 ? (OCFastEffectManager.OCFAST_CONTINUE_TYPE)data[0] : OCFastEffectManager.OCFAST_CONTINUE_TYPE.GO_IN);
            OCEffectDelayCall effectFinishCallBack = data != null && data.Length > 1 ? GetFunByType((OCFAST_EFFECT_FUN)data[1]) : null;

            clickConitnueCo = UIManager.GetInstance().StartCoroutine(clickConitnueEffectCo(type, effectFinishCallBack));
        }
    }
    /// <summary>
    /// Shows the result panel and waits for a tap or for the countdown to reach zero. It then runs
    /// the follow-up, destroys the panel and, if requested, starts the turn effect.
    /// </summary>
    public IEnumerator clickConitnueEffectCo(OCFastEffectManager.OCFAST_CONTINUE_TYPE type, OCEffectDelayCall effectFinishCallBack=null) {
        // The countdown length comes from a system text entry parsed as an integer, with 10 used
        // when it does not parse. If it parses to 0 or less, the timed loop below is skipped and
        // only a tap closes the panel.
        string countStr = Wizard.Data.SystemText.Get("Nt_Offline_249");
        int tempTime = 0;
        if(int.TryParse(countStr,out tempTime))
        {
            timeLeft = tempTime;
        }
        else
        {
            timeLeft = 10;
        }

        GameObject obj = GameObject.Instantiate<GameObject>(ResourcesManager.LoadObject<GameObject>(ClickConitnueEffectUIName, false, false));
        this.OCContinueEffect = obj;
        obj.transform.parent = UIManager.GetInstance().UIManagerRoot.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        NguiObjs nobj = obj.GetComponent<NguiObjs>();
        
        bool isCanClose = false;

        // The prefab's NguiObjs lists are read by index, so their order in the prefab must match:
        // objs[0] is the tap area, textures[0] the backdrop, sprites[0] and [1] the light bar and
        // title, and labels[0] and [1] the countdown and reason labels.
        GameObject clickMask = nobj.objs[0];
        UITexture bg = nobj.textures[0];
        bg.alpha = 0;

        UIManager.GetInstance().AttachAtlas(obj, true);
        UISprite btrolight = nobj.sprites[0];
        btrolight.alpha = 0.5f;
        btrolight.transform.localScale = new Vector3(1, 1, 1);
        UISprite titleSp = nobj.sprites[1];
        titleSp.alpha = 0;
        titleSp.transform.localScale = Vector3.one;
        UILabel continueLabel = nobj.labels[0];
        UILabel loseReasonLabel = nobj.labels[1];
        continueLabel.alpha = 0;
        loseReasonLabel.alpha = 0;
        // GO_IN and CHAMPION share one effect color; ELIMINATE and RUNNER_UP share the other.
        switch (type)
        {
            case OCFastEffectManager.OCFAST_CONTINUE_TYPE.GO_IN:
                {
                    titleSp.spriteName = "nt_offline_race_eff_result_rankup_text_chs";
                    continueLabel.effectColor = ColorConstant.IntToColor(16733240);
                }
                break;
            case OCFastEffectManager.OCFAST_CONTINUE_TYPE.ELIMINATE:
                {
                    titleSp.spriteName = "nt_offline_race_eff_result_out_text_chs";
                    continueLabel.effectColor = ColorConstant.IntToColor(8438015);
                }
                break;
            case OCFastEffectManager.OCFAST_CONTINUE_TYPE.CHAMPION:
                {
                    titleSp.spriteName = "nt_offline_race_eff_result_champion_text_chs";
                    continueLabel.effectColor = ColorConstant.IntToColor(16733240);
                }
                break;
            case OCFastEffectManager.OCFAST_CONTINUE_TYPE.RUNNER_UP:
                {
                    titleSp.spriteName = "nt_offline_race_eff_result_second_text_chs";
                    continueLabel.effectColor = ColorConstant.IntToColor(8438015);
                }
                break;
        }

        // Intro timeline: the backdrop fades to 0.75 while the light bar stretches to 35 times its
        // width over 0.4 s. The title fades in at 0.34 s, pops to 1.3 and settles at 1, so the
        // labels appear after 0.34 + 0.1 + 0.4 + 0.2 = 1.04 s.
        TweenAlpha.Begin(bg.gameObject, 0.33f, 0.75f);

        iTween.ScaleTo(btrolight.gameObject, iTween.Hash("scale", new Vector3(35, 1, 1), "time", 0.4f, "islocal", true
                , "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.34f);
        TweenAlpha.Begin(titleSp.gameObject, 0.2f, 1);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(titleSp.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1), "time", 0.4f, "islocal", true
                , "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(titleSp.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "islocal", true
                , "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.2f);
        continueLabel.text = Wizard.Data.SystemText.Get("Nt_Offline_248", new string[] { timeLeft.ToString() });
        TweenAlpha.Begin(continueLabel.gameObject, 0.05f, 1);
        TweenAlpha.Begin(loseReasonLabel.gameObject, 0.05f, 1);

        // The reason label stays empty unless the local player's competitor has PlayerState 2 or
        // 4, and each of those states selects a different text entry.
        string temp = "";
        OCFastCompetitor player = OCFastCompetitionManager.GetInstance().GetCompetitor(PlayerStaticData.UserViewerID);
        if (player != null && player.PlayerState == 2)
        {
            temp = Wizard.Data.SystemText.Get("Nt_Offline_268");
        }
        else if (player != null && player.PlayerState == 4)
        {
            temp = Wizard.Data.SystemText.Get("Nt_Offline_274");
        }
        loseReasonLabel.text = temp;
        // The tap handler only sets a flag. The loops below poll that flag, so the closing steps
        // always run inside the coroutine.
        UIEventListener.Get(clickMask).onClick = (GameObject a) => { 
            isCanClose = true; 
        };
        while (timeLeft > 0)
        {
            if (isCanClose)
            {
                break;
            }
            // Frame time gathers in timePast. When it reaches one second it is reset to 0, not
            // reduced by 1, so that frame's overshoot is dropped. With timeLeft 10 at 60 fps, the
            // label ticks about every 60 frames and reaches 0 after roughly ten seconds.
            timePast += Time.deltaTime;
            if (timePast >= 1)
            {
                timePast = 0;
                timeLeft--;
                continueLabel.text = Wizard.Data.SystemText.Get("Nt_Offline_248", new string[] { timeLeft.ToString() });
                // On reaching zero the panel stays for 0.05 s, so the 0 is shown before it closes.
                if (timeLeft <= 0) {
                    isCanClose = true;
                    yield return new WaitForSeconds(0.05f);
                    break;
                }
            }
            yield return null;
        }

        // Waits for a tap when the timed loop was skipped.
        while (!isCanClose)
        {
            yield return null;
        }
        
        // The follow-up runs while clickConitnueCo is still set, so isPlayingClickConitnue reports
        // true and playClickConitnueEffect is ignored during it. The handle is cleared only after
        // the panel is destroyed.
        if (effectFinishCallBack != null)
        {
            effectFinishCallBack();
        }
        this.OCContinueEffect = null;
        GameObject.Destroy(obj);
        clickConitnueCo = null;

        // The next-round turn effect starts only after the handle is cleared, and it passes
        // OC_SET_HISTORY so the history is set when that panel ends.
        if(isNeedPlayNextRoundEffect)
        {
            isNeedPlayNextRoundEffect = false;
            playTurnEffect(OCFAST_EFFECT_FUN.OC_SET_HISTORY);
        }
    }
    
    public bool isPlayingClickConitnue(){
        return clickConitnueCo != null;
    }

    /// <summary>
    /// data[0] is a boxed OCFAST_EFFECT_FUN naming the follow-up. The call is ignored while a turn
    /// effect is running.
    /// </summary>
    public void playTurnEffect(params object[] data)
    {
        if (turnCo == null)
        {
            OCFastEffectManager.OCEffectDelayCall effectFinishOCEffectCallBack =
                data != null && data.Length > 0 ? GetFunByType((OCFAST_EFFECT_FUN)data[0]) : null;

            turnCo= UIManager.GetInstance().StartCoroutine(turnEffectCo(effectFinishOCEffectCallBack));
        }
    }
    public IEnumerator turnEffectCo( OCEffectDelayCall effectFinishOCEffectCallBack=null)
    {
        // Builds the turn panel under the UI root unless one is still held. The reference is
        // cleared at the end, so a fresh panel is normally created each time.
        if (TurnPanelControl == null)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(ResourcesManager.LoadObject<GameObject>(TurnPanelControlUIName, false, false));
            obj.transform.parent = UIManager.GetInstance().UIManagerRoot.transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            TurnPanelControl = obj.GetComponent<OCFastTurnPanelControl>();
            TurnPanelControl.Initialize(true, true);
            UIManager.GetInstance().AttachAtlas(obj, true);
        }

        // Waits on LoadResource before PlayTurnEffect, so the effect only starts once its
        // resources are loaded.
        yield return TurnPanelControl.LoadResource();

        TurnPanelControl.PlayTurnEffect();

        // Polls the panel every frame until it reports that it has stopped.
        while (TurnPanelControl.isRunning()) {
            yield return null;
        }
        UnityEngine.Object.Destroy(TurnPanelControl.gameObject);
        // As with the continue panel, the follow-up runs before turnCo is cleared, so a
        // playTurnEffect call made from it is ignored.
        if (effectFinishOCEffectCallBack != null)
        {
            effectFinishOCEffectCallBack();
        }
        this.TurnPanelControl = null;
        turnCo = null;

        if (isNeedSetHistory)
        {
            isNeedSetHistory = false;
            playSetHistory();
        }
    }

    /// <summary>
    /// Plays the countdown and then the start banner back to back. The call is ignored while that
    /// sequence is running.
    /// </summary>
    public void playcountAndStartEffect(GameObject posObjCount,GameObject posObjStart) {
        if (countAndStart == null)
        {
            countAndStart = UIManager.GetInstance().StartCoroutine(countAndStartCo(posObjCount, posObjStart));
        }
    }
    /// <summary>
    /// Both effects run here as nested iterators, not through their play methods. So numCountDownCo
    /// and competitionStartEffectCo stay null, and isPlayingCompetitionStartEffect returns false
    /// during this sequence; ClearAllOCEffect stops it through countAndStart.
    /// </summary>
    public IEnumerator countAndStartCo(GameObject posObjCount, GameObject posObjStart) {
        yield return NumCountEffectCo(posObjCount);
        yield return CompetitionStartEffectCo(posObjStart);
        countAndStart = null;
    }

    public bool isPlayingCompetitionStartEffect()
    {
        return competitionStartEffectCo != null;
    }
    /// <summary>
    /// Adds a callback that runs once at the end of the next start or finish banner, or when
    /// DoEffectFinishCallBackList is called.
    /// </summary>
    public void addStartEffectCallBack (System.Action effectFinishCallBack) {
        this.effectFinishCallBackList += effectFinishCallBack; 
    }
    /// <summary>
    /// With isCountDown, a running standalone countdown is stopped and removed first, and
    /// CompetitionStartEffectCo replays the countdown on countDownObj before the banner.
    /// StartCoroutine runs the coroutine up to its first yield before returning, so exceptions from
    /// that first part reach the catch. The catch releases the handle and runs the queued start
    /// callbacks.
    /// </summary>
    public void playCompetitionStartEffect(GameObject posObj, System.Action effectFinishCallBack = null, bool isNeedNotTouch = false, bool isCountDown = false)
    {
        if (competitionStartEffectCo == null)
        {
            try {
                if (numCountDownCo != null && isCountDown)
                {
                    this.clearCountDownEffect();
                }
                competitionStartEffectCo = UIManager.GetInstance().StartCoroutine(CompetitionStartEffectCo(posObj, effectFinishCallBack, isNeedNotTouch, false, isCountDown));
            }
            catch (System.Exception e) {
                UIManager.GetInstance().StopCoroutine(this.competitionStartEffectCo);
                if (this.effectFinishCallBackList != null) this.effectFinishCallBackList();
                competitionStartEffectCo = null;
            }
            
        }
    }

    /// <summary>
    /// The start and finish banners share competitionStartEffectCo, so this reports the same state
    /// as isPlayingCompetitionStartEffect and the two banners cannot overlap.
    /// </summary>
    public bool isPlayingCompetitionEndEffect()
    {
        return competitionStartEffectCo != null;
    }

    /// <summary>
    /// data[0] is a boxed OCFAST_EFFECT_FUN for the follow-up, and data[1] a boxed bool that opens
    /// the NotTouch blocker. The banner goes under the UI root because no position object is
    /// passed.
    /// </summary>
    public void playCompetitionFinishEffect(params object[] data)
    {
        if (competitionStartEffectCo == null)
        {
            OCFastEffectManager.OCEffectDelayCall effectFinishOCEffectCallBack =
                data != null && data.Length >0 ? GetFunByType((OCFAST_EFFECT_FUN)data[0]) : null;

            bool isNeedNotTouch = (data != null && data.Length > 1 ? (bool)data[1] : false);

            bool isEnd = true;

            competitionStartEffectCo = UIManager.GetInstance().StartCoroutine(CompetitionStartEffectCo(null, null, isNeedNotTouch, isEnd, false, effectFinishOCEffectCallBack));
        }
    }
    /// <summary>
    /// Shows the start or end banner, then runs the callbacks in a fixed order. The optional
    /// NotTouch blocker is opened first and closed after effectFinishCallBack, and isNotTouchOpened
    /// records it for ClearAllOCEffect.
    /// </summary>
    public IEnumerator CompetitionStartEffectCo(GameObject posObj, System.Action effectFinishCallBack = null, bool isNeedNotTouch = false, bool isEnd = false, bool isCountDown = false, OCEffectDelayCall effectFinishOCEffectCallBack = null)
    {
        if (isNeedNotTouch)
        {
            UIManager.GetInstance().OpenNotTouch();
            isNotTouchOpened = true;
        }

        if (isCountDown)
        {
            if (countDownObj != null)
            {
                yield return NumCountEffectCo(countDownObj);
            }
        }
        // Cleared whether or not it was used, so a stale parent is not reused by a later banner.
        countDownObj = null;

        OCStartEffect=GameObject.Instantiate<GameObject>(ResourcesManager.LoadObject<GameObject>(numStartEffectUIName, false, false));
        if (this.OCStartEffect != null)
        {
            if (posObj != null)
            {
                OCStartEffect.transform.parent = posObj.transform;
            }
            else
            {
                OCStartEffect.transform.parent = UIManager.GetInstance().UIManagerRoot.transform;
            }
            OCStartEffect.transform.localPosition = new Vector3(0, 0, 0);
            OCStartEffect.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            UIManager.GetInstance().AttachAtlas(OCStartEffect, true);
            NguiObjs obs = OCStartEffect.GetComponent<NguiObjs>();
            // The end banner moves to the SystemUI layer, with sorting orders 2000 and 2001 for
            // the panel and its child panel, so it draws above panels with lower orders.
            if (isEnd)
            {
                GameObjectExtension.SetLayer(OCStartEffect, LayerMask.NameToLayer("SystemUI"), true);
                OCStartEffect.GetComponent<UIPanel>().sortingOrder = 2000;
                obs.objs[0].GetComponent<UIPanel>().sortingOrder = 2001;
            }
            
            // Sprite indexes follow the prefab's NguiObjs order: sprites[0] starts at 0.01 scale
            // and alpha 0, and sprites[2] is the title text.
            UISprite ArcaneIn = obs.sprites[0];
            ArcaneIn.transform.localScale = UnityEngine.Vector3.one * 0.01f;
            ArcaneIn.alpha = 0;
            UISprite ArcaneOut = obs.sprites[0];
            ArcaneOut.transform.localScale = UnityEngine.Vector3.one * 0.01f;
            ArcaneOut.alpha = 0;
            UISprite TitleMatch = obs.sprites[2];
            TitleMatch.alpha = 0;
            if (isEnd)
            {
                TitleMatch.spriteName = "nt_offline_race_eff_end_text_chs";
            }
            else {
                TitleMatch.spriteName = "nt_offline_race_eff_start_text_chs";
            }
            UITexture Bg = obs.textures[0];
            // The backdrop starts at alpha 0 and fades to 0.75 after a 0.1 s delay. The sprite
            // grows to full size over 2 s while RunMatch starts 0.5 s in, so it keeps growing
            // under the title.
            Bg.color = new Color32(32, 24, 0, 0);
            yield return new WaitForSeconds(0.1f);
            TweenAlpha.Begin(Bg.gameObject, 0.5f, 0.75f);
            TweenAlpha.Begin(ArcaneIn.gameObject, 0.5f, 1);
            TweenAlpha.Begin(ArcaneOut.gameObject, 0.5f, 1);

            iTween.ScaleTo(ArcaneIn.gameObject, iTween.Hash("scale", UnityEngine.Vector3.one, "time", 2, "islocal", true
                , "easetype", iTween.EaseType.easeOutExpo));
            iTween.ScaleTo(ArcaneOut.gameObject, iTween.Hash("scale", UnityEngine.Vector3.one, "time", 2, "islocal", true
                , "easetype", iTween.EaseType.easeOutExpo));

            yield return new WaitForSeconds(0.5f);
            // RunMatch runs as its own coroutine on UIManager, which this one starts and waits on.
            yield return UIManager.GetInstance().StartCoroutine(RunMatch(obs, isEnd));
        }
        // The banner is destroyed and its handle released before any callback runs, so a callback
        // may start a new banner. The callbacks then run in this order: effectFinishCallBack,
        // closing NotTouch, the queued start callbacks (then cleared), and last the
        // OCFAST_EFFECT_FUN follow-up.
        GameObject.Destroy(OCStartEffect);
        competitionStartEffectCo = null;
        OCStartEffect = null;
        if (effectFinishCallBack != null)
        {
            effectFinishCallBack();
        }
        if (isNeedNotTouch)
        {
            UIManager.GetInstance().offNotTouch();
            isNotTouchOpened = false;
        }

        if (effectFinishCallBackList != null)
        {
            effectFinishCallBackList();
        }
        effectFinishCallBackList = null;
        if (effectFinishOCEffectCallBack!=null)
        {
            effectFinishOCEffectCallBack();
        }
        
    }
    /// <summary>
    /// Animates the title: it drops from 10x to 0.8x in 0.2 s with a sound, grows slowly from 1x
    /// toward 1.1x, and finally zooms to 10x while fading over 0.3 s. The start banner takes 0.2 +
    /// 2.5 + 0.3 = 3.0 s and also plays a match effect; the end banner takes 0.2 + 1.0 + 0.3 = 1.5
    /// s.
    /// </summary>
    public IEnumerator RunMatch(NguiObjs obs, bool isEnd = false)
    {
        UISprite TitleMatch = obs.sprites[2];
        if (TitleMatch != null)
            TitleMatch.alpha = 0;
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_RANK_UP_MACH_BEGIN);

        TweenAlpha.Begin(TitleMatch.gameObject, 0.2f, 1);
        if (TitleMatch != null)
        {
            TitleMatch.transform.localScale = UnityEngine.Vector3.one * 10;
            iTween.ScaleTo(TitleMatch.gameObject, iTween.Hash("scale", UnityEngine.Vector3.one * 0.8f, "time", 0.2f
                   , "easetype", iTween.EaseType.easeInQuad));
        }
        yield return new WaitForSeconds(0.2f);
        if (!isEnd)
            GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_MATCH_1, UnityEngine.Vector3.back, null);
        if (TitleMatch != null)
        {
            TitleMatch.transform.localScale = UnityEngine.Vector3.one;
            iTween.ScaleTo(TitleMatch.gameObject, iTween.Hash("scale", UnityEngine.Vector3.one * 1.1f, "time", 3f
                   , "easetype", iTween.EaseType.linear));
        }
        if (!isEnd)
        {
            yield return new WaitForSeconds(2.5f);
        }
        else {
            yield return new WaitForSeconds(1.0f);
        }
        if (TitleMatch != null)
        {
            
            TweenAlpha.Begin(TitleMatch.gameObject, 0.3f, 0);
            iTween.ScaleTo(TitleMatch.gameObject, iTween.Hash("scale", UnityEngine.Vector3.one * 10, "time", 0.3f
                    , "easetype", iTween.EaseType.easeInExpo));
        }
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Starts a standalone countdown and is ignored while one runs. Exceptions thrown while
    /// starting it are discarded, which leaves numCountDownCo null.
    /// </summary>
    public void playNumCountEffect(GameObject posObj, System.Action effectFinishCallBack = null)
    {
        if (numCountDownCo == null)
        {
            try {
                numCountDownCo = UIManager.GetInstance().StartCoroutine(NumCountEffectCo(posObj, effectFinishCallBack));
            }
            catch (System.Exception e)
            { }
        }
    }
    /// <summary>
    /// Stopping the coroutine skips the Destroy at its end, so this removes the countdown object
    /// itself and releases the handle so a new countdown may start.
    /// </summary>
    public void clearCountDownEffect()
    {
        if (numCountDownCo != null)
        {
            UIManager.GetInstance().StopCoroutine(numCountDownCo);
            if (this.OCNumCountEffect != null)
            {
                GameObject.Destroy(this.OCNumCountEffect);
            }
            numCountDownCo = null;
            OCNumCountEffect = null;
        }
    }

    /// <summary>
    /// Counts from CountDownNum down to 1. Each number takes about 1.02 s (0.17 + 0.06 + 0.1 + 0.24
    /// + 0.09 + 0.07 + 0.07 + 0.1 + 0.12), so the default of 5 takes about 5.1 s. The callback runs
    /// after the object is removed.
    /// </summary>
    public IEnumerator NumCountEffectCo(GameObject posObj, System.Action effectFinishCallBack = null)
    {
        OCNumCountEffect=GameObject.Instantiate<GameObject>(ResourcesManager.LoadObject<GameObject>(numCountDownUIName, false, false));
        if (this.OCNumCountEffect != null)
        {
            if (posObj != null)
            {
                OCNumCountEffect.transform.parent = posObj.transform;
            }
            else
            {
                OCNumCountEffect.transform.parent = UIManager.GetInstance().UIManagerRoot.transform;
            }
            OCNumCountEffect.transform.localPosition = new Vector3(0, 0, 0);
            OCNumCountEffect.transform.localScale = new Vector3(0.9f, 0.9f, 1);
            UIManager.GetInstance().AttachAtlas(OCNumCountEffect, true);

      

            NguiObjs obs = OCNumCountEffect.GetComponent<NguiObjs>();
            // The decrement sits in a finally block, because C# iterators allow yield inside a try
            // only when it has no catch. The finally runs each time one pass of the body
            // completes.
            int count = CountDownNum;
            while (count > 0)
            {
                try
                {
                    UISprite num1 = obs.sprites[0];
                    num1.alpha = 0;
                    num1.gameObject.transform.localScale = UnityEngine.Vector3.one;
                    UISprite num2 = obs.sprites[1];
                    num2.alpha = 0;
                    num2.gameObject.transform.localScale = UnityEngine.Vector3.one;
                    UISprite bgeffect1 = obs.sprites[2];
                    bgeffect1.alpha = 0;
                    bgeffect1.gameObject.transform.localScale = new Vector3(0.3f, 1, 1);
                    UISprite bgeffect2 = obs.sprites[3];
                    bgeffect2.alpha = 0;
                    bgeffect2.gameObject.transform.localScale = new Vector3(1, 0.3f, 1);
                    UISprite bgeffect3 = obs.sprites[4];
                    bgeffect3.alpha = 0;
                    bgeffect3.gameObject.transform.localScale = new Vector3(0.3f, 1, 1);
                    // Both number sprites take a name built from the current count, so with count
                    // 3 the name ends in "_3".
                    num1.spriteName = "nt_off_line_race_counting_num_" + count.ToString();
                    num2.spriteName = num1.spriteName;

                    TweenAlpha.Begin(bgeffect2.gameObject, 0.13f, 1);
                    iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1, 1.5f, 1), "time", 0.13f
                        , "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(0.17f);
                    TweenAlpha.Begin(num1.gameObject, 0.16f, 1);
                    iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.5f, 1), "time", 0.4f
                        , "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(0.06f);
                    TweenAlpha.Begin(num2.gameObject, 0.1f, 1);
                    yield return new WaitForSeconds(0.1f);

                    TweenAlpha.Begin(num2.gameObject, 0.67f, 0);
                    iTween.ScaleTo(num2.gameObject, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 0.47f
                       , "easetype", iTween.EaseType.linear));
                    TweenAlpha.Begin(bgeffect1.gameObject, 0.33f, 1);
                    iTween.ScaleTo(bgeffect1.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.33f
                       , "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.24f);

                    iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1, 0.5f, 1), "time", 0.33f
                       , "easetype", iTween.EaseType.linear));

                    yield return new WaitForSeconds(0.09f);
                    TweenAlpha.Begin(bgeffect1.gameObject, 0.23f, 0);
                    TweenAlpha.Begin(bgeffect3.gameObject, 0.07f, 1);
                    iTween.ScaleTo(bgeffect3.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.07f
                        , "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.07f);

                    TweenAlpha.Begin(bgeffect2.gameObject, 0.17f, 0);
                    TweenAlpha.Begin(bgeffect3.gameObject, 0.17f, 0);
                    yield return new WaitForSeconds(0.07f);
                    iTween.ScaleTo(num2.gameObject, iTween.Hash("scale", new Vector3(1.9f, 1.9f, 1), "time", 0.2f
                       , "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.1f);

                    TweenAlpha.Begin(num1.gameObject, 0.1f, 0);
                    yield return new WaitForSeconds(0.12f);
                }
                finally
                {
                    count--;
                }
            }
            GameObject.Destroy(OCNumCountEffect);
            numCountDownCo = null;
            OCNumCountEffect = null;
        }
        if (effectFinishCallBack != null)
        {
            effectFinishCallBack();
        }
    }

    /// <summary>
    /// Plays the same timeline as one pass of NumCountEffectCo's loop, for a single given number on
    /// an NguiObjs that is already built.
    /// </summary>
    private IEnumerator SingleNumCountEffectCo(NguiObjs obs, int number)
    {
       
            UISprite num1 = obs.sprites[0];
            num1.alpha = 0;
            num1.gameObject.transform.localScale = UnityEngine.Vector3.one;
            UISprite num2 = obs.sprites[1];
            num2.alpha = 0;
            num2.gameObject.transform.localScale = UnityEngine.Vector3.one;
            UISprite bgeffect1 = obs.sprites[2];
            bgeffect1.alpha = 0;
            bgeffect1.gameObject.transform.localScale = new Vector3(0.3f, 1, 1);
            UISprite bgeffect2 = obs.sprites[3];
            bgeffect2.alpha = 0;
            bgeffect2.gameObject.transform.localScale = new Vector3(1, 0.3f, 1);
            UISprite bgeffect3 = obs.sprites[4];
            bgeffect3.alpha = 0;
            bgeffect3.gameObject.transform.localScale = new Vector3(0.3f, 1, 1);
            num1.spriteName = "nt_off_line_race_counting_num_" + number.ToString();
            num2.spriteName = num1.spriteName;

            TweenAlpha.Begin(bgeffect2.gameObject, 0.13f, 1);
            iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1, 1.5f, 1), "time", 0.13f
                , "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.17f);
            TweenAlpha.Begin(num1.gameObject, 0.16f, 1);
            iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.5f, 1), "time", 0.4f
                , "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.06f);
            TweenAlpha.Begin(num2.gameObject, 0.1f, 1);
            yield return new WaitForSeconds(0.1f);

            TweenAlpha.Begin(num2.gameObject, 0.67f, 0);
            iTween.ScaleTo(num2.gameObject, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1), "time", 0.47f
               , "easetype", iTween.EaseType.linear));
            TweenAlpha.Begin(bgeffect1.gameObject, 0.33f, 1);
            iTween.ScaleTo(bgeffect1.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.33f
               , "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.24f);

            iTween.ScaleTo(bgeffect2.gameObject, iTween.Hash("scale", new Vector3(1, 0.5f, 1), "time", 0.33f
               , "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.09f);
            TweenAlpha.Begin(bgeffect1.gameObject, 0.23f, 0);
            TweenAlpha.Begin(bgeffect3.gameObject, 0.07f, 1);
            iTween.ScaleTo(bgeffect3.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.07f
                , "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.07f);

            TweenAlpha.Begin(bgeffect2.gameObject, 0.17f, 0);
            TweenAlpha.Begin(bgeffect3.gameObject, 0.17f, 0);
            yield return new WaitForSeconds(0.07f);
            iTween.ScaleTo(num2.gameObject, iTween.Hash("scale", new Vector3(1.9f, 1.9f, 1), "time", 0.2f
               , "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.1f);

            TweenAlpha.Begin(num1.gameObject, 0.1f, 0);
            yield return new WaitForSeconds(0.12f);

    }
    /// <summary>
    /// Starts the frame-button effect at posObj's world position; stopStartBtnEffect stops it by
    /// effect type.
    /// </summary>
    public void playStartBtnEffect(GameObject posObj)
    {
        GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_FRAME_BTN_1, posObj.transform.position, null);
    }
    public void stopStartBtnEffect()
    {
        GameMgr.GetIns().GetEffectMgr().Stop(EffectMgr.EffectType.CMN_FRAME_BTN_1);
    }
    /// <summary>
    /// Runs the queued start callbacks once without waiting for a banner, then empties the queue.
    /// </summary>
    public void DoEffectFinishCallBackList() {
        if (effectFinishCallBackList != null)
        {
            effectFinishCallBackList();
            effectFinishCallBackList = null;
        }
    }
    /// <summary>
    /// Stops every running effect coroutine on UIManager, destroys the start, countdown and
    /// continue objects, and nulls all handles so each play method can start again. Stopping skips
    /// each coroutine's own cleanup and callbacks, so the NotTouch blocker is closed here.
    /// effectFinishCallBackList is left in place and runs after the next banner. Passing false
    /// keeps the effectDelayCall queue.
    /// </summary>
    public void ClearAllOCEffect(bool isClearDelay = true) {
        if (countAndStart != null)
        {
            UIManager.GetInstance().StopCoroutine(countAndStart);
        }

        if (numCountDownCo != null)
        {
            UIManager.GetInstance().StopCoroutine(numCountDownCo);
        }
        if (competitionStartEffectCo != null)
        {
            UIManager.GetInstance().StopCoroutine(competitionStartEffectCo);
            if (isNotTouchOpened)
            {
                UIManager.GetInstance().offNotTouch();
                isNotTouchOpened = false;
            }
        }
        if (countAndStart != null)
        {
            UIManager.GetInstance().StopCoroutine(countAndStart);
        }
        if (this.clickConitnueCo != null)
        {
            UIManager.GetInstance().StopCoroutine(clickConitnueCo);
        }
        if (this.turnCo != null)
        {
            UIManager.GetInstance().StopCoroutine(turnCo);
        }

        if (this.OCStartEffect != null) {
            GameObject.Destroy(this.OCStartEffect);
            this.OCStartEffect = null;
        }
        
        if (this.OCNumCountEffect != null)
        {
            GameObject.Destroy(this.OCNumCountEffect);
            this.OCNumCountEffect = null;
        }

        if (this.OCContinueEffect != null)
        {
            GameObject.Destroy(this.OCContinueEffect);
            this.OCContinueEffect = null;
        }
        countDownObj = null;

        competitionStartEffectCo = null;
        numCountDownCo = null;
        countAndStart = null;
        this.turnCo = null;
        this.clickConitnueCo = null;
        this.countAndStart = null;

        if (isClearDelay)
        {
            delayCallList.Clear();
            delayCallParam.Clear();
        }
    }
    /// <summary>
    /// Maps each listed value to a method of this instance. Callers invoke the result with no
    /// arguments, so the mapped method gets an empty params array and does its default: for
    /// example, playTurnEffect then has no follow-up.
    /// </summary>
    public OCFastEffectManager.OCEffectDelayCall GetFunByType(OCFastEffectManager.OCFAST_EFFECT_FUN type)
    {
        switch (type)
        {
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_FINISH:
                return playCompetitionFinishEffect;
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_NEXT_TURN:
                return playTurnEffect;
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_DIALOG_TIMEOUT_LOSE:
                return ShowTimeoutDialog;
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_FINISH_DIALOG_TIMEOUT_LOSE:
                return playCompetitionFinishWithTimeoutDialog;
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_NEXT_TURN_DIALOG_TIMEOUT_LOSE:
                return playTurnEffectWithTimeoutDialog;
            case OCFastEffectManager.OCFAST_EFFECT_FUN.OC_SET_HISTORY:
                return playSetHistory;
            default:
                return null;
        }
    }
    /// <summary>
    /// Plays the end banner and then shows the timeout dialog when it finishes; its own arguments
    /// are ignored.
    /// </summary>
    public void playCompetitionFinishWithTimeoutDialog(params object[] data)
    {
        playCompetitionFinishEffect(OCFAST_EFFECT_FUN.OC_DIALOG_TIMEOUT_LOSE);
    }
    /// <summary>
    /// Plays the turn effect and then shows the timeout dialog; its own arguments are ignored.
    /// </summary>
    public void playTurnEffectWithTimeoutDialog(params object[] data)
    {
        playTurnEffect(OCFAST_EFFECT_FUN.OC_DIALOG_TIMEOUT_LOSE);
    }
    /// <summary>
    /// Passes true to setHistoryNextRoundData on the competition manager. It is reached as the
    /// OC_SET_HISTORY follow-up or through isNeedSetHistory.
    /// </summary>
    public void playSetHistory(params object[] data)
    {
        OCFastCompetitionManager.GetInstance().setHistoryNextRoundData(true);
    }
    /// <summary>
    /// Builds a small close dialog whose title, body text and single OK button all come from system
    /// text entries; the arguments are ignored.
    /// </summary>
    public void ShowTimeoutDialog(params object[] data)
    {
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetSize(DialogBase.Size.S);
        dialog.SetTitleLabel(Wizard.Data.SystemText.Get("Nt_Offline_265"));
        dialog.SetText(Wizard.Data.SystemText.Get("Nt_Offline_263"), false);
        dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
    }
}

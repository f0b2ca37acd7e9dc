/*
 * Runs the prologue screen that opens the story: it types out a prologue text, then on taps may
 * play an animated class-character entrance before switching to the next view scene. onFirstStart
 * hides and offsets the UI and starts an async asset load. The load callback wires the typewriter
 * and tap handlers and starts the typing after a short delay. StateNum then steps the taps from
 * skipping the typing, to starting RunPrologue, to cutting it short. SetUseClassChar must be
 * called before onFirstStart, because that flag decides which assets and sounds are loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Story = Wizard.Story;
using StorySection = Wizard.StorySectionData;
using Wizard.Battle.Tutorial;

namespace Wizard
{
    public class Prologue : UIBase
    {
        [SerializeField]
        private SpriteRenderer Bg;
        [SerializeField]
        private UIButton BgArea;
        [SerializeField]
        private ParticleSystem BgEffect;
        [SerializeField]
        private UILabel m_PrologueLabel;
        [SerializeField]
        private TypewriterEffect m_PrologueTypeWriter;
        [SerializeField]
        private ClassInfoParts _classInfo;
        [SerializeField]
        private UIPanel ClassInfo;
        [SerializeField]
        private UITexture ClassChar;
        [SerializeField]
        private UISprite TapIcon;
        /// <summary>
        /// Tap state read by OnClickBgArea: 0 while typing (a tap finishes the text), 1 once typing
        /// is done (a tap starts RunPrologue), 2 while RunPrologue runs (a tap skips to the next
        /// scene).
        /// </summary>
        private int StateNum;

        /// <summary>
        /// One enumerator instance created in onFirstStart, so the same one is started by the tap
        /// in state 1 and stopped by the tap in state 2.
        /// </summary>
        private IEnumerator _prologueCoroutine;
        /// <summary>
        /// The character id is zero-padded to two digits for the asset path, so id 3 becomes "03".
        /// </summary>
        private int CharaId { get { return Data.SelectedStoryInfo.SectionCharaId.Value; } }
        /// <summary>
        /// Records the layout positions in defPosList before moving anything, because every later
        /// tween targets an offset from these stored values.
        /// </summary>
        public override void onFirstStart()
        {
            _prologueCoroutine = RunPrologue();
            defPosList["ClassChar"] = ClassChar.transform.localPosition;
            defPosList["ClassInfo"] = ClassInfo.transform.localPosition;
            // Starts the character 1500 units to the right and the info panel 250 to the left;
            // RunPrologue slides them in from there.
            ClassChar.transform.localPosition = defPosList["ClassChar"] + Vector3.right * 1500;
            ClassInfo.transform.localPosition = defPosList["ClassInfo"] + Vector3.left * 250;
            ClassInfo.alpha = 0;
            Bg.color = new Color(0.5f, 0.5f, 0.5f);
            m_PrologueTypeWriter.gameObject.SetActive(false);
            TapIcon.alpha = 0;
            TapIcon.gameObject.SetActive(false);
            // The character texture and prologue sound sheet are requested only when the class
            // character is used, and the same flag gates their use in the load callback.
            if (_isUseClassChar)
            {
                AssetPathList.Add(Cute.Toolbox.ResourcesManager.GetAssetTypePath(CharaId.ToString("00"), Cute.ResourcesManager.AssetLoadPathType.ClassCharaBase, false));
                GameMgr.GetIns().GetSoundMgr().LoadSe(CUESHEETNAME_PROLOGUE, null);
            }
            // The callback runs after the asset group has loaded, so handlers are wired and typing
            // starts only once the texture and text exist.
            StartCoroutine(
                Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync(AssetPathList,
                    () =>
                    {
                        if (_isUseClassChar)
                        {
                            ClassChar.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath(CharaId.ToString("00"), Cute.ResourcesManager.AssetLoadPathType.ClassCharaBase, true), true, false) as Texture;
                            _classInfo.InitByCharaId(CharaId);
                        }
                        m_PrologueLabel.text = Data.SystemText.Get("Story_0021");
                        // EventDelegate.Set replaces any earlier handler rather than adding one.
                        EventDelegate.Set(m_PrologueTypeWriter.onFinished, OnFinishPrologue);
                        EventDelegate.Set(BgArea.onClick, OnClickBgArea);
                        UIManager.GetInstance().OnReadyViewScene(true, null, null);
                        StartCoroutine(StartPrologue());
                    }, true
                )
            );
            // Runs alongside the asset load and shows the background effect only after its
            // EffectSetUp reports it is finished.
            StartCoroutine(WaitEffectSetup());
            base.onFirstStart();
            // iPhone X対応
            if (UIManager.IsIphoneX)
            {
                Bg.transform.localScale = Vector3.one * 150f;
            }
        }

        /// <summary>
        /// Releases the sound sheet and asset group that onFirstStart requested.
        /// </summary>
        protected override void onClose()
        {
            GameMgr.GetIns().GetSoundMgr().UnloadSe(CUESHEETNAME_PROLOGUE);
            Cute.Toolbox.ResourcesManager.RemoveAssetGroup(AssetPathList);
        }

        /// <summary>
        /// Waits 2 seconds after the view is ready before the typewriter object is activated and
        /// starts typing.
        /// </summary>
        private IEnumerator StartPrologue()
        {
            yield return new WaitForSeconds(2);
            m_PrologueTypeWriter.gameObject.SetActive(true);
        }

        /// <summary>
        /// Moves to state 1 so the next tap starts RunPrologue, and shows the tap prompt.
        /// </summary>
        private void OnFinishPrologue()
        {
            StateNum = 1;
            TapIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Fades the text out over 1 second, then, with the class character, plays the entrance.
        /// Worked offsets for the character: +1500 to +50 in 0.3 s, to 0 over 3 s, then to -1000.
        /// For the info panel: -250 to -50, to 0, then to +600.
        /// </summary>
        private IEnumerator RunPrologue()
        {
            TweenAlpha.Begin(m_PrologueLabel.gameObject, 1.0f, 0);
            yield return new WaitForSeconds(1);

            // Without the class character the coroutine goes straight to the scene change after
            // the fade.
            if (_isUseClassChar)
            {
                TweenColor.Begin(Bg.gameObject, 0.5f, Color.white);
                TweenAlpha.Begin(ClassInfo.gameObject, 0.5f, 1);
                iTween.MoveTo(ClassChar.gameObject, iTween.Hash(
                    "position", defPosList["ClassChar"] + Vector3.right * 50,
                    "time", 0.3f,
                    "islocal", true,
                    "easetype", iTween.EaseType.easeOutQuad
                ));
                iTween.MoveTo(ClassInfo.gameObject, iTween.Hash(
                    "position", defPosList["ClassInfo"] + Vector3.left * 50,
                    "time", 0.3f,
                    "islocal", true,
                    "easetype", iTween.EaseType.easeOutQuad
                ));
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_PROLOGUE_CHAR_APPEAR);
                yield return new WaitForSeconds(0.3f);
                // The voice is played after the 0.3 second wait so it starts when the fast
                // slide-in has ended.
                GameMgr.GetIns().GetSoundMgr().PlayVoice(ClassCharaPrm.EmotionType.SELECT, CharaId, AssetPathList, "");

                GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_PROLOGUE_NAME_1, ClassInfo.transform.position, null);
                iTween.MoveTo(ClassChar.gameObject, iTween.Hash(
                    "position", defPosList["ClassChar"],
                    "time", 3f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear
                ));
                iTween.MoveTo(ClassInfo.gameObject, iTween.Hash(
                    "position", defPosList["ClassInfo"],
                    "time", 3f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear
                ));
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_PROLOGUE_CHAR_APPEAR_EFFECT);
                yield return new WaitForSeconds(3);
                // The exit slides are started, and the scene change below is requested right away
                // without waiting for them to finish.
                iTween.MoveTo(ClassChar.gameObject, iTween.Hash(
                    "position", defPosList["ClassChar"] + Vector3.left * 1000,
                    "time", 0.5f,
                    "islocal", true,
                    "easetype", iTween.EaseType.easeInExpo
                ));
                iTween.MoveTo(ClassInfo.gameObject, iTween.Hash(
                    "position", defPosList["ClassInfo"] + Vector3.right * 600,
                    "time", 0.5f,
                    "islocal", true,
                    "easetype", iTween.EaseType.easeInExpo
                ));
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_PROLOGUE_CHAR_LEAVE);
            }
            GoToNextScene();
            // Resets the tap state so the tap handler is back at state 0 after the scene change is
            // requested.
            StateNum = 0;
        }

        /// <summary>
        /// Advances the prologue by StateNum; each tap acts once and sets the next state.
        /// </summary>
        private void OnClickBgArea()
        {
            switch (StateNum)
            {
                case 0:
                    m_PrologueTypeWriter.Finish();
                    break;
                case 1:
                    GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_FEED_TEXT);
                    TapIcon.alpha = 0;
                    TapIcon.gameObject.SetActive(false);
                    if (!_isUseClassChar)
                    {
                        // Reports a tutorial action to the server only on the path without the
                        // class character.
                        TutorialBattleMgrBase.ReportSuccessfulActionToServer(0, 2);
                    }
                    StartCoroutine(_prologueCoroutine);
                    StateNum = 2;
                    break;
                // Stopping the coroutine before calling GoToNextScene keeps it from requesting a
                // second scene change at its end.
                case 2:
                    StopCoroutine(_prologueCoroutine);
                    GoToNextScene();
                    StateNum = 0;
                    break;
            }
        }

        /// <summary>
        /// The current view is destroyed on the change; any _nextScene other than Scenario or
        /// AreaSelect leads to no change.
        /// </summary>
        private void GoToNextScene()
        {
            var param = new UIManager.ChangeViewSceneParam();
            param.IsDestroy_CurrentView = true;
            if (_nextScene == UIManager.ViewScene.Scenario)
            {
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Scenario, param, null);
            }
            else if (_nextScene == UIManager.ViewScene.AreaSelect)
            {
                // For AreaSelect, a fresh main-story selection is stored in Data with the tutorial
                // section before the scene changes.
                var storyInfo = new Story.SelectedStoryInfo(Story.StoryType.MainStory);
                Data.SelectedStoryInfo = storyInfo;
                storyInfo.SetSection(StorySection.TUTORIAL_SECTION_ID);
                storyInfo.SetSectionChara(500008);
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, param, null);
            }
        }

        private IEnumerator WaitEffectSetup()
        {
            EffectSetUp effectSetup = BgEffect.GetComponent<EffectSetUp>();
            while (!effectSetup.isFinished)
            {
                yield return null;
            }
            BgEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Must be called before onFirstStart to affect asset loading; the flag is also read in
        /// RunPrologue and on taps.
        /// </summary>
        public void SetUseClassChar(bool isUse)
        {
            _isUseClassChar = isUse;
        }

        public bool GetUseClassChar()
        {
            return _isUseClassChar;
        }

        public void SetNextScene(UIManager.ViewScene nextScene)
        {
            _nextScene = nextScene;
        }

        public UIManager.ViewScene GetNextScene()
        {
            return _nextScene;
        }

        /// <summary>
        /// Keyed "ClassChar" and "ClassInfo"; filled in onFirstStart and read by every tween in
        /// RunPrologue.
        /// </summary>
        private IDictionary<string, Vector3> defPosList = new Dictionary<string, Vector3>();
        private bool _isUseClassChar = true;
        private UIManager.ViewScene _nextScene = UIManager.ViewScene.Scenario;
        private List<string> AssetPathList = new List<string>();
        private static readonly string CUESHEETNAME_PROLOGUE = "se_st_prologue";
    }
}

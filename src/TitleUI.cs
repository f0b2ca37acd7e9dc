using System.Collections;
using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard.Title;
using Zenvalor;

/// <summary>The title screen; it registers in Toolbox while it is shown and runs the start-up steps.</summary>
public class TitleUI : UIBase
{
	/// <summary>The title's start-up steps, run one after another.</summary>
	public class GameSetup
	{
		/// <summary>True while the steps run.</summary>
		public bool IsRunning;

		/// <summary>True once every step has finished.</summary>
		public bool IsFinished;

		/// <summary>The step running, or the one that canceled.</summary>
		public ITitleProc CurrentProc { get; private set; }

		/// <summary>Starts each step once the one before it has finished; a canceled step ends the run until it finishes.</summary>
		public IEnumerator Run(IEnumerable<ITitleProc> procs)
		{
			IsRunning = true;
			IsFinished = false;
			foreach (ITitleProc proc in procs) {
				CurrentProc = proc;
				Debug.Log("Title step " + proc.GetType().Name);
				proc.Start();
				while (!proc.IsFinished && !proc.IsCanceled) {
					yield return null;
				}
				if (proc.IsCanceled) {
					IsRunning = false;
					// A canceled step whose view stays open (a refused name) can still finish: the
					// run goes on from it then, unless a tap has started the steps again.
					while (!proc.IsFinished) {
						if (CurrentProc != proc) {
							yield break;
						}
						yield return null;
					}
					IsRunning = true;
				}
			}
			IsRunning = false;
			IsFinished = true;
		}
	}

	public GameSetup m_gameSetup = new GameSetup();

	void Awake()
	{
		Toolbox.TitleUI = this;
	}

	public override void onFirstStart()
	{
		StartGameSetup();
	}

	/// <summary>
	/// A tap on the title after a canceled step, or after a login that ended before the sign-up (a
	/// refused channel check, the PC login flag off, an SDK login error), starts the steps again; a
	/// tap while the player is being signed in or the steps run does nothing, and the name view,
	/// while it is open, covers the title and takes the tap.
	/// </summary>
	public void OnClickTitle()
	{
		if (!IsSigningIn && !m_gameSetup.IsRunning && !m_gameSetup.IsFinished && FindObjectOfType<Wizard.CreateNameDynamicView>() == null) {
			StartGameSetup();
		}
	}

	/// <summary>
	/// True while a sign-in goes on: its channel check or sign-up is on its way or waits for the
	/// retry dialog, or the SDK's login shows its loading (UnisdkMgr.Login shows it for a tap made
	/// before the SDK answers).
	/// </summary>
	private bool IsSigningIn
	{
		get
		{
			NetworkManager network = Toolbox.NetworkManager;
			return network.isConnect || network.isTimeOut || network.NetworkUI.IsLoading;
		}
	}

	/// <summary>
	/// The steps run once the player is signed in: the SDK login (unless the SDK still holds one
	/// whose channel check and validation have run, which give the UID), then the server's sign-up
	/// login, as the data-transfer button does.
	/// </summary>
	private void StartGameSetup()
	{
		UnisdkMgr sdk = UnisdkMgr.GetInstance();
		System.Action signUp = () => sdk.SignUpLogin(() => StartCoroutine(RunGameSetup()));
		if (NtUniSdk.Unity3d.SdkU3d.hasLogin() && !string.IsNullOrEmpty(sdk.UID)) {
			signUp();
			return;
		}
		sdk.LoginDoneCallback = signUp;
		sdk.Login();
	}

	private IEnumerator RunGameSetup()
	{
		yield return StartCoroutine(m_gameSetup.Run(CreateTitleProcs()));
		if (!m_gameSetup.IsFinished) {
			yield break;
		}
		// The data transfer's address dialog, opened from the title, keeps the player there until
		// it is sent or closed.
		while (FindObjectOfType<NtDataTranslateInput>() != null) {
			yield return null;
		}
		if (Wizard.Data.Load.data._userTutorial.tutorial_step != Wizard.Data.UserData.TUTORIAL_END) {
			yield return StartCoroutine(StartTutorial());
		} else if (BattleRecovery.SingleBattleRecoveryContentsCreator != null) {
			// The single battle saved when the program stopped is played again, its story made
			// ready by the story recovery step.
			GameMgr.GetIns().SetBattleMgr(new SingleBattleMgr(BattleRecovery.SingleBattleRecoveryContentsCreator));
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle);
		} else {
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
		}
	}

	/// <summary>
	/// A player whose tutorial is not done goes to the prologue, which leads to the tutorial's area
	/// map (Prologue.GoToNextScene selects the tutorial section, which the story's sections hold,
	/// and its leader).
	/// </summary>
	private IEnumerator StartTutorial()
	{
		var storyInfo = new Wizard.Story.SelectedStoryInfo(Wizard.Story.StoryType.MainStory);
		Wizard.Data.SelectedStoryInfo = storyInfo;
		var task = new Wizard.Story.StorySectionTask(storyInfo);
		task.SetParameter(false);
		yield return Toolbox.NetworkManager.Connect(task, null, null, null, true, false, true, true);
		while (!task.IsResultSuccess) {
			yield return null;
		}
		storyInfo.SetSectionChara(TUTORIAL_CHARA_ID);
		UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Prologue);
		((Wizard.Prologue)UIManager.GetInstance().GetUiBaseOfCurrentScene()).SetNextScene(UIManager.ViewScene.AreaSelect);
	}

	/// <summary>The tutorial's leader, whom the prologue shows (the one Prologue.GoToNextScene selects).</summary>
	private const int TUTORIAL_CHARA_ID = 500008;

	/// <summary>The single battle found saved, which the story recovery step rebuilds the story for.</summary>
	public Wizard.Battle.Recovery.BattleRecovery BattleRecovery = new Wizard.Battle.Recovery.BattleRecovery();

	/// <summary>
	/// The steps in the order their own code needs: the agreement and local data first, the queue
	/// before the load, the load before the resources (tutorial state) and the name (stored name),
	/// the download buffer freed before the name, the recoveries after the load (the story's after
	/// the resources; the room's before the story's, which it leaves to run when a battle is being
	/// recovered).
	/// </summary>
	private IEnumerable<ITitleProc> CreateTitleProcs()
	{
		return new List<ITitleProc> {
			new ProtocolSignUpProc(),
			new SaveDataFirstSetting(this),
			new TemporaryAssetDeleter(),
			new NtLoginQueueProc(this),
			new UserInfoRequest(this),
			new ResourceDownloader(this),
			new RoomRecovery(),
			new StoryRecovery(this, BattleRecovery),
			new UserNameInput(this),
			new SocialAchievementSignIn(),
			new TraceLogSender(),
			new VideoHostingTitleProc(),
		};
	}

	protected override void OnDestroy()
	{
		if (Toolbox.TitleUI == this) {
			Toolbox.TitleUI = null;
		}
	}
}

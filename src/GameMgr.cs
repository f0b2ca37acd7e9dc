/*
 * Central singleton for the game. CreateIns makes it and registers it with ToolboxGame.
 * CreateMgrIns must then be called with the host GameObject: it builds the shared subsystem
 * managers and task objects, then the UI containers, which call back through GetIns. Callers set
 * the battle-mode flags (network, AI, replay, watch, puzzle) before CreateBattleMgr, which reads
 * them to choose one battle manager class. Tutorial setters and SetBattleMgr replace the battle
 * manager directly. The remaining methods hand out the shared instances or forward user-info
 * updates to one NetworkUserInfoData object.
 */
using System;
using System.Collections.Generic;
using Wizard;
using Wizard.Battle.Tutorial;
using Wizard.Battle.Recovery;
using Zenvalor;
using UnityEngine;

public class GameMgr {
    private static GameMgr _instance;

    private SoundMgr _soundMgr;
    private DataMgr _dataMgr;
    private GameObjMgr _gameObjMgr;
    private PrefabMgr _prefabMgr;
    private InputMgr _inputMgr;
    private EffectMgr _effectMgr;
    private Wizard.MyPageTask _myPageTask;
    private Wizard.MailTopTask _mailTopTask;
    private Wizard.DeckUpdateTask _deckUpdateTask;
    private Wizard.CardDestructTask _cardDestructTask;
    private Wizard.CardCreateTask _cardCreateTask;
    private Wizard.DeckInfoTask _deckInfoTask;
    private Wizard.MissionInfoTask _missionInfoTask;
    
    /// <summary>ユーザーID</summary>
    private int _viewerId;

    public GameObject m_GameManagerObj;

    private bool _isNetworkBattle;

    /// <summary>ネットワーク対戦か</summary>
    public bool IsNetworkBattle {
        get {
            return _isNetworkBattle;
        }
        set {
            _isNetworkBattle = value;
        }
    }

    public bool IsWatchBattle;

    public bool IsReplayBattle;

    public bool IsAdmin;

    public bool HasAuthAdmin;

    public bool IsWatchHandInvisible;

    private bool _isAINetwork;

    public bool IsAINetwork { 
        get{
            return _isAINetwork;
        }
        set{
            _isAINetwork = value;
        }
    }

    private NetworkUserInfoData _networkUserInfoData;

    public DateTime AnnounceTime;

    /// <summary>
    /// True only for a watched battle by an admin. For example, IsWatchBattle true with only
    /// HasAuthAdmin true gives true, while IsAdmin true with IsWatchBattle false gives false.
    /// </summary>
    public bool IsAdminWatch { get { return IsWatchBattle && (IsAdmin || HasAuthAdmin ); } }

    public RankWinnerReward _rankWinnerReward;

    private BattleManagerBase _battleMgr;
    private BattleControl _battleCtrl;
    private ShaderLevelMgr _shaderLevelMgr;

    public bool IsPuzzleQuest { get; set; }

    /// <summary>
    /// ゲーム画面の縦/横比を保持(現在の上画面と下画面の縦/横比)
    /// 後で変わるかもしれないのでとりあえず
    /// </summary>
    public float ScreenAspect = 1.777f;

    public bool isCallingBattleEnd;

    public enum TutorialBattleType {
        Chapter1,
        Chapter2,
        Chapter3,
    }

    private Zenvalor.OpenFlagMgr m_OpenFlagMgrIns;
    private AppRater m_AppRater;
    private Zenvalor.LoginQueueManager m_LoginQueueMgrIns;

    /// <summary>
    /// The private constructor means the only instance comes from CreateIns.
    /// </summary>
    private GameMgr() {}
    
    /// <summary>
    /// Each call replaces the previous instance. The new object has no managers until CreateMgrIns
    /// runs.
    /// </summary>
    public static void CreateIns() {   	
		_instance = new GameMgr();
		ToolboxGame.GameManager = _instance;
	}

    ~GameMgr() {}

    /// <summary>
    /// Clears only the static reference that GetIns returns. ToolboxGame.GameManager keeps whatever
    /// it was last given.
    /// </summary>
    public static void Destroy() {
        _instance = null;
    }
    

    /// <summary>
    /// Order matters here. CreateUIContainer reads m_GameManagerObj and the prefab manager through
    /// GetIns, and InitTouchEffect needs _effectMgr, so both must be assigned first. The closing
    /// aspect update casts to float so that 1920 by 1080 gives about 1.777 rather than integer
    /// division's 1.
    /// </summary>
    public void CreateMgrIns(GameObject gameobj) {
        m_GameManagerObj = gameobj;
        _gameObjMgr = new GameObjMgr(gameobj);
        _prefabMgr = new PrefabMgr();
        _dataMgr = new DataMgr();
        _soundMgr = new SoundMgr();
        _inputMgr = new InputMgr();
        _effectMgr = new EffectMgr();
        m_OpenFlagMgrIns = new Zenvalor.OpenFlagMgr();
        m_AppRater = new AppRater();
        m_LoginQueueMgrIns = new Zenvalor.LoginQueueManager();

        _myPageTask = new Wizard.MyPageTask();
        _mailTopTask = new Wizard.MailTopTask();
        _deckUpdateTask = new Wizard.DeckUpdateTask();
        _cardDestructTask = new Wizard.CardDestructTask();
        _cardCreateTask = new Wizard.CardCreateTask();
        _deckInfoTask = new Wizard.DeckInfoTask(false);
        _missionInfoTask = new Wizard.MissionInfoTask();
        _networkUserInfoData = new NetworkUserInfoData();

        _gameObjMgr.CreateUIContainer();

        this.InitTouchEffect();

        // 何故か上書きされるので起動時にセットした値で上書きする
        ChangeAspectRatio((float)Screen.width / (float)Screen.height);
    }
    
    /// <summary>
    /// アスペクト比変更時にゲーム内に反映させる処理をかける
    /// </summary>
    public void ChangeAspectRatio(float newAspectRatio) {
        this.ScreenAspect = newAspectRatio;
        // バトル表示中なら下画面HPゲージの座標を補正
        if (BattleManagerBase.GetIns() != null && BattleManagerBase.GetIns().BattleEnemy != null) {
            // The cast gives null when the status panel is not an EnemyStatusPanelControl. Unity's
            // bool test on the result also skips a destroyed component.
            EnemyStatusPanelControl hpGauge = BattleManagerBase.GetIns().BattleEnemy.StatusPanelControl as EnemyStatusPanelControl;
            if (hpGauge) {
                hpGauge.SetAnchorParamByRatio(ScreenAspect);
            }
        }
    }

    public void BuildDeckData() {
        _dataMgr.Load();
    }
    
    /// <summary>
    /// Only the battle manager, the AI flag and the recovery data are reset. The watch, replay,
    /// network and admin flags keep their values for the next battle.
    /// </summary>
    public void DestroyBattleManagements()
    {
        _battleMgr = null;
        IsAINetwork = false;
        _dataMgr.SetRecoveryData(null);
    }

    public void InitTouchEffect() {
    	_effectMgr.InitTouchEffect();
    }
    
    public void Init() {
    	_effectMgr.InitCommonEffect("Json/EffectData",false,false,false,null);
    }

    public void Update() {
        _inputMgr.Update();
        _effectMgr.Update();
    }

    /// <summary>
    /// Admin and hidden-hand flags survive only for a live watch, meaning watching but not
    /// replaying. This reset runs even when a manager already exists.
    /// </summary>
    public void CreateBattleMgr() {

        if(!this.IsWatchBattle || this.IsReplayBattle)
        {
            this.IsAdmin = false;
            this.IsWatchHandInvisible = false;
            this.HasAuthAdmin = false;
        }

        // An existing manager is kept. To build a new one after a battle, first clear it with
        // DestroyBattleManagements or SetBattleMgr(null).
        if (_battleMgr != null) return;

        // The checks run in priority order: AI, then replay, then watch, then standard. With
        // network, replay and watch all true, the result is the replay manager. Replay and watch
        // get a NullRecoveryRecordManager, while AI, standard and single battles get real recovery
        // record managers.
        if (this.IsNetworkBattle) {
            if (this.IsAINetwork) {
                this._battleMgr = new AINetworkBattleManager(new Wizard.BattleMgr.NetworkBattleMgrContentsCreator(new AINetworkBattleRecoveryRecordManager()));
            }
            else if (this.IsReplayBattle) {
                this._battleMgr = new NetworkReplayBattleMgr(new Wizard.BattleMgr.NetworkBattleMgrContentsCreator(new NullRecoveryRecordManager()));
            }
            else if (this.IsWatchBattle) {
                this._battleMgr = new NetworkWatchBattleMgr(new Wizard.BattleMgr.NetworkBattleMgrContentsCreator(new NullRecoveryRecordManager()));
            }
            else {
                this._battleMgr = new NetworkStandardBattleMgr(new Wizard.BattleMgr.NetworkBattleMgrContentsCreator(new NetworkBattleRecoveryRecordManager()));
            }
        }
        else {

            if (this.IsPuzzleQuest) {
                this._battleMgr = new PuzzleBattleManager();
            } else {
                this._battleMgr = new SingleBattleMgr(new Wizard.BattleMgr.StandardBattleMgrContentsCreator(new SingleBattleRecoveryRecordManager()));
            }
        }
    }
	
	/// <summary>
	/// Overwrites any current manager without the existing-manager check, and passes no recovery
	/// record manager.
	/// </summary>
	public void CreateDebugBattleMgr() {
		this._battleMgr = new SingleBattleMgr(new Wizard.BattleMgr.StandardBattleMgrContentsCreator(null));
	}

    public void SetBattleMgr(BattleManagerBase battleMgr){
        this._battleMgr = battleMgr;
    }

    public void SetViewerID(int viewerid){
        _viewerId = viewerid;
    }

    public int GetViewerID(){
        return _viewerId;
    }

    public MailTopTask GetMailTopTask(){
        return _mailTopTask;
    }
    
    public MyPageTask GetMyPageTask(){
        return _myPageTask;
    }

    public DeckUpdateTask GetDeckUpdateTask()
    {
        return _deckUpdateTask;
    }

    public Wizard.CardDestructTask GetCardDestructTask()
    {
        return _cardDestructTask;
    }

    public Wizard.CardCreateTask GetCardCreateTask()
    {
        return _cardCreateTask;
    }

    public DeckInfoTask GetDeckInfoTask()
    {
        return _deckInfoTask;
    }

    public MissionInfoTask GetMissionInfoTask()
    {
        return _missionInfoTask;
    }

    public static GameMgr GetIns()
    {
        return _instance;
    }

    public SoundMgr GetSoundMgr(){
        return _soundMgr;
    }

    public DataMgr GetDataMgr() {
        return _dataMgr;
    }

    public GameObjMgr GetGameObjMgr(){
        return _gameObjMgr;
    }

    public PrefabMgr GetPrefabMgr(){
        return _prefabMgr;
    }

    public InputMgr GetInputMgr()
    {
        return _inputMgr;
    }

    public EffectMgr GetEffectMgr() {
        return _effectMgr;
    }

    public BattleControl GetBattleCtrl()
    {
        return _battleCtrl;
    }

    public void SetBattleCtrl(BattleControl battleCtrl)
    {
        _battleCtrl = battleCtrl;
    }

    public ShaderLevelMgr GetShaderLevelMgr()
    {
        // Searches the scene by name on every call and overwrites the cached field. An active
        // object named _ShaderLevelMgr must exist, or GetComponent is reached on null.
        _shaderLevelMgr = GameObject.Find("_ShaderLevelMgr").GetComponent<ShaderLevelMgr>();
        return _shaderLevelMgr;
    }

    public void SettingOpponentInfo(Dictionary<string, object> info, bool isWatchReplayRecovery) {
        _networkUserInfoData.SetOpponentInfo(info, isWatchReplayRecovery);        
    }

    public void SettingBattleStartOpponentInfo(Dictionary<string, object> info) {
        _networkUserInfoData.SetOpponentNetworkInfo(info);        
    }

    public void InitializeSelfInfo() {
        _networkUserInfoData.InitializeSelfInfo();
    }

    public void SettingSelfInfo(Dictionary<string , object> info, bool isWatchReplayRecovery) {
        _networkUserInfoData.SetSelfInfo(info, isWatchReplayRecovery);  
    }

    public void SettingBattleStartSelfInfo(Dictionary<string, object> info) {
        _networkUserInfoData.SetNetworkSelfInfo(info);        
    }

    public void SettingSelfDeck(List<object> info) {
        _networkUserInfoData.SetSelfDeck(info);  
    }

    /// <summary>
    /// Replaces the whole object. References fetched earlier through GetNetworkUserInfoData still
    /// point to the old one, and later Setting calls go to the new one.
    /// </summary>
    public void SetNetworkUserInfoData(NetworkUserInfoData infoData){
        _networkUserInfoData = infoData;
    }

    public NetworkUserInfoData GetNetworkUserInfoData(){
        return _networkUserInfoData;
    }

    /// <summary>
    /// A replay never uses the list for the player. Otherwise watching always does, and the
    /// opponent side does in a non-AI network battle. Example: isPlayer false, network true, AI
    /// false, watch false gives true; the same with isPlayer true gives false.
    /// </summary>
    public bool IsUseUnapprovedList( bool isPlayer ){

        return  !( IsReplayBattle && isPlayer ) && 
                ( IsWatchBattle || (!isPlayer && IsNetworkBattle && !GameMgr.GetIns().IsAINetwork) );
    }

    public void SetTutorialBattleManager(TutorialBattleType type) {
        this._battleMgr = CreateTutorialBattleManager(type);
    }

    /// <summary>
    /// Each chapter pairs its manager with a different contents creator, and none keeps recovery
    /// records. Any value outside the three chapters throws NotImplementedException.
    /// </summary>
    private static BattleManagerBase CreateTutorialBattleManager(TutorialBattleType type)
    {
        switch (type)
        {
            case TutorialBattleType.Chapter1:
                return new Tutorial1BattleMgr(new Wizard.BattleMgr.StandardTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager()));
            case TutorialBattleType.Chapter2:
                return new Tutorial2BattleMgr(new Wizard.BattleMgr.MidBattleTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager()));
            case TutorialBattleType.Chapter3:
                return new Tutorial3BattleMgr(new Wizard.BattleMgr.WithMulliganTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager()));
            default:
                throw new NotImplementedException();
        }
    }

    public void SetClassTutorialBattleManager(CardBasePrm.ClanType classType) {
        this._battleMgr = CreateClassTutorialBattleManager(classType);
    }

    private static BattleManagerBase CreateClassTutorialBattleManager(CardBasePrm.ClanType classType)
    {
        // One contents creator is built before the switch and passed to whichever manager is
        // chosen. ClanType.MIN selects the elf manager, and clan values not listed throw
        // NotImplementedException.
        Wizard.BattleMgr.MidBattleTutorialBattleMgrContentsCreator contentsCreator = new Wizard.BattleMgr.MidBattleTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager());
        switch (classType)
        {
            case CardBasePrm.ClanType.MIN:
                return new StoryTutorialElfBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.ROYAL:
                return new StoryTutorialRoyalBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.WITCH:
                return new StoryTutorialWitchBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.DRAGON:
                return new StoryTutorialDragonBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.NECRO:
                return new StoryTutorialNecromancerBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.VAMPIRE:
                return new StoryTutorialVampireBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.BISHOP:
                return new StoryTutorialBishopBattleMgr(contentsCreator);
            case CardBasePrm.ClanType.NEMESIS:
                return new StoryTutorialNemesisBattleMgr(contentsCreator);
            default:
                throw new NotImplementedException();
        }
    }

    public Zenvalor.OpenFlagMgr GetOpenFlagMgrIns() {
        return m_OpenFlagMgrIns;
    }

    public AppRater GetAppRater() {
        return m_AppRater;
    }

    public Zenvalor.LoginQueueManager GetLoginQueueMgrIns() {
        return m_LoginQueueMgrIns;
    }
}

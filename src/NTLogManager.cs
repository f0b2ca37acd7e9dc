using UnityEngine;

using System;
using System.Collections.Generic;
using Cute;
using static Cute.Toolbox;
using Wizard;

	/// <summary>
	/// Nt log manager.
	/// </summary>
	public class NtLogManager : MonoBehaviour {
		
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>The instance.</returns>
        public static NtLogManager GetInstance(){
			// Reuses a manager already in the scene if there is one. Only a manager created here
			// is marked DontDestroyOnLoad.
			if(instance == null){
				instance = FindObjectOfType(typeof(NtLogManager)) as NtLogManager;
				if(instance == null){
					GameObject managerGameObj =  new GameObject("NtLogManager");
					instance = managerGameObj.AddComponent<NtLogManager>();
					DontDestroyOnLoad(managerGameObj);
				}
			}
			return instance;
		}

		/// <summary>
		/// Ons the game launch.
		/// </summary>
        // Application Launch Log.
		public void onGameLaunch(){
			LogActivation();
		}
		
        /// <summary>
        /// Logs the activation.
        /// </summary>
		private void LogActivation(){

            // GetInt returns 0 when the key is absent, so activation is sent on every launch until
            // a reply marks it as done.
            if(PlayerPrefs.GetInt(KEY_ACTIVATION) == 1){
				return;
			}

            this.SendTask(new NtLogActivationTask());
		}

        /// <summary>
        /// Currents the F.
        /// </summary>
        /// <returns>The F.</returns>
        // FPS Log
		public int currentFPS(){
			// Truncates the running average. It stays 0 until updateFPS has filled its buffer
			// once.
			return (int)fps_;
		}

        /// <summary>
        /// Seconds elapsed since 1970-01-01 in local time.
        /// </summary>
        /// <returns>The seconds.</returns>
        public static long timeScene1970(){
            // Both ends are local times, so their difference is the number of seconds since the
            // 1970 epoch. The cast drops the fraction of a second.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (long)(DateTime.Now - startTime).TotalSeconds;
        }

        /// <summary>
        /// The start update res time.
        /// </summary>
        // Update Resources, Start Time Log.
        private long startUpdateResTime = -1;
		public void onResStartUpdate(){
			// A value below 1 means no start was recorded. onResFinishUpdate checks for that.
			this.startUpdateResTime = NtLogManager.timeScene1970();
            // A result of 0 marks the start event, so the duration is 0.
            this.SendTask(new NtLogUpdateResTask(0,
                                                 this.startUpdateResTime,
                                                 0));
            NtUniSdk.NtDRPF.Update(0);
		}

		/// <summary>
		/// Ons the res finish update.
		/// </summary>
		public void onResFinishUpdate(bool isSuccessed){
			// A finish with no recorded start is ignored. The start time is not cleared, so a
			// second finish measures from the same start.
			if(this.startUpdateResTime < 1){
				return;
			}
			long now = NtLogManager.timeScene1970();
          	// 1:Successed, -1:Failed
			int updateResult = -1;
			if(isSuccessed){
				updateResult = 1;
			}
			this.SendTask(new NtLogUpdateResTask(updateResult,
			                                     now,
			                                     (int)(now - this.startUpdateResTime)));
			// start enter main scene.
			this.startEnterMainSceneTime = 0;
            // Passes the same 1 or -1 code as updateResult.
            NtUniSdk.NtDRPF.Update(isSuccessed ? 1 : -1);
        }

        /// <summary>
        /// Ons the enter login UI.
        /// </summary>
		public void onEnterLoginUI(){
            this.SendTask(new NtLoginUITask());
        }

        /// <summary>
        /// The start enter main scene time.
        /// </summary>
        // Update Resources, Enter MainScene Time Log.
        private long startEnterMainSceneTime = -1;
		public void onStartEnterMainScene(){
			this.startEnterMainSceneTime = timeScene1970();
            NtUniSdk.NtDRPF.Load(0);
		}
		
		/// <summary>
		/// Ons the enter main scene.
		/// </summary>
		public void onEnterMainScene(){
			// Both 0 and -1 mean no pending start. The reset below makes a second call without a
			// new onStartEnterMainScene do nothing.
			if(this.startEnterMainSceneTime < 1){
				return;
			}
			// Seconds from onStartEnterMainScene to arrival.
			long time = (timeScene1970() - this.startEnterMainSceneTime);
            this.SendTask(new NtLogEnterMainSceneTask((int)time));
			// reset
			startEnterMainSceneTime = 0;
            NtUniSdk.NtDRPF.Load(1);
        }

        /// <summary>
        /// Sends the task.
        /// </summary>
        private void SendTask(NtLogTask task){

            // Only the latest task is remembered. A reply is checked against whatever was sent
            // last.
            currentNetTask = task;

            StartCoroutine(Toolbox.NetworkManager.Connect(task, OnRequestFinished,
                           BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode, true, false, true, true));
        }

        /// <summary>
        /// Raises the Request finished event.
        /// </summary>
        /// <param name="error">Error.</param>
        /// Callback.
        private void OnRequestFinished(NetworkTask.ResultCode error){
                                         
            // Only a successful activation reply sets the flag, so a failed send is retried on a
            // later launch.
            if(currentNetTask != null && error == NetworkTask.ResultCode.SUCCESS
               && currentNetTask.GetType().Equals(typeof(NtLogActivationTask)) ){

                PlayerPrefs.SetInt(KEY_ACTIVATION,1);
                PlayerPrefs.Save();
            }

            currentNetTask = null;
        }
        	
		/// BattleLog.
		public NtBattleLog battleLog;
		/// <summary>
		/// A new log also runs onBattleStart. battleLog is already assigned by then, so that call
		/// does not recurse. On a fresh log both ids are 0, so only beginBattleTime is stamped and
		/// nothing is sent.
		/// </summary>
		private NtBattleLog _battleLog{
			get{
				if(battleLog == null){
					battleLog = new NtBattleLog();
					onBattleStart();
				}
				return battleLog;
			}
		}

		/// <summary>
		/// Ons the quest start.
		/// </summary>
		/// <param name="story_id">Story_id.</param>
		public void onQuestStart(int story_id, int deck_no){
			// Clearing first keeps the previous battle's card lists and the static attack counters
			// from carrying over.
			clearBattleLog ();
			// This access creates the new log and stamps beginBattleTime before the story fields
			// are filled in.
			NtBattleLog tmp = _battleLog;
			tmp.storyId = story_id;
			tmp.beginStoryTime = timeScene1970();
			tmp.deck_no = deck_no;
		}

        /// <summary>
        /// Ons the practice start.
        /// </summary>
        /// <param name="deck_no">The deck number.</param>
        public void OnPracticeStart(int deck_no)
        {
            clearBattleLog();
            // onBattleStart sends a practice start only if cpu_enemy_class_id has been set above 0
            // by then.
            _battleLog.deck_no = deck_no;
        }

		/// <summary>
		/// Clears the battle log.
		/// </summary>
		public void clearBattleLog(){
			// Dropping the reference lets the next _battleLog access build a fresh log.
			battleLog = null;
            resetTimes();
		}

		/// <summary>
		/// Ons the battle start.
		/// </summary>
		public void onBattleStart(){
			NtBattleLog tmp = _battleLog;
			tmp.beginBattleTime = timeScene1970();
			
			// Quest takes priority over practice. Nothing is sent when both ids are 0.
			if(tmp.storyId > 0){
				QuestStartLogTask questTask = new QuestStartLogTask();
				questTask.SetParameter(tmp.storyId, tmp.beginBattleTime, tmp.beginStoryTime, this.currentFPS());
				// No callbacks are passed, so the outcome is not tracked and currentNetTask is
				// left alone.
				StartCoroutine(Toolbox.NetworkManager.Connect(questTask, null, null, null, true, false, true, true));
			} else if (tmp.cpu_enemy_class_id > 0) {
                PracticeStartTask practiceTask = new PracticeStartTask();
                // Takes a fresh timestamp rather than beginBattleTime.
                practiceTask.SetParameter(tmp.deck_no, tmp.cpu_enemy_class_id, tmp.cpu_difficulty, NtLogManager.timeScene1970(), this.currentFPS(), GameMgr.GetIns().GetDataMgr().GetSelectDeckFormat());
                StartCoroutine(Toolbox.NetworkManager.Connect(
                                                      practiceTask,
                                                       null,
                                                       null,
                                                       null,
                                                       true,
                                                       false,
                                                       true,
                                                       true));
			}

		}

		/// <summary>
		/// Ons the battle finish.
		/// </summary>
		public void onBattleFinish(){
			// Unlike _battleLog, this never creates a log.
			if( battleLog == null){
				return;
			}
			battleLog.endTime = timeScene1970();

		}

		/// <summary>
		/// Gets the battle log.
		/// </summary>
		/// <returns>The battle log.</returns>
		public NtBattleLog getBattleLog(){
		
			// May return null, because it reads the field rather than the creating property.
			return battleLog;
		}
		
		/// <summary>
		/// Sets the battle turn first.
		/// </summary>
		/// <param name="isFirstTrun">If set to <c>true</c> is first trun.</param>
		public void setBattleTurnFirst(bool isFirstTrun){
			// 0 means the player moves first, 1 means second.
			_battleLog.turnType = (isFirstTrun ? 0 : 1);
		}
		
		/// <summary>
		/// Retires the battle.
		/// </summary>
		/// <param name="isRetire">If set to <c>true</c> is retire.</param>
		public void retireBattle(bool isRetire){
			_battleLog.retire = (isRetire ? 1 : 0);
		}

        /// <summary>
        /// 总的攻击次数
        /// </summary>
        public static int[] NtPlayererAttackTimes = new int[2];
        /// <summary>
        /// Both arrays are indexed by ATTACK_TIMES_TYPE DIRECT (0) and SPELL (1). Their length 2
        /// equals the value of All.
        /// </summary>
        public static int[] NtEnemyAttackTimes = new int[2];

        /// <summary>
        /// 攻击伤害最高的卡牌
        /// </summary>
        public static int NtPlayererMaxDamageCardId = 0;
        /// <summary>
        /// 伤害最高
        /// </summary>
        public static int NtPlayererMaxDamage = 0;

        /// <summary>
        /// 重置一些参数
        /// </summary>
        public static void resetTimes()
        {

            // These counters are static, so they are shared by every manager instance.
            for (int i = 0; i < NtPlayererAttackTimes.Length; i++)
            {
                NtPlayererAttackTimes[i] = 0;
                NtEnemyAttackTimes[i] = 0;
            }
            NtPlayererMaxDamageCardId = 0;
            NtPlayererMaxDamage = 0;
        }

        /// <summary>
        /// The counter arrays rely on All staying last and equal to the number of real types.
        /// </summary>
        public enum ATTACK_TIMES_TYPE
        {
            DIRECT=0,
            SPELL=1,
            All=2
        }

        /// <summary>
        /// 获取牌和自己的总共攻击次数
        /// </summary>
        /// <returns>The nt attack times.</returns>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        /// <param name="type">Type.</param>
        public static int getNtAttackTimes(bool isPlayer, ATTACK_TIMES_TYPE type)
        {
            // All returns the sum of both slots. Any other value indexes one slot directly.
            if (type != ATTACK_TIMES_TYPE.All)
            {
                if (isPlayer)
                {
                    return NtPlayererAttackTimes[(int)type];
                }
                else
                {
                    return NtEnemyAttackTimes[(int)type];
                }
            }
            else
            {
                int[] arrData = null;
                if (isPlayer)
                {
                    arrData= NtPlayererAttackTimes;
                }
                else
                {
                    arrData= NtEnemyAttackTimes;
                }

                int num = 0;
                for (int i = 0; i < arrData.Length; i++)
                {
                    num += arrData[i];
                }
                return num;
            }

        }

        /// <summary>
        /// Adds the nt attack times.
        /// </summary>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        /// <param name="type">Type.</param>
        public static void addNtAttackTimes(bool isPlayer,ATTACK_TIMES_TYPE type)
        {
            // type must be DIRECT or SPELL. All equals the array length and would throw
            // IndexOutOfRangeException.
            if (isPlayer)
            {
                NtPlayererAttackTimes[(int)type] += 1;
            }
            else
            {
                NtEnemyAttackTimes[(int)type] += 1;
            }
        }

        public static void setPlayerMaxDamage(int cardid,int damage)
        {
            // The comparison is strict, so a tie keeps the first card. Zero and negative damage
            // are ignored.
            if (damage > 0 && damage > NtPlayererMaxDamage)
            {
                NtPlayererMaxDamage = damage;
                NtPlayererMaxDamageCardId = cardid;
            }
        }


		/// <summary>
		/// Adds the use card.
		/// </summary>
		/// <param name="cardId">Card identifier.</param>
		/// <param name="isPlayer">If set to <c>true</c> is player.</param>
		public void addUseCard (int cardId, bool isPlayer){
			// Id 0 is skipped and never recorded.
			if (cardId == 0) {
				return;
			}
			
			// The list holds flat pairs of side then card id. For example, a player card 1001
			// appends [0, 1001].
			_battleLog.use_card_list.Add (isPlayer ? 0 : 1);
			_battleLog.use_card_list.Add (cardId);
		}
		/// <summary>
		/// Adds the lottery card.
		/// </summary>
		/// <param name="cardId">Card identifier.</param>
		/// <param name="isPlayer">If set to <c>true</c> is player.</param>
		public void addLotteryCard (int cardId, bool isPlayer){
			if (cardId == 0) {
				return;
			}
			
			// Same pair layout as use_card_list.
			_battleLog.lottery_card_list.Add (isPlayer ? 0 : 1);
			_battleLog.lottery_card_list.Add (cardId);
		}
		
        private void Update(){
            updateFPS();
		}

		private static NtLogManager instance;
		
		/// <summary>
		/// FPS.
		/// </summary>
		private const string KEY_ACTIVATION = "KEY_ACTIVATION";
		private int fps_count_;
		/// <summary>
		/// Must not exceed the length of f_, which is 3.
		/// </summary>
		private int ave_ = 3;                // Number of averaging.
		private float[] f_ = new float[3];  
		public float fps_;

        /// <summary>
        /// 当前实例化的网络任务
        /// </summary>
        NtLogTask currentNetTask;
		
		// FPS
		void updateFPS()
		{	
			// Averages only when the buffer is full, then refills it from index 0. For example,
			// deltas of 0.016, 0.02 and 0.025 give 62.5, 50 and 40, which average to 50.8.
			if( fps_count_ == ave_)
			{
				fps_ = 0;
				
				for(var i = 0 ; i < ave_ ; i++){
					fps_ += f_[i];    // The sum of the value.	
				}
				
				fps_ = fps_ / ave_; // Average calculation.	
				fps_count_ = 0;     // Return to start.
			}
			// A zero deltaTime yields Infinity here, not an exception.
			f_[fps_count_] = ( 1 / Time.deltaTime ); // Get the frame rate.
			fps_count_++;     // By one.
		}			
		
		//main -> loading -> main
		bool isFirstLaunch = true;
	}

	/// <summary>
	/// Nt battle log.
	/// </summary>
	public class NtBattleLog{
        /// <summary>
        /// The story identifier.
        /// </summary>
        public int storyId;
		/// <summary>
		/// The chapter identifier.
		/// </summary>
		public int chapterId;

		/// <summary>
		/// The deck no.
		/// </summary>
		public int deck_no;
		/// <summary>
		/// The begin story time.
		/// </summary>
		public long beginStoryTime;
		/// <summary>
		/// The begin battle time.
		/// </summary>
		public long beginBattleTime;
		/// <summary>
		/// The end time.
		/// </summary>
		public long endTime;
					
		/// <summary>
		/// The start turn. 0 : firstTurn , 1:1st term 
		/// </summary>
		public int turnType = 0; 
		
		/// <summary>
		/// The surrender. 1:surrender 0:not surrender;
		/// </summary>
		public int retire = 0;
		/// <summary>
		/// The count of cards on the cemetery.
		/// </summary>
		public int cemetary_card_count;
		
		/// <summary>
		/// The total turn count.
		/// </summary>
		public int total_turn_count;

		/// <summary>
		/// The cpu enemy class identifier.
		/// </summary>
		public int cpu_enemy_class_id;

        /// <summary>
        /// cpu level
        /// </summary>
        public int cpu_difficulty;

		/// <summary>
		/// The use card list.
		/// </summary>
		public List<int> use_card_list = new List<int>();
		
		/// <summary>
		/// The lottery card list.
		/// </summary>
		public List<int> lottery_card_list = new List<int>();

		/// <summary>
		/// Gets the battle time.
		/// </summary>
		/// <returns>The battle time.</returns>
		public long getBattleTime(){
			// Seconds of battle. For example, a begin at 1000 and an end at 1180 gives 180. It is
			// negative while endTime is still 0.
			return this.endTime - this.beginBattleTime;
		}
	}

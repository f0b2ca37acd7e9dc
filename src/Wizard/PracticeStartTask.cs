using Cute;

namespace Wizard
{
	/// <summary>
	/// Starts a practice battle: the deck, the CPU opponent (class and difficulty), the start time and
	/// the frame rate; made with the battle's data as chosen, which SetParameter may replace.
	/// </summary>
	public class PracticeStartTask : NetworkTask
	{
		public PracticeStartTask()
		{
			DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
			SetParameter(dataMgr.GetSelectDeckId(), dataMgr.EnemyClassId, dataMgr.PracticeDifficultyDegreeId, NtLogManager.timeScene1970(), NtLogManager.GetInstance().currentFPS(), dataMgr.GetSelectDeckFormat());
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.PracticeStart]; }
		}

		public void SetParameter(int deckNo, int cpuEnemyClassId, int cpuDifficulty, long startTime, int fps, Format deckFormat)
		{
			Params = new PracticeStartParam {
				deck_no = deckNo,
				cpu_enemy_class_id = cpuEnemyClassId,
				cpu_difficulty = cpuDifficulty,
				start_time = startTime,
				fps = fps,
				deck_format = (int)deckFormat,
			};
		}

		public class PracticeStartParam : BaseParam
		{
			public int deck_no;
			public int cpu_enemy_class_id;
			public int cpu_difficulty;
			public long start_time;
			public int fps;
			public int deck_format;
		}
	}
}

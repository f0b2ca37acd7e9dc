// Stand-in for the game's battle engine (not the real engine): counts down a turn's time and ends
// the turn when it runs out.
using UnityEngine;

public class TurnEndTimeController
{
	public const float TURN_TIME = 90f;

	protected readonly BattleManagerBase _battleMgr;
	protected readonly BattlePlayer _battlePlayer;
	protected readonly ITurnEndButtonUI _turnEnd;

	public float RemainTime { get; private set; } = TURN_TIME;

	/// <summary>Whether the turn was ended because its time ran out.</summary>
	public bool IsTurnEndedByTime { get; private set; }

	public TurnEndTimeController(BattleManagerBase battleMgr, BattlePlayer battlePlayer, ITurnEndButtonUI turnEnd)
	{
		_battleMgr = battleMgr;
		_battlePlayer = battlePlayer;
		_turnEnd = turnEnd;
	}

	protected virtual bool IsTurnTimeDecrement { get; set; } = true;

	protected virtual bool CompulsionTurnEnd()
	{
		_battlePlayer.TurnEnd();
		return true;
	}

	protected virtual void UpdateTimerPosition(float timeDifference, bool isShowingAlert)
	{
		_turnEnd.SettingTimer(RemainTime, RemainTime <= 10f);
	}

	/// <summary>One frame of the turn timer.</summary>
	public void Update(float deltaTime)
	{
		if (IsTurnTimeDecrement && RemainTime > 0f)
		{
			RemainTime = Mathf.Max(0f, RemainTime - deltaTime);
			if (RemainTime <= 0f)
			{
				IsTurnEndedByTime = CompulsionTurnEnd();
			}
		}
		UpdateTimerPosition(deltaTime, false);
	}
}

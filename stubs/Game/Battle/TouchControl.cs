// Stand-in for the game's battle engine (not the real engine): a player's touches in battle.
using Wizard.Battle.Touch;

public class TouchControl
{
	protected readonly BattleManagerBase _battleMgr;

	/// <summary>How many times a card selection was cancelled.</summary>
	public int SelectCancelCount { get; private set; }

	/// <summary>The step that takes the next touches; null when none.</summary>
	public SimpleProcessorBase CurrentProcessor { get; private set; }

	public TouchControl(BattleManagerBase battleMgr)
	{
		_battleMgr = battleMgr;
	}

	public void SelectCancelActCard()
	{
		SelectCancelCount++;
	}

	public void RegisterTouchProcessor(SimpleProcessorBase processor)
	{
		CurrentProcessor = processor;
	}

	public SimpleProcessorBase CreateEvolutionSimpleProcessor(BattleCardBase card)
	{
		return new EvolutionSimpleProcessor(_battleMgr, card);
	}
}

// Stand-in for the game's battle engine (not the real engine): the battle's detail panels, menu,
// evolve preview and the card views made for log rows.
public abstract partial class BattleManagerBase
{
	public class UIContainer
	{
		public bool IsMenuDisabled { get; private set; }

		public void DisableMenu()
		{
			IsMenuDisabled = true;
		}
	}

	/// <summary>Shows what a move would do before it is made.</summary>
	public class PredictionView
	{
		public BattleCardBase EvolvePreview { get; private set; }

		public void Evolve(BattleCardBase card)
		{
			EvolvePreview = card;
		}

		public void Clear()
		{
			EvolvePreview = null;
		}
	}

	public DetailMgr DetailMgr { get; set; }
	/// <summary>The player's operations, handed to the detail panel the touches open.</summary>
	public OperateMgr OperateMgr { get; } = new OperateMgr();
	public UIContainer BattleUIContainer { get; } = new UIContainer();
	public PredictionView Prediction { get; } = new PredictionView();
	public bool IsStopOperate { get; set; }

	/// <summary>A card of cardId on the given side, made to show in a log row.</summary>
	public BattleCardBase CreateTransformCardRegisterVfx(BattleCardBase card, int cardId, bool isPlayer)
	{
		var player = isPlayer ? (BattlePlayerBase)BattlePlayer : BattleEnemy;
		return player.CreateNextIndexCard(cardId);
	}
}

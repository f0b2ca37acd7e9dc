using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// The board as the AI simulates it: both leaders, both sides' cards in play, the hands, and
	/// the cards destroyed in the simulation. Clone gives an independent copy to try plays on.
	/// </summary>
	public class AIVirtualField
	{
		/// <summary>Cards one side can have in play.</summary>
		public const int INPLAY_MAX = 5;

		public AIVirtualCard AllyClass { get; private set; }
		public AIVirtualCard EnemyClass { get; private set; }
		public List<AIVirtualCard> AllyInplayCards { get; private set; }
		public List<AIVirtualCard> EnemyInplayCards { get; private set; }
		public List<AIVirtualCard> AllyHandCards { get; private set; }
		public List<AIVirtualCard> EnemyHandCards { get; private set; }
		public List<AIVirtualCard> AllyDestroyedCards { get; private set; }
		public List<AIVirtualCard> EnemyDestroyedCards { get; private set; }
		public AIVirtualCardListSet CardListSet { get; private set; }

		public int Turn { get; set; }
		public bool IsAllyTurn { get; set; }
		public int VirtualDrawCount { get; set; }
		/// <summary>Cards the AI drew this turn and this game.</summary>
		public int TurnDrawCount { get; set; }
		public int GameDrawCount { get; set; }
		/// <summary>Bonus the simulated actions add to the field's evaluation.</summary>
		public float SimulationExtraBonus { get; set; }
		/// <summary>Actions simulated on this field.</summary>
		public int ActionLength { get; set; }
		/// <summary>Damage each side's cards add to all the damage they deal.</summary>
		public int AllyAddDamageFromAll { get; set; }
		public int EnemyAddDamageFromAll { get; set; }
		/// <summary>The battle's players the field was made from.</summary>
		public BattlePlayerBase AllyBattlePlayer { get; set; }
		public BattlePlayerBase EnemyBattlePlayer { get; set; }
		public List<int> BestPlayPtn { get; set; }
		public AIParamQuery ParamQuery { get; set; }
		/// <summary>Counts of the activate-count tags' skills on this field.</summary>
		public AISkillActivateCountRecorder ActivateCountRecorder { get; set; }
		public EnemyAI AI { get; set; }
		/// <summary>Barriers expected on the attackers of the current attack simulation, or null.</summary>
		public List<AIRemoveBarrierSimulationInfo> AllAttackBarrierList { get; set; }
		/// <summary>True for the field of the latest action (the battle as it is now), where the opponent's new hand cards count at once.</summary>
		public bool IsLatestActionField { get; set; }
		/// <summary>Heals each side got on its own turns in the battle so far.</summary>
		public AIHealRecorderCollection HealRecorderCollection { get; set; }
		/// <summary>Plays the simulation found impossible, and the turn-end stops it records.</summary>
		public List<AICannotPlayInformation> CannotPlayInformationList { get; set; }
		public AITurnEndStopInfoContainer TurnEndStopInfoContainer { get; set; }

		public AIVirtualField()
		{
			AllyInplayCards = new List<AIVirtualCard>();
			EnemyInplayCards = new List<AIVirtualCard>();
			AllyHandCards = new List<AIVirtualCard>();
			EnemyHandCards = new List<AIVirtualCard>();
			AllyDestroyedCards = new List<AIVirtualCard>();
			EnemyDestroyedCards = new List<AIVirtualCard>();
			CardListSet = new AIVirtualCardListSet( this );
			BestPlayPtn = new List<int>();
			ActivateCountRecorder = new AISkillActivateCountRecorder();
			HealRecorderCollection = new AIHealRecorderCollection();
			IsAllyTurn = true;
			AllyClass = new AIVirtualCard( this, null, true ) { IsLeader = true, Life = 20, MaxLife = 20 };
			EnemyClass = new AIVirtualCard( this, null, false ) { IsLeader = true, Life = 20, MaxLife = 20 };
		}

		/// <summary>The virtual card made from a battle card (leader, in play or in hand), or null.</summary>
		public AIVirtualCard SearchVirtualCard( BattleCardBase card )
		{
			return card == null ? null : CardListSet.AllReferableCards.Concat( EnemyHandCards ).FirstOrDefault( c => c.BaseCard == card );
		}

		/// <summary>The virtual card made from a battle card among searchList (null: the field's cards), or null.</summary>
		public AIVirtualCard SearchVirtualCard( BattleCardBase card, List<AIVirtualCard> searchList )
		{
			return searchList == null ? SearchVirtualCard( card ) : searchList.FirstOrDefault( c => c.BaseCard == card );
		}

		/// <summary>The battle's player of a side, or null for a field not made from the battle.</summary>
		public BattlePlayerBase GetBattlePlayer( bool isAlly )
		{
			return isAlly ? AllyBattlePlayer : EnemyBattlePlayer;
		}

		/// <summary>The ally hand cards the play pattern plays.</summary>
		public List<AIVirtualCard> GetPlayPtnCards( List<int> playPtn )
		{
			if( playPtn == null ) return new List<AIVirtualCard>();
			return playPtn.Where( i => i >= 0 && i < AllyHandCards.Count ).Select( i => AllyHandCards[i] ).ToList();
		}

		public List<AIVirtualCard> GetEnemyHandCardList()
		{
			return EnemyHandCards;
		}

		/// <summary>Draws in the simulation: the ally's draws are counted, the deck's cards are unknown.</summary>
		public void DrawCard( bool isAlly, int count, List<int> playPtn, AISituationInfo situation )
		{
			if( isAlly && count > 0 ) VirtualDrawCount += count;
		}

		/// <summary>Puts a card in play on its side; false when the side is full.</summary>
		public bool AddInplayCard( AIVirtualCard card )
		{
			var list = card.IsAlly ? AllyInplayCards : EnemyInplayCards;
			if( list.Count >= INPLAY_MAX ) return false;
			card.SelfField = this;
			card.IsOnField = true;
			list.Add( card );
			ExecuteChangeInplayTags( null );
			return true;
		}

		/// <summary>Runs the immediate ChangeInplay tags of the leaders and cards in play (and of a card that just left) after the cards in play changed.</summary>
		private void ExecuteChangeInplayTags( AIVirtualCard leftCard )
		{
			var owners = CardListSet.BothClassAndInplayCards;
			if( leftCard != null ) owners.Add( leftCard );
			foreach( var owner in owners )
			{
				var tags = owner.TagCollectionContainer.OtherTags;
				if( tags == null ) continue;
				foreach( var tag in tags.ToList() )
				{
					var arg = tag.ArgumentExpressions as AIWhenChangeInplayTagArgument;
					if( arg != null && arg.IsImmediate ) arg.Execute( owner, this, BestPlayPtn, null );
				}
			}
		}

		public void AddHandCard( AIVirtualCard card )
		{
			card.SelfField = this;
			card.IsOnField = false;
			( card.IsAlly ? AllyHandCards : EnemyHandCards ).Add( card );
		}

		/// <summary>A card left play: a bounced card goes back to its hand, others to the destroyed list.</summary>
		public void OnCardRemoved( AIVirtualCard card, AIRemovalType type )
		{
			( card.IsAlly ? AllyInplayCards : EnemyInplayCards ).Remove( card );
			if( type == AIRemovalType.Bounce )
			{
				AddHandCard( card );
			}
			else if( type == AIRemovalType.Destroy || type == AIRemovalType.Damage )
			{
				( card.IsAlly ? AllyDestroyedCards : EnemyDestroyedCards ).Add( card );
			}
			ExecuteChangeInplayTags( card );
		}

		/// <summary>A copy whose cards are copies, to simulate on without touching this field.</summary>
		public AIVirtualField Clone()
		{
			var copy = new AIVirtualField();
			copy.Turn = Turn;
			copy.AI = AI;
			copy.ParamQuery = ParamQuery;
			copy.IsAllyTurn = IsAllyTurn;
			copy.VirtualDrawCount = VirtualDrawCount;
			copy.TurnDrawCount = TurnDrawCount;
			copy.GameDrawCount = GameDrawCount;
			copy.SimulationExtraBonus = SimulationExtraBonus;
			copy.ActionLength = ActionLength;
			copy.AllyAddDamageFromAll = AllyAddDamageFromAll;
			copy.EnemyAddDamageFromAll = EnemyAddDamageFromAll;
			copy.AllyBattlePlayer = AllyBattlePlayer;
			copy.EnemyBattlePlayer = EnemyBattlePlayer;
			copy.ActivateCountRecorder = ActivateCountRecorder.Clone();
			copy.HealRecorderCollection = HealRecorderCollection.Clone();
			copy.BestPlayPtn = new List<int>( BestPlayPtn );
			copy.AllyClass = AllyClass.Clone( copy );
			copy.EnemyClass = EnemyClass.Clone( copy );
			copy.AllyInplayCards.AddRange( AllyInplayCards.Select( c => c.Clone( copy ) ) );
			copy.EnemyInplayCards.AddRange( EnemyInplayCards.Select( c => c.Clone( copy ) ) );
			copy.AllyHandCards.AddRange( AllyHandCards.Select( c => c.Clone( copy ) ) );
			copy.EnemyHandCards.AddRange( EnemyHandCards.Select( c => c.Clone( copy ) ) );
			copy.AllyDestroyedCards.AddRange( AllyDestroyedCards.Select( c => c.Clone( copy ) ) );
			copy.EnemyDestroyedCards.AddRange( EnemyDestroyedCards.Select( c => c.Clone( copy ) ) );
			return copy;
		}
	}
}

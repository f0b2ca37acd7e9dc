// Stand-in for the game's battle engine (not the real engine): the computer opponent's turn. The
// battle makes the EnemyAI (its opponent and turn count set), builds the AI's virtual field from
// the battle's players before each choice (carrying over what the last field recorded; its cards
// take the AI tags of the AI's deck, else the basic ones), and plays
// the hand card and the attacks that the AI's evaluations score highest, telling the AI of each
// change. The real engine's look-ahead over whole play patterns is not stood in for.
using System.Collections.Generic;
using System.Linq;
using Wizard;

public abstract partial class BattleManagerBase
{
	public EnemyAI EnemyAI { get; private set; }

	/// <summary>The AI tags of the AI's own deck (its Csv/ai file), which its cards take before the basic ones.</summary>
	private List<AICardDataAsset> _aiDeckTags;

	/// <summary>Makes the computer opponent that plays the enemy side with the AI deck of that name.</summary>
	public void CreateEnemyAI(string aiDeckName)
	{
		_aiDeckTags = Data.Master.AIDeckDic.TryGetValue(aiDeckName, out var deckTags) ? deckTags : new List<AICardDataAsset>();
		EnemyAI = new EnemyAI { OPPONENT = BattlePlayer };
		OnBeforeSkillProcess += () =>
		{
			if (TurnPlayer == BattleEnemy && EnemyAI.CurrentVirtualField != null)
			{
				EnemyAI.BeforeSkillProcess();
			}
		};
	}

	/// <summary>The AI's field made from the battle as it is now: the enemy side is the AI's ally.</summary>
	public AIVirtualField BuildAIVirtualField()
	{
		var field = new AIVirtualField
		{
			AllyBattlePlayer = BattleEnemy,
			EnemyBattlePlayer = BattlePlayer,
			Turn = EnemyAI.TurnCount,
			IsAllyTurn = TurnPlayer == BattleEnemy,
			IsLatestActionField = true,
		};
		if (EnemyAI.CurrentVirtualField != null)
		{
			var build = EnemyAI.CreateFieldBuildParameter();
			field.HealRecorderCollection = build.HealRecorderCollection ?? field.HealRecorderCollection;
			field.CannotPlayInformationList = build.CannotPlayInfoList;
			field.TurnEndStopInfoContainer = build.TurnEndStopInfoContainer;
		}
		foreach (var (leader, player) in new[] { (field.AllyClass, (BattlePlayerBase)BattleEnemy), (field.EnemyClass, BattlePlayer) })
		{
			leader.Life = player.Class.Life;
			leader.MaxLife = LEADER_LIFE;
			foreach (var card in player.InPlayCards)
			{
				field.AddInplayCard(CreateVirtualCard(field, card, player == BattleEnemy, true));
			}
		}
		foreach (var card in BattleEnemy.HandCardList.Concat(BattlePlayer.HandCardList))
		{
			field.AddHandCard(CreateVirtualCard(field, card, card.SelfBattlePlayer == BattleEnemy, false));
		}
		EnemyAI.CurrentVirtualField = field;
		return field;
	}

	private AIVirtualCard CreateVirtualCard(AIVirtualField field, BattleCardBase card, bool isAlly, bool isInplay)
	{
		var virtualCard = new AIVirtualCard(field, card, isAlly)
		{
			Attack = card.Atk, Life = card.Life, MaxLife = card.BaseParameter.Life, BaseAttack = card.BaseParameter.Atk, BaseLife = card.BaseParameter.Life,
			Cost = card.Cost, BaseCost = card.BaseParameter.Cost, IsOnField = isInplay, IsAmulet = card.IsField, ChantCount = card.ChantCount,
			AttackableCount = card.AttackableCount, WhiteRitualCount = card.SkillApplyInformation.WhiteRitualCount,
		};
		var asset = (isAlly ? _aiDeckTags.Find(a => a.CardID == card.CardId) : null) ?? Data.Master.AIBasicDataList.Find(a => a.CardID == card.CardId);
		if (asset != null)
		{
			EnemyAI.SetupTags(virtualCard, asset);
		}
		return virtualCard;
	}

	/// <summary>The AI's best hand card to play now, or null to play none.</summary>
	public BattleCardBase ChooseEnemyPlay()
	{
		var field = BuildAIVirtualField();
		BattleCardBase best = null;
		var bestValue = 0f;
		for (int i = 0; i < field.AllyHandCards.Count; i++)
		{
			var hand = field.AllyHandCards[i];
			if (!CanPlay(hand.BaseCard))
			{
				continue;
			}
			var value = EnemyAI.EvaluatePlay(hand, field.BestPlayPtn) + hand.Cost
				+ AIEvaluateTagExtension.EvaluateValueOnField(hand, field.BestPlayPtn, true, true, true, true);
			if (best == null || EnemyAI.IsLargerThan(value, bestValue))
			{
				best = hand.BaseCard;
				bestValue = value;
			}
		}
		return best;
	}

	/// <summary>The AI plays card: the field takes the attach tags of the play and the new cards in play.</summary>
	public void PlayEnemyCard(BattleCardBase card)
	{
		var field = EnemyAI.CurrentVirtualField;
		var before = BattleEnemy.InPlayCards.ToList();
		PlayHandCard(card);
		EnemyAI.OnSetCardSuccess(card, card, Enumerable.Empty<BattleCardBase>());
		var diff = new AIFieldDiffSituationInfo();
		foreach (var added in BattleEnemy.InPlayCards.Except(before))
		{
			var virtualCard = CreateVirtualCard(field, added, true, true);
			field.AddInplayCard(virtualCard);
			diff.AddNewInplayCard(virtualCard, BattleEnemy.InPlayCards.IndexOf(added));
		}
		EnemyAI.OnFieldChanged(diff);
	}

	/// <summary>The AI's best target for attacker: the leader, or a follower the attack destroys and is worth more on; while a guard stands, the guard worth most.</summary>
	public BattleCardBase ChooseEnemyAttackTarget(BattleCardBase attacker)
	{
		var field = BuildAIVirtualField();
		var actor = field.SearchVirtualCard(attacker);
		var leader = field.EnemyClass;
		var toLeader = CanAttack(attacker, BattlePlayer.Class);
		BattleCardBase best = toLeader ? BattlePlayer.Class : null;
		var bestValue = toLeader ? AILeaderLifeEvaluationUtility.Evaluate(leader.Life - actor.Attack, leader.Life, false, true) : float.MinValue;
		foreach (var target in field.EnemyInplayCards.Where(c => c.IsUnit && CanAttack(attacker, c.BaseCard)))
		{
			if (toLeader && target.Life > actor.Attack)
			{
				continue;
			}
			var value = AIEvaluateTagExtension.EvaluateValueOnField(target, field.BestPlayPtn, true, true, true, false)
				+ AIEvaluateTagExtension.GetAllBreakBonus(target, field.BestPlayPtn, true)
				- (actor.Life <= target.Attack ? AIEvaluateTagExtension.EvaluateValueOnField(actor, field.BestPlayPtn, true, true, true, false) : 0f)
				+ actor.GetAttackBonus(field.BestPlayPtn, new AISituationInfo(actor, target, null, AIOperationType.ATTACK));
			if (EnemyAI.IsLargerThan(value, bestValue))
			{
				best = target.BaseCard;
				bestValue = value;
			}
		}
		return best;
	}

	/// <summary>The AI's follower attacks: the AI is told before, and of the cards that left play after.</summary>
	public void EnemyAttack(BattleCardBase attacker, BattleCardBase target)
	{
		EnemyAI.OnBeforeAttack(attacker, target);
		var field = EnemyAI.CurrentVirtualField;
		var before = BattleEnemy.InPlayCards.Concat(BattlePlayer.InPlayCards).ToList();
		Attack(attacker, target);
		var diff = new AIFieldDiffSituationInfo();
		foreach (var left in before.Where(c => !c.IsInplay))
		{
			var virtualCard = field.SearchVirtualCard(left);
			if (virtualCard != null)
			{
				diff.AddNewLeftCard(virtualCard);
			}
		}
		EnemyAI.OnFieldChanged(diff);
	}

	/// <summary>The enemy's followers that may attack now.</summary>
	public List<BattleCardBase> EnemyAttackers()
	{
		return BattleEnemy.InPlayCards.Where(c => c.IsUnit && c.AttackableCount > 0).ToList();
	}
}

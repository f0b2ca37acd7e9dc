// Stand-in for the game's battle engine (not the real engine): a battle's course in its plainest
// form. Each side's deck is shuffled and three cards drawn; a turn raises the PP by one (up to 10),
// draws a card and readies the followers in play; a played card pays its cost, goes into play (a
// spell to the cemetery) and runs its when-play skills through the skill processor; a follower
// attacks once a turn (not on the turn it was played), dealing its attack to a follower (which hits
// back) or to the leader. The battle ends when a leader's life reaches 0. Evolving: the side that
// goes first has 2 EP and may evolve from its 5th turn, the other 3 EP from its 4th; one follower a
// turn evolves, spending an EP, and takes the card's evolved numbers (+2/+2 for a card without
// them). The attack honours the keywords skills give: guard (attacked first), drain (heals its leader
// by the damage dealt), a shield against attacks, killer (destroys the follower it attacked) and
// indestructible. There is no mulligan, fatigue or other keyword rule, and no evolve skill.
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

public abstract partial class BattleManagerBase
{
	public const int LEADER_LIFE = 20;
	public const int PP_MAX = 10;
	public const int HAND_MAX = 9;
	public const int FIRST_HAND_NUM = 3;
	public const int EVOLVE_BUFF = 2;
	/// <summary>EP and the turn evolving opens, for the side that goes first and the other.</summary>
	private static readonly int[] START_EP = { 2, 3 };
	private static readonly int[] EVOLVE_TURN = { 5, 4 };

	public SkillProcessor SkillProcessor { get; } = new SkillProcessor();

	/// <summary>The side whose turn it is; null before the first turn.</summary>
	public BattlePlayerBase TurnPlayer { get; private set; }

	public bool IsBattleEnd { get { return IsPlayerWin.HasValue; } }

	/// <summary>Makes both sides with their leaders and decks and deals the first hands.</summary>
	public void SetupBattle(IEnumerable<int> playerDeck, IEnumerable<int> enemyDeck, int playerCharaId, int enemyCharaId)
	{
		SetupBattlePlayers();
		BattlePlayer.Class.CharaId = playerCharaId;
		BattleEnemy.Class.CharaId = enemyCharaId;
		var decks = new[] { playerDeck.ToList(), enemyDeck.ToList() };
		var players = new BattlePlayerBase[] { BattlePlayer, BattleEnemy };
		for (int i = 0; i < 2; i++)
		{
			var player = players[i];
			player.Class.Life = LEADER_LIFE;
			player.IsFirst = i == 0;
			player.Ep = START_EP[i];
			player.EvolveWaitTurnCount = EVOLVE_TURN[i];
			var ids = decks[i];
			while (ids.Count > 0)
			{
				var index = StableRandom(ids.Count);
				player.DeckCardList.Add(player.CreateNextIndexCard(ids[index]));
				ids.RemoveAt(index);
			}
			for (int n = 0; n < FIRST_HAND_NUM; n++)
			{
				Draw(player);
			}
		}
	}

	/// <summary>The top card of the deck goes to the hand (burnt when the hand is full).</summary>
	public BattleCardBase Draw(BattlePlayerBase player)
	{
		if (player.DeckCardList.Count == 0)
		{
			return null;
		}
		var card = player.DeckCardList[0];
		player.DeckCardList.RemoveAt(0);
		if (player.HandCardList.Count >= HAND_MAX)
		{
			player.CemeteryList.Add(card);
			return null;
		}
		player.AddHandCard(card);
		return card;
	}

	public void TurnStart(BattlePlayerBase player)
	{
		TurnPlayer = player;
		player.Turn++;
		player.IsSelfTurn = true;
		player.Opponent.IsSelfTurn = false;
		player.AddPpTotal(player.PpTotal < PP_MAX ? 1 : 0);
		if (player.EvolveWaitTurnCount > 0)
		{
			player.EvolveWaitTurnCount--;
		}
		player.NowTurnEvol = player.Ep > 0;
		foreach (var card in player.InPlayCards.ToList())
		{
			card.AttackableCount = card.MaxAttackableCount;
			if (card.IsChantField && card.ChantCount > 0)
			{
				card.ChantCount--;
				new ChangeChantCountVfx(card, card.ChantCount, null).Play();
				if (card.ChantCount == 0)
				{
					new RemoveChantCountVfx(card.BattleCardView).Play();
					player.CardManagement(card, SkillProcessor, BattlePlayerBase.CARD_MANAGEMENT.DESTROY, false).Play();
				}
			}
		}
		Draw(player);
		player.UpdateHandCardsPlayability(true);
	}

	public void TurnEnd(BattlePlayerBase player)
	{
		player.TurnEnd();
		player.IsSelfTurn = false;
	}

	public bool CanPlay(BattleCardBase card)
	{
		var player = card.SelfBattlePlayer;
		return !IsBattleEnd && TurnPlayer == player && card.IsInHand && card.Cost <= player.Pp
			&& (card.IsSpell || player.InPlayCards.Count < Wizard.AIVirtualField.INPLAY_MAX);
	}

	/// <summary>A follower of the side whose turn it is may attack the other side's leader or follower; while that side has a follower with guard in play, only such a follower.</summary>
	public bool CanAttack(BattleCardBase attacker, BattleCardBase target)
	{
		return !IsBattleEnd && TurnPlayer == attacker.SelfBattlePlayer && attacker.IsInplay && attacker.IsUnit && attacker.AttackableCount > 0
			&& target.SelfBattlePlayer == attacker.OpponentBattlePlayer && (target.IsClass || (target.IsInplay && target.IsUnit))
			&& (target.SkillApplyInformation.IsGuard || !target.SelfBattlePlayer.InPlayCards.Any(c => c.IsUnit && c.SkillApplyInformation.IsGuard));
	}

	/// <summary>Plays a hand card: its cost is paid, it is played and its when-play skills run.</summary>
	public void PlayHandCard(BattleCardBase card)
	{
		var player = card.SelfBattlePlayer;
		var costs = player.HandCardList.Where(c => c != card).ToDictionary(c => c, c => c.Cost);
		player.Pp -= card.Cost;
		player.PlayCard(card);
		card.AttackableCount = 0;
		if (card.IsChantField)
		{
			card.ChantCount = card.BaseParameter.ChantCount;
			new ShowChantCountVfx(card, card.ChantCount, null).Play();
		}
		OnBeforeSkillProcess?.Invoke();
		foreach (var skill in card.Skills.Where(s => s.SkillPrm.buildInfo._timing == "when_play").ToList())
		{
			SkillProcessor.Activate(skill);
		}
		SkillProcessor.Run();
		foreach (var pair in costs.Where(p => p.Key.IsInHand && p.Key.Cost != p.Value))
		{
			new CostChangeVfx(pair.Key, () => !pair.Key.IsInHand).Play();
		}
		player.UpdateHandCardsPlayability(true);
	}

	/// <summary>A follower of the side whose turn it is, while that side may evolve it.</summary>
	public bool CanEvolve(BattleCardBase card)
	{
		return !IsBattleEnd && TurnPlayer == card.SelfBattlePlayer && card.IsInplay && card.CanEvolution(true, true);
	}

	/// <summary>The follower evolves: an EP is spent (unless a grant spares it), its side evolves no other this
	/// turn, and it takes its evolved numbers (the card's, else +2/+2), shown by the evolve effect.</summary>
	public void Evolve(BattleCardBase card)
	{
		var player = card.SelfBattlePlayer;
		if (!player.CheckNotConsumeEpCard(card))
		{
			player.Ep--;
			player.UsedEpCount++;
		}
		player.NowTurnEvol = false;
		player.EvolveTurns.Add(player.Turn);
		var prm = card.BaseParameter;
		var hasEvoNumbers = prm.EvoAtk > 0 || prm.EvoLife > 0;
		card.Atk += hasEvoNumbers ? prm.EvoAtk - prm.Atk : EVOLVE_BUFF;
		card.Life += hasEvoNumbers ? prm.EvoLife - prm.Life : EVOLVE_BUFF;
		card.IsEvolution = true;
		new EvolveVfx(card, card.ResourceMgr).Play();
	}

	/// <summary>The attacker hits the target; a follower hits back. Destroyed followers leave play; a killer destroys the follower it attacked.</summary>
	public void Attack(BattleCardBase attacker, BattleCardBase target)
	{
		attacker.AttackableCount--;
		attacker.IsPreviousTurnAttacked = true;
		Strike(attacker, target);
		if (!target.IsClass)
		{
			Strike(target, attacker);
			if (attacker.SkillApplyInformation.IsKiller)
			{
				Destroy(target);
			}
		}
		CheckBattleEnd();
	}

	/// <summary>striker deals its attack to card, unless a shield against attacks (all or attack) stops it; drain heals the striker's leader by the damage dealt.</summary>
	private void Strike(BattleCardBase striker, BattleCardBase card)
	{
		if (card.SkillApplyInformation.GrantCount("shield:all") + card.SkillApplyInformation.GrantCount("shield:attack") > 0)
		{
			return;
		}
		Damage(card, striker.Atk);
		var leader = striker.SelfBattlePlayer.Class;
		var heal = striker.SkillApplyInformation.IsDrain ? System.Math.Min(striker.Atk, LEADER_LIFE - leader.Life) : 0;
		if (heal > 0)
		{
			leader.Life += heal;
			new HealingVfx(leader.BattleCardView, heal).Play();
		}
	}

	public void Damage(BattleCardBase card, int damage)
	{
		if (damage <= 0)
		{
			return;
		}
		card.Life -= damage;
		new DamageVfx(card.BattleCardView, damage).Play();
		if (card.Life <= 0 && !card.IsClass)
		{
			Destroy(card);
		}
	}

	/// <summary>A follower in play is destroyed, unless it is indestructible.</summary>
	private void Destroy(BattleCardBase card)
	{
		if (card.IsInplay && !card.SkillApplyInformation.IsIndestructible)
		{
			card.SelfBattlePlayer.CardManagement(card, SkillProcessor, BattlePlayerBase.CARD_MANAGEMENT.DESTROY, false).Play();
		}
	}

	/// <summary>A leader at 0 life loses.</summary>
	public void CheckBattleEnd()
	{
		if (IsBattleEnd)
		{
			return;
		}
		if (BattleEnemy.Class.Life <= 0)
		{
			IsPlayerWin = true;
		}
		else if (BattlePlayer.Class.Life <= 0)
		{
			IsPlayerWin = false;
		}
	}

	/// <summary>Called before a played card's skills run (the computer opponent listens).</summary>
	public event System.Action OnBeforeSkillProcess;
}

// Stand-in for the game's battle engine (not the real engine): the battle's players, its stable
// random numbers, card creation and the result a skill decides.
using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View.Vfx;

public abstract partial class BattleManagerBase
{
	public class CardCreateInfo
	{
		public int CardId { get; private set; }
		public bool IsPlayer { get; private set; }

		public CardCreateInfo(int cardId, bool isPlayer, bool isChoice, NetworkBattleDefine.NetworkCardPlaceState placeState, bool isReferenceOpponentCard, SkillBase skill)
		{
			CardId = cardId;
			IsPlayer = isPlayer;
		}
	}

	public class IndexInfo
	{
		public IndexInfo(int index, int sameTargetIndex, bool isCountFromTop, int sameTownIndex)
		{
		}
	}

	/// <summary>True while the AI looks ahead on a copy of the battle.</summary>
	public static bool IsForecast { get; set; }

	public bool IsVirtualBattle { get; set; }
	public bool IsRecovery { get; set; }
	public BattlePlayer BattlePlayer { get; set; }

	/// <summary>Null until a skill decides the battle; then whether the player won.</summary>
	public bool? IsPlayerWin { get; private set; }

	private readonly System.Random _stableRandom = new System.Random(0);

	/// <summary>Makes the player and the enemy, each with a class card.</summary>
	public void SetupBattlePlayers()
	{
		BattlePlayer = new BattlePlayer { BattleMgr = this, IsPlayer = true };
		BattleEnemy = new BattleEnemy { BattleMgr = this, IsPlayer = false };
		BattlePlayer.Opponent = BattleEnemy;
		BattleEnemy.Opponent = BattlePlayer;
		foreach (var player in new[] { BattlePlayer, BattleEnemy })
		{
			player.Class = new ClassBattleCardBase(new Wizard.CardParameter { CharType = CardBasePrm.CharaType.CLASS }, player, -1);
		}
	}

	/// <summary>A random number from 0 to range - 1, the same on both sides.</summary>
	public int StableRandom(int range)
	{
		return _stableRandom.Next(range);
	}

	public VfxWithLoading SpecialWin(bool isPlayerWin)
	{
		IsPlayerWin = isPlayerWin;
		return NullVfxWithLoading.GetInstance();
	}

	public KeyValuePair<GameObject, BattleCardBase> CreateBattleCardWithGameObject(CardCreateInfo info, IndexInfo indexInfo, int repeatCount, bool isChange)
	{
		var player = info.IsPlayer ? BattlePlayer : BattleEnemy;
		return new KeyValuePair<GameObject, BattleCardBase>(new GameObject("BattleCard"), player.CreateNextIndexCard(info.CardId));
	}
}

/*
 * Checks the script expressions the computer opponent evaluates on virtual fields: variables,
 * counting and board-worth functions, keyword filters and unary minus. Most of these tests wrap an
 * expression in a single PlayBonus tag and read back the play score. Expressions are evaluated
 * either through EnemyAI.EvaluatePlay on a cloned hand card or directly through
 * AIPolishConvertedExpression.EvalArg. The later tests cover what such tags drive: KILLER and
 * MEDUSA in an attack, a fanfare token built from the card master, and tags rejected at setup.
 */
using System.Collections.Generic;
using Wizard;
using Xunit;

/// <summary>The AI's script values (variables, functions, filters, minus signs) on a field built through EnemyAI, and the fight, token and tag parsing they feed.</summary>
public class AiScriptTests
{
	/// <summary>
	/// Builds a follower whose base values equal its current stats and cost, and puts it in play
	/// or, when inplay is false, in its side's hand.
	/// </summary>
	private static AIVirtualCard Card(AIVirtualField field, int index, bool ally, int attack, int life, bool inplay = true, int cost = 1)
	{
		var card = new AIVirtualCard(field, new BattleCardBase { CardId = 100000000 + index, Index = index, IsUnit = true }, ally)
		{
			Attack = attack, Life = life, MaxLife = life, BaseAttack = attack, BaseLife = life, Cost = cost, BaseCost = cost, IsOnField = inplay
		};
		if (inplay) field.AddInplayCard(card);
		else field.AddHandCard(card);
		return card;
	}

	/// <summary>The play bonus the AI gives hand when its one PlayBonus tag's argument is expr.</summary>
	private static float Eval(EnemyAI ai, AIVirtualCard hand, string expr, List<int> playPtn = null)
	{
		// Works on a clone, so the hand card itself never gets a PlayBonus tag and each call
		// starts fresh; changes made to hand between calls, such as IsSneak, still reach the next
		// clone.
		var copy = hand.Clone(ai.CurrentVirtualField);
		var asset = new AICardDataAsset { CardID = hand.BaseId, CardName = "test" };
		asset.TagList.Add(new AIPlayTagAsset { Type = "PlayBonus", Condition = "", Arg = expr });
		ai.SetupTags(copy, asset);
		// With an empty condition, the score the assertions below read is the expression's own
		// value.
		return ai.EvaluatePlay(copy, playPtn ?? EnemyAI.EmptyPlayPtn);
	}

	private static EnemyAI Ai()
	{
		// Both battle players are set because variables such as REST_PP and ALLY_EP and functions
		// such as DECK_COUNT read them.
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		ai.CurrentVirtualField.AllyBattlePlayer = new BattlePlayer();
		ai.CurrentVirtualField.EnemyBattlePlayer = new BattlePlayer();
		return ai;
	}

	[Fact]
	public void VariablesReadTheFieldTheBattlePlayersAndThePlayPattern()
	{
		var ai = Ai();
		var field = ai.CurrentVirtualField;
		// Board: ally followers 3/2 and 5/1 and an enemy 4/4 in play, a cost-3 ally hand card, and
		// two enemy hand cards.
		Card(field, 1, true, 3, 2);
		Card(field, 2, true, 5, 1);
		Card(field, 3, false, 4, 4);
		var hand = Card(field, 4, true, 2, 2, false, 3);
		Card(field, 5, false, 1, 1, false);
		Card(field, 6, false, 1, 1, false);
		field.AllyBattlePlayer.AddPpTotal(6);
		field.AllyBattlePlayer.Ep = 2;
		field.AllyBattlePlayer.NowTurnEvol = true;
		field.AllyClass.Life = 14;

		// PP total is 6 with nothing played; a pattern holding hand slot 0, the cost-3 card,
		// leaves 6 - 3 = 3.
		Assert.Equal(6f, Eval(ai, hand, "REST_PP"));
		Assert.Equal(3f, Eval(ai, hand, "REST_PP", new List<int> { 0 }));
		Assert.Equal(14f, Eval(ai, hand, "LEADER_CURRENT_LIFE"));
		Assert.Equal(2f, Eval(ai, hand, "HAND_COUNT_E"));
		Assert.Equal(2f, Eval(ai, hand, "ALLY_EP"));
		// IS_F_ADV is 1 on this board, where the ally side has two followers in play to the
		// enemy's one.
		Assert.Equal(1f, Eval(ai, hand, "IS_F_ADV"));
		// These read the attack of in-play followers. Ally attacks 3 and 5 give max 5 and min 3,
		// and the hand card's 2 is not counted. The enemy's only follower gives 4, and the ally
		// attack sum 3 + 5 is 8.
		Assert.Equal((5f, 4f, 3f), (Eval(ai, hand, "ALLY_UNIT_MAX"), Eval(ai, hand, "ENEMY_UNIT_MAX"), Eval(ai, hand, "ALLY_UNIT_MIN")));
		Assert.Equal(8f, Eval(ai, hand, "INPLAY_ATTACK_SUM_TO_LEADER"));
		Assert.Equal(0f, Eval(ai, hand, "IS_SNEAK"));
		hand.IsSneak = true;
		Assert.Equal(1f, Eval(ai, hand, "IS_SNEAK"));
	}

	[Fact]
	public void EarthRiteCountComesFromTheSituationsPreprocessRecords()
	{
		var field = new AIVirtualField();
		var owner = Card(field, 1, true, 1, 1);
		var situation = new AISituationInfo(owner, AIOperationType.PLAY);
		// EarthRiteCount 2 recorded for the owner gives 2 * 2 - 1 = 3.
		situation.PreprocessRecorder.AddRecord(new AISinglePreprocessRecord(owner, AIScriptTokenArgType.WHEN_PLAY) { EarthRiteCount = 2 });

		Assert.Equal(3f, new AIPolishConvertedExpression("EARTH_RITE_COUNT * 2 - 1").EvalArg(owner, EnemyAI.EmptyPlayPtn, field, situation));
	}

	[Fact]
	public void FunctionsCountThroughTheAreasUtilities()
	{
		var ai = Ai();
		var field = ai.CurrentVirtualField;
		var hand = Card(field, 1, true, 1, 1, false);
		Card(field, 2, true, 1, 1, false);
		field.VirtualDrawCount = 2;
		var ally = Card(field, 3, true, 3, 4);
		var foe = Card(field, 4, false, 2, 5);
		Card(field, 5, false, 1, 1);
		ally.Buff(1, 1, false);
		ally.WhiteRitualCount = 2;
		foe.WhiteRitualCount = 5;
		var broken = Card(field, 6, true, 1, 1);
		broken.BaseCost = 4;
		broken.RemoveCard(null, AIRemovalType.Destroy, true);
		field.EnemyClass.Life = 11;
		field.AllyBattlePlayer.DeckCardList.Add(new BattleCardBase { CardId = 7, IsUnit = true, Cost = 2 });
		field.AllyBattlePlayer.DeckCardList.Add(new BattleCardBase { CardId = 8, IsUnit = false, Cost = 6 });

		// Two ally hand cards plus VirtualDrawCount 2 make 4; there are no enemy hand cards.
		Assert.Equal(4f, Eval(ai, hand, "HAND_COUNT(ALL)"));
		Assert.Equal(2f, Eval(ai, hand, "MEMBER_COUNT(OPPONENT, FOLLOWER)"));
		Assert.Equal(11f, Eval(ai, hand, "LIFE(OPPONENT, CLASS)"));
		// 4 is ally's base 3 plus its +1 buff; the destroyed card is left out.
		Assert.Equal(4f, Eval(ai, hand, "ATTACK(ALLY, FOLLOWER)"));
		Assert.Equal(1f, Eval(ai, hand, "BUFF_COUNT(ALLY, FOLLOWER)"));
		// STACK_COUNT reads each side's WhiteRitualCount: 2 for the ally, 5 for the opponent.
		Assert.Equal((2f, 5f), (Eval(ai, hand, "STACK_COUNT(ALLY)"), Eval(ai, hand, "STACK_COUNT(OPPONENT)")));
		// Only the destroyed card's BaseCost 4 is summed.
		Assert.Equal(4f, Eval(ai, hand, "BROKEN_COST_SUM(ALLY, FOLLOWER)"));
		// DECK_MAX_COST includes the non-follower card too, so it is 6 rather than 2.
		Assert.Equal((2f, 6f), (Eval(ai, hand, "DECK_COUNT(ALLY)"), Eval(ai, hand, "DECK_MAX_COST(ALLY)")));
	}

	[Fact]
	public void EvalFunctionsGiveTheBoardWorthTheirEffectAdds()
	{
		var ai = Ai();
		var field = ai.CurrentVirtualField;
		var hand = Card(field, 1, true, 1, 1, false);
		Card(field, 2, false, 2, 2);
		Card(field, 3, false, 4, 4);
		var ally = Card(field, 4, true, 1, 3);
		ally.Life = 1;

		// Each figure matches valuing a follower at attack plus current life. Killing the 2/2 is
		// worth 4 and 3 damage to the 4/4 is worth 3, so all-damage gives 7 and the best single
		// target gives 4. A random destroy averages 4 and 8 to 6. Healing the 1/3 ally at 1 life
		// adds 2. Destroying that ally costs 2, doubled to -4.
		Assert.Equal(4f, Eval(ai, hand, "EVAL_TARGETING_DAMAGE(OPPONENT, FOLLOWER, 3)"));
		Assert.Equal(7f, Eval(ai, hand, "EVAL_ALL_DAMAGE(OPPONENT, FOLLOWER, 3)"));
		Assert.Equal(6f, Eval(ai, hand, "EVAL_RANDOM_DESTROY(OPPONENT, FOLLOWER)"));
		Assert.Equal(5f, Eval(ai, hand, "EVAL_LEADER_DAMAGE(5)"));
		Assert.Equal(2f, Eval(ai, hand, "EVAL_TARGETING_HEAL(ALLY, FOLLOWER, 4)"));
		Assert.Equal(-4f, Eval(ai, hand, "EVAL_ALL_DESTROY(ALLY, FOLLOWER) * 2"));
		// Evaluating these effects destroys nothing on the AI's real field.
		Assert.Equal(0f, field.EnemyDestroyedCards.Count);
	}

	[Fact]
	public void KeywordFiltersMatchTheirCardsAndUnkeptOnesNone()
	{
		var ai = Ai();
		var field = ai.CurrentVirtualField;
		var hand = Card(field, 1, true, 1, 1, false);
		Card(field, 2, false, 1, 1).IsSneak = true;
		Card(field, 3, false, 2, 2);
		var rush = Card(field, 4, true, 2, 2);
		rush.BaseCard.SkillApplyInformation.GiveRush();
		// A non-unit ally hand card: HAND_COUNT(ALLY, SPELL) counts it but not the unit hand card.
		var spell = new AIVirtualCard(field, new BattleCardBase { CardId = 9, Index = 9, IsUnit = false }, true);
		field.AddHandCard(spell);
		var amulet = Card(field, 5, true, 0, 0);
		amulet.IsUnit = false;
		amulet.IsAmulet = true;
		amulet.ChantCount = 3;

		Assert.Equal(1f, Eval(ai, hand, "INPLAY_COUNT(OPPONENT, SNEAK)"));
		Assert.Equal(0f, Eval(ai, hand, "INPLAY_COUNT(OPPONENT, SPELL)"));
		Assert.Equal(1f, Eval(ai, hand, "HAND_COUNT(ALLY, SPELL)"));
		Assert.Equal(1f, Eval(ai, hand, "INPLAY_COUNT(ALLY, RUSH)"));
		// No LORD card is on the board, so the count is 0.
		Assert.Equal(0f, Eval(ai, hand, "INPLAY_COUNT(BOTH, LORD)"));
		// COUNTDOWN_EQL compares its number with ChantCount, which is 3 on the amulet.
		Assert.Equal((1f, 0f), (Eval(ai, hand, "INPLAY_COUNT(ALLY, COUNTDOWN_EQL, 3)"), Eval(ai, hand, "INPLAY_COUNT(ALLY, COUNTDOWN_EQL, 2)")));
		// Only the enemy 2/2 has the highest attack among opponent followers.
		Assert.Equal(1f, Eval(ai, hand, "INPLAY_COUNT(OPPONENT, FOLLOWER, MAX_ATTACK)"));
	}

	[Fact]
	public void AMinusAfterAnOperatorNegatesTheOperand()
	{
		var field = new AIVirtualField();
		var owner = Card(field, 1, true, 3, 3);
		// Evaluates straight from the parsed expression, with no tag or play score in between.
		float Run(string text) => new AIPolishConvertedExpression(text).EvalArg(owner, EnemyAI.EmptyPlayPtn, field);

		Assert.Equal(-2f, Run("2 * -1"));
		Assert.Equal(-3f, Run("OWN_ATK * -1"));
		// (1+2)*3 = 9, and subtracting the negated 1 gives 10.
		Assert.Equal(10f, Run("(1+2)*3 - -1"));
		// A leading minus before a bracket negates the whole group.
		Assert.Equal(-4f, Run("-(1+3)"));
		// A minus between two operands stays subtraction.
		Assert.Equal(1f, Run("3 - 2"));
	}

	[Fact]
	public void KillerAndMedusaFromClashSkillDestroyWhatTheyFightUnlessIndestructible()
	{
		// The 1/8 target never dies from 1 attack damage, so only the skill can kill it. MEDUSA
		// kills even at 0 attack, an indestructible target survives KILLER, and GUARD kills
		// nothing. The attacker's 3 life outlasts the target's 1 attack in every case.
		foreach (var (skill, attackerAttack, indestructible, dies) in new[] { ("KILLER", 1, false, true), ("MEDUSA", 0, false, true), ("KILLER", 1, true, false), ("GUARD", 1, false, false) })
		{
			var field = new AIVirtualField();
			var attacker = Card(field, 1, true, attackerAttack, 3);
			var target = Card(field, 2, false, 1, 8);
			target.IsIndestructible = indestructible;
			// Running the ClashSkill tag's arguments gives the attacker the named skill before the
			// attack.
			AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("ClashSkill", "", skill).ArgumentExpressions.Execute(attacker, field, EnemyAI.EmptyPlayPtn, null);
			bool used = false;

			Assert.True(AIVirtualAttackSimulator.ExecuteAttack(new AIVirtualAttackInfo(attacker, target), field, true, ref used));

			Assert.Equal(dies, target.IsDead);
			Assert.Equal(dies, field.EnemyDestroyedCards.Contains(target));
			Assert.False(attacker.IsDead);
		}
	}

	[Fact]
	public void TheHandPlayEstimationMakesATokenTheCardMasterHolds()
	{
		const int tokenId = 900031010;
		// Registers the token's stats in the card master so the estimator can build the 2/3 it
		// plays.
		CardMaster.GetInstanceForBattle().AddCardParameter(new CardParameter { CardId = tokenId, Atk = 2, Life = 3, Cost = 2 });
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var hand = Card(ai.CurrentVirtualField, 10, true, 2, 2, false);
		hand.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords("FanfareToken", "", "#" + tokenId + ", 1"));

		// The fanfare yields one in-play estimation, the token, with the card master's attack and
		// life.
		var estimation = Assert.Single(new AIHandPlayEstimator(ai.ParamQuery, 0, hand, null, ai).InplayEstimations);

		Assert.Equal((tokenId, 2, 3), (estimation.BaseId, estimation.Attack, estimation.Life));
		// The token manager holds no entry for this other id.
		Assert.Null(ai.tokenManager.GetTokenFromId(900031020, true));
		// Takes the added parameter out of the card master again.
		CardMaster.GetInstanceForBattle().GetCardParameters().Remove(tokenId);
	}

	[Fact]
	public void ATagWhoseArgumentCannotBeReadIsRejected()
	{
		var ai = new EnemyAI { CurrentVirtualField = new AIVirtualField() };
		var card = Card(ai.CurrentVirtualField, 1, true, 1, 1);
		var asset = new AICardDataAsset { CardID = 1, CardName = "test" };
		// The empty argument cannot be read and the misspelled type matches no tag type, so
		// neither tag is kept.
		asset.TagList.Add(new AIPlayTagAsset { Type = "ClashDamage", Condition = "", Arg = "" });
		asset.TagList.Add(new AIPlayTagAsset { Type = "ClashDamag", Condition = "", Arg = "OPPONENT, FOLLOWER, ALL_SELECT, 2" });

		ai.SetupTags(card, asset);

		Assert.Null(card.TagCollectionContainer.GetTagCollection(AIPlayTagType.ClashDamage));
		// OtherTags stays null, so the rejected tags are not stored there either.
		Assert.Null(card.TagCollectionContainer.OtherTags);
	}
}

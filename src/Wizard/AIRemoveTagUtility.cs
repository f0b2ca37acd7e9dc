/*
 * Handles the AI's removal tags, which remove other tags from their owner when a timing such as
 * attack, clash, last word, turn end, attach or necromance occurs. Each entry point chooses the
 * cards to check and a trigger card. It then asks the owner's removal-tag collection which tags
 * pass for that timing and trigger. It removes the tags those name, and then the removal tags
 * themselves. Each removal updates the field's tag-holder lists. When a collection is given, every
 * removed tag is recorded in it.
 */
using System.Collections.Generic;
using System;

namespace Wizard
{
	/// <summary>
	/// AIで消去タグの処理を行うためのクラス
	/// </summary>
	public static class AIRemoveTagUtility
	{
		/// <summary>
		/// AIが攻撃する際の直前に、消去タグを処理する
		/// DoBeforeAttackEffectで発動するものはこちらで予約等処理する
		/// </summary>
		/// <param name="attacker"></param>
		/// <param name="target"></param>
		/// <param name="field"></param>
		/// <param name="removedTagCollection"></param>
		public static void OnBeforeAttack( BattleCardBase attacker, BattleCardBase target, AIVirtualField field, AIRemovedTagCollection removedTagCollection )
		{
			// The battle cards are mapped to this field's virtual cards, and if either is missing,
			// nothing is processed.
			AIVirtualCard attackerCard = field.SearchVirtualCard( attacker );
			AIVirtualCard targetCard = field.SearchVirtualCard( target );
			if ( attackerCard == null || targetCard == null ) return;
			AISituationInfo attack = new AISituationInfo( attackerCard, targetCard, null, AIOperationType.ATTACK );

			// Attack tags are handled before clash tags, and clash tags are checked only when the
			// target is a unit.
			RegisterWhenAttackRemoveTag( attack, field, removedTagCollection );

			if ( target.IsUnit ) RegisterWhenClashRemoveTag( attack, field, removedTagCollection );
		}

		/// <summary>
		/// ラストワードが実行された時に、消去タグを処理する
		/// </summary>
		/// <param name="destroyCard"></param> 退場時に消去する場合はこのカードも条件を満たしている可能性がある
		/// <param name="field"></param>
		/// <param name="removedTagCollection"></param>
		public static void OnLastwordExecuted( BattleCardBase destroyCard, AIVirtualField field, AIRemovedTagCollection removedTagCollection )
		{
			AIVirtualCard destroyCardVirtual = field.SearchVirtualCard( destroyCard );
			if ( destroyCardVirtual == null ) return;

			// No situation is passed, so the removal runs at once instead of being queued.
			RegisterWhenLastwordRemoveTag( destroyCardVirtual, field, null, removedTagCollection );
		}

		static void RegisterWhenAttackRemoveTag( AISituationInfo attack, AIVirtualField field, AIRemovedTagCollection removedTagCollection )
		{
			AIVirtualCard attackerCard = attack.Actor;
			// For WHEN_ATTACK, the attacker is both the owner whose tags are checked and the
			// trigger.
			ExecuteRemoveTag( attackerCard, field, AIScriptTokenArgType.WHEN_ATTACK, attackerCard, removedTagCollection );
		}

		static void RegisterWhenClashRemoveTag( AISituationInfo attack, AIVirtualField field, AIRemovedTagCollection removedTagCollection )
		{
			AIVirtualCard attackerCard = attack.Actor;
			AIVirtualCard targetCard = attack.ActionTarget;
			// Clash is checked in both directions, with each card acting as the trigger for the
			// other card's tags.
			ExecuteRemoveTag( attackerCard, field, AIScriptTokenArgType.WHEN_CLASH, targetCard, removedTagCollection );
			ExecuteRemoveTag( targetCard, field, AIScriptTokenArgType.WHEN_CLASH, attackerCard, removedTagCollection );
		}

		/// <summary>
		/// 退場、もしくは退場条件を満たした場合に消去タグ処理
		/// </summary>
		/// <param name="destroyCard"></param> 退場時に消去する場合はこのカードも条件を満たしている可能性がある
		/// <param name="field"></param>
		/// <param name="situation"></param>
		/// <param name="collection"></param>
		public static void RegisterWhenLastwordRemoveTag( AIVirtualCard destroyCard, AIVirtualField field, AISituationInfo situation, AIRemovedTagCollection collection )
		{
			// Returns early when no card on the field holds removal tags.
			if ( !field.CardListSet.HasRemoveTagHolders ) return;

			for ( int i = 0; i < field.CardListSet.RemoveTagHolders.Count; i++ )
			{
				AIVirtualCard owner = field.CardListSet.RemoveTagHolders[i];
				// Dead holders and holders without a last-word removal tag are skipped.
				if ( owner.IsDead ) continue;
				if( !owner.TagCollectionContainer.RemoveTags.HasWhenLastwordRemoveTag ) continue;

				// With a situation and no collection, the conditions are checked now and the
				// removal is queued on a new process entry for the destroyed card. Otherwise the
				// removal runs immediately.
				if ( collection == null && situation != null )
				{
					List<AIPlayTag> conditionPassedList = GetConditionPassedRemoveTagList( owner, field, AIScriptTokenArgType.WHEN_LASTWORD, destroyCard );
					if ( conditionPassedList == null || conditionPassedList.Count <= 0 )continue;

					// The queued action captures owner and the passed list, so later removal uses
					// the tags that passed at registration, and nothing is recorded since no
					// collection is given.
					situation.RegisterNewProcessInfo( destroyCard, AISituationTriggerInformation.TriggerType.Undefined )
					.AddExecutingAction( () => ExecuteRemoveTagAndRemoveSelf( conditionPassedList, owner ) );
				}
				else
				{
					// This branch also runs when both collection and situation are null; removal
					// then happens without any record.
					ExecuteRemoveTag( owner, field, AIScriptTokenArgType.WHEN_LASTWORD, destroyCard, collection );
				}
			}
		}

		/// <summary>
		/// ターン終了後に消去するタグの処理
		/// </summary>
		/// <param name="field"></param>
		/// <param name="removedCollection"></param>
		/// <param name="isAlly"></param>
		public static void RegisterWhenTurnEndRemoveTag( AIVirtualField field, AIRemovedTagCollection removedCollection, bool isAlly )
		{
			// The class card of the side whose turn ends is the trigger, and every referable card
			// holding any removal tag is checked.
			AIVirtualCard side = isAlly ? field.AllyClass : field.EnemyClass;
			for ( int i = 0; i < field.CardListSet.AllReferableCards.Count; i++ )
			{
				AIVirtualCard card = field.CardListSet.AllReferableCards[i];
				if ( card.TagCollectionContainer.HasTag( AIPlayTagType.RemoveTag ) )
				{
					ExecuteRemoveTag( card, field, AIScriptTokenArgType.WHEN_TURNEND, side, removedCollection );
				}
			}
		}

		/// <summary>
		/// カードが場入した時に起こる消去タグ処理
		/// </summary>
		/// <param name="field"></param>
		/// <param name="card"></param>
		/// <param name="removedCollection"></param>
		public static void RegisterWhenAttachRemoveTag( AIVirtualField field, AIVirtualCard card , AIRemovedTagCollection removedCollection )
		{
			if ( card.TagCollectionContainer.HasTag( AIPlayTagType.RemoveTag ) )
			{
				// A card entering the field is its own trigger.
				ExecuteRemoveTag( card, field, AIScriptTokenArgType.WHEN_ATTACH, card, removedCollection );
			}
		}

		/// <summary>
		/// 相手のアクションで起こるネクロマンス発動後に起こりうる、ネクロマンス時の消去タグ処理
		/// </summary>
		/// <param name="field"></param>
		/// <param name="removedCollection"></param>
		public static void RegisterWhenNecromanceRemoveTag( AIVirtualField field, AIRemovedTagCollection removedCollection )
		{
			if ( !field.CardListSet.HasRemoveTagHolders ) return;

			// The ally class card is always the trigger, and holders on both sides are checked.
			AIVirtualCard owner = field.AllyClass;
			for ( int i = 0; i < field.CardListSet.RemoveTagHolders.Count; i++ )
			{
				AIVirtualCard card = field.CardListSet.RemoveTagHolders[i];
				if ( !card.IsDead && card.TagCollectionContainer.RemoveTags.HasWhenNecromanceRemoveTag )
				{
					ExecuteRemoveTag( card, field, AIScriptTokenArgType.WHEN_NECROMANCE, owner, removedCollection );
				}
			}

		}

		/// <summary>
		/// 消去タグ処理
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="field"></param>
		/// <param name="timing"></param>
		/// <param name="trigger"></param>
		/// <param name="collection"></param>
		public static void ExecuteRemoveTag( AIVirtualCard owner, AIVirtualField field, AIScriptTokenArgType timing, AIVirtualCard trigger, AIRemovedTagCollection collection )
		{
			List<AIPlayTag> conditionPassedList = GetConditionPassedRemoveTagList( owner, field, timing, trigger );
			// Nothing happens when no removal tag passes its condition.
			if ( conditionPassedList == null || conditionPassedList.Count <= 0 )return;

			ExecuteRemoveTagAndRemoveSelf( conditionPassedList, owner, collection );
		}

		/// <summary>
		/// 削除タグ処理
		/// </summary>
		/// <param name="conditionPassedList"></param>
		/// <param name="owner"></param>
		/// <param name="collection"></param>
		public static void ExecuteRemoveTagAndRemoveSelf( List<AIPlayTag> conditionPassedList, AIVirtualCard owner, AIRemovedTagCollection collection = null )
		{
			// Collects each passed removal tag, so these are removed only after every tag they
			// name is gone.
			List<AIPlayTag> noSelf = null;
			AIVirtualField field = owner.SelfField;
			for ( int i = 0; i < conditionPassedList.Count; i++ )
			{
				AIPlayTag removeTag = conditionPassedList[i];
				// Each passed tag's arguments must be an AIRemoveTag, whose Tag is the tag removed
				// from the owner.
				AIRemoveTag removeTagArgument = removeTag.ArgumentExpressions as AIRemoveTag;
				
				RemoveTagWithUpdatingFieldCardList( owner, removeTagArgument.Tag, field );

				if ( collection != null )
				{
					AIRemovedTagInformation removedTagInfo = removeTagArgument.CreateRemovedTagInformation( owner );
					collection.Add( removedTagInfo );
				}
				noSelf = AIParamQuery.AddElementToList( removeTag, noSelf, false );
			}
			if ( noSelf == null || noSelf.Count <= 0 )return;

			// The second pass removes the removal tags themselves. For example, two passed tags
			// naming A and B remove A, then B, then both removal tags, adding four entries to the
			// collection.
			for ( int i = 0; i < noSelf.Count; i++ )
			{
				AIPlayTag tag = noSelf[i];
				RemoveTagWithUpdatingFieldCardList( owner, tag, field );
				if ( collection != null ) collection.Add( new AIRemovedTagInformation( owner, tag ) );
			}
		}

		public static void RemoveTagWithUpdatingFieldCardList( AIVirtualCard owner, AIPlayTag tag, AIVirtualField field )
		{
			// The owner leaves the field's holder list for that tag only once its last tag of that
			// type is gone, which keeps lists such as RemoveTagHolders in step for the entry
			// points above.
			if ( owner.TagCollectionContainer.RemoveTagAndCheckIsRemovedAllThisType( tag ) )
			{
				field.CardListSet.RemoveCardFromTagHolder( owner, tag );
			}
		}

		static List<AIPlayTag> GetConditionPassedRemoveTagList( AIVirtualCard owner, AIVirtualField field, AIScriptTokenArgType timing, AIVirtualCard trigger )
		{
			// Returns null for cards without removal tags, and callers treat null and an empty
			// list alike.
			if ( !owner.TagCollectionContainer.HasTag( AIPlayTagType.RemoveTag ) ) return null;

			RemoveTagTagCollection collection = owner.TagCollectionContainer.GetTagCollection( AIPlayTagType.RemoveTag, true ) as RemoveTagTagCollection;
			return collection.GetConditionPassedList( owner, field, timing, trigger );
		}
	}
}

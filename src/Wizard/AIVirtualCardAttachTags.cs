/*
 * Gathers attach-tag receiver entries from the tags a virtual card holds, one method for each
 * timing (summon, heal, play, copy, attack, last word, break, evolve, necromance, resonance, turn
 * end). Most timings share one private helper, which filters the card's tags by type and
 * condition. Play and break timings also ask their own typed tag collections. IsEqual matches a
 * virtual card to the battle card it was made from.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The receivers of the attach tags a card holds, by the timing that gives them.</summary>
	public partial class AIVirtualCard
	{
		/// <summary>The virtual card made from this battle card.</summary>
		public bool IsEqual( BattleCardBase origin )
		{
			return origin != null && BaseCard == origin;
		}

		/// <summary>One receiver entry for each held tag of the type whose condition holds, or null.</summary>
		private List<AIAttachTagReceiverInformation> GetAttachTagReceiverInfoList( AIPlayTagType type, List<int> playPtn, AISituationInfo situation )
		{
			var collection = TagCollectionContainer.GetTagCollection( type );
			// Without a collection of this type, or with a collection whose TagList is null, the
			// search falls back to OtherTags. OtherTags mixes tag types, so the type check below
			// is still needed.
			var tags = collection != null && collection.TagList != null ? collection.TagList : TagCollectionContainer.OtherTags;
			if( tags == null ) return null;
			// The result stays null when no tag passes, so callers must expect null, not an empty
			// list.
			List<AIAttachTagReceiverInformation> result = null;
			foreach( var tag in tags )
			{
				var attach = tag.ArgumentExpressions as AIPlayAttachTag;
				// A tag is skipped if it has the wrong type, has no AIPlayAttachTag argument, or
				// fails its condition for this card on SelfField. Each tag that passes adds
				// exactly one receiver entry.
				if( tag.Type != type || attach == null || !tag.CheckCondition( this, playPtn, SelfField, situation ) ) continue;
				result = AIParamQuery.AddElementToList( attach.CreateReceiverInformation( this, playPtn, situation ), result );
			}
			return result;
		}

		public List<AIAttachTagReceiverInformation> GetSummonAttachTagReceiverInfoList( AIVirtualCard summonedCard, List<int> playPtn, AISituationInfo situation )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.SummonAttachTag, playPtn, situation );
		}

		public List<AIAttachTagReceiverInformation> GetHealAttachTagReceiverInfoList( AIVirtualCard healedCard, List<int> playPtn, AISituationInfo situation )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.HealAttachTag, playPtn, situation );
		}

		/// <summary>The played card's own PlayAttachTag tags, and the PlayOtherAttachTag tags of any holder.</summary>
		public List<AIAttachTagReceiverInformation> GetPlayAttachTagReceiverInfoList( AISituationInfo play, AIVirtualField field, List<int> playPtn )
		{
			// The PlayAttachTag tags count only when this card is the situation's actor, meaning
			// it was the card played.
			var own = IsSameCard( play.Actor ) ? GetAttachTagReceiverInfoList( AIPlayTagType.PlayAttachTag, playPtn, play ) : null;
			var other = TagCollectionContainer.GetTagCollection( AIPlayTagType.PlayOtherAttachTag ) as PlayOtherAttachTagTagCollection;
			var otherList = other == null ? null : other.GetConditionPassedAttachTagReceiverInfoList( this, field, playPtn, play );
			// With no PlayOtherAttachTag entries, only the own list is returned, which may be
			// null. Otherwise both lists are combined.
			return otherList == null ? own : AIParamQuery.AddRangeToList( otherList, own );
		}

		public List<AIAttachTagReceiverInformation> GetWhenPlayCopyTagReceiverInfoList( AISituationInfo play, AIVirtualField field )
		{
			// Uses the field's BestPlayPtn as the play pattern, since this method takes none.
			return IsSameCard( play.Actor ) ? GetAttachTagReceiverInfoList( AIPlayTagType.PlayCopyTag, field.BestPlayPtn, play ) : null;
		}

		public List<AIAttachTagReceiverInformation> GetAttackAttachTagReceiveInfoList( AISituationInfo situation, AIVirtualField field )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.AttackAttachTag, field.BestPlayPtn, situation );
		}

		public List<AIAttachTagReceiverInformation> GetLastwordAttachTagReceiverInfoList( AIVirtualField field )
		{
			// Last-word entries are built with no situation, so the tags' conditions are checked
			// against a null situation.
			return GetAttachTagReceiverInfoList( AIPlayTagType.LastwordAttachTag, field.BestPlayPtn, null );
		}

		public List<AIAttachTagReceiverInformation> GetBreakAttachTagReceiverInfoList( AIVirtualField field )
		{
			var breakTags = TagCollectionContainer.GetTagCollection( AIPlayTagType.BreakAttachTag ) as BreakTagCollection;
			// Break tags bypass the shared helper and are checked by the BreakTagCollection
			// itself. A card without that collection yields null.
			return breakTags == null ? null : breakTags.GetConditionPassedAttachTagReceiverInfoList( this, field );
		}

		public List<AIAttachTagReceiverInformation> GetEvoAttachTagReceiverInfoList( AIVirtualField field, AISituationInfo situation )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.EvoAttachTag, field.BestPlayPtn, situation );
		}

		public List<AIAttachTagReceiverInformation> GetNecromanceAttachTagReceiverInfoList( AIVirtualField field )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.NecromanceAttachTag, field.BestPlayPtn, null );
		}

		public List<AIAttachTagReceiverInformation> GetResonanceAttachTagReceiverInfoList( AIVirtualField field )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.ResonanceAttachTag, field.BestPlayPtn, null );
		}

		public List<AIAttachTagReceiverInformation> GetSelfTurnEndAttachTagReceiverInfoList( AIVirtualField field )
		{
			return GetAttachTagReceiverInfoList( AIPlayTagType.TurnEndAttachTag, field.BestPlayPtn, null );
		}
	}
}

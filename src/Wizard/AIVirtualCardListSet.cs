using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>The card lists of a field that the tags search, made from the field's lists when read.</summary>
	public class AIVirtualCardListSet
	{
		private readonly AIVirtualField _field;

		public AIVirtualCardListSet( AIVirtualField field )
		{
			_field = field;
		}

		public List<AIVirtualCard> BothInplayCards { get { return _field.AllyInplayCards.Concat( _field.EnemyInplayCards ).ToList(); } }

		public List<AIVirtualCard> AllyClassAndInplayCards { get { return new[] { _field.AllyClass }.Concat( _field.AllyInplayCards ).ToList(); } }

		public List<AIVirtualCard> EnemyClassAndInplayCards { get { return new[] { _field.EnemyClass }.Concat( _field.EnemyInplayCards ).ToList(); } }

		public List<AIVirtualCard> BothClassAndInplayCards { get { return AllyClassAndInplayCards.Concat( EnemyClassAndInplayCards ).ToList(); } }

		/// <summary>Both leaders, the cards in play and the ally hand.</summary>
		public List<AIVirtualCard> AllReferableCards { get { return BothClassAndInplayCards.Concat( _field.AllyHandCards ).ToList(); } }

		public List<AIVirtualCard> AttackableClassHolders { get { return Holders( AIPlayTagType.AttackableClass ); } }

		public bool HasAttackableClassHolder { get { return AttackableClassHolders != null; } }

		/// <summary>Leaders and cards in play holding a ForceAttackUnit tag, or null.</summary>
		public List<AIVirtualCard> ForceAttackUnitTagHolders { get { return Holders( AIPlayTagType.ForceAttackUnit ); } }

		/// <summary>Leaders and cards in play holding a ForceBerserk tag, or null.</summary>
		public List<AIVirtualCard> ForceBerserkTagHolders { get { return Holders( AIPlayTagType.ForceBerserk ); } }

		/// <summary>Leaders and cards in play holding a RemoveTag tag, or null.</summary>
		public List<AIVirtualCard> RemoveTagHolders { get { return Holders( AIPlayTagType.RemoveTag ); } }

		public bool HasRemoveTagHolders { get { return RemoveTagHolders != null; } }

		public List<AIVirtualCard> SummonTagHolders { get { return Holders( AIPlayTagType.SummonAttachTag ); } }

		public List<AIVirtualCard> TurnStartTagHolders { get { return Holders( AIPlayTagType.TurnStartAttachTag ); } }

		public List<AIVirtualCard> PlayAttachTagHolders { get { return Holders( AIPlayTagType.PlayOtherAttachTag ); } }

		public bool HasPlayAttachTagHolders { get { return PlayAttachTagHolders != null; } }

		public List<AIVirtualCard> WhenNecromanceTagHolders { get { return Holders( AIPlayTagType.NecromanceAttachTag ); } }

		public bool HasWhenNecromanceHolder { get { return WhenNecromanceTagHolders != null; } }

		public List<AIVirtualCard> ResonanceTagHolders { get { return Holders( AIPlayTagType.ResonanceAttachTag ); } }

		public bool HasResonanceHolder { get { return ResonanceTagHolders != null; } }

		public List<AIVirtualCard> SelfTurnEndTagHolders { get { return Holders( AIPlayTagType.TurnEndAttachTag ); } }

		public bool HasSelfTurnEndHolder { get { return SelfTurnEndTagHolders != null; } }

		public List<AIVirtualCard> GetTagHolders( CardListsForReference.TagHolderReferenceType type )
		{
			return Holders( AIPlayTagType.HealAttachTag );
		}

		/// <summary>The holder lists are read from the cards' tags when asked for, so a card without the tag's type has already left them.</summary>
		public void RemoveCardFromTagHolder( AIVirtualCard owner, AIPlayTag tag )
		{
		}

		private List<AIVirtualCard> Holders( AIPlayTagType type )
		{
			var holders = BothClassAndInplayCards.Where( c => c.TagCollectionContainer.HasTag( type ) ).ToList();
			return holders.Count > 0 ? holders : null;
		}

		public List<AIVirtualCard> AllyDestroyedCards { get { return _field.AllyDestroyedCards; } }

		public List<AIVirtualCard> EnemyDestroyedCards { get { return _field.EnemyDestroyedCards; } }
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Attached-tag records: on a card, the tags attached to it; in the AI, the tags attached in
	/// the battle so far. Records of tags that come off at turn end or when their giver leaves are
	/// taken out (and the tag off the card) at that time.
	/// </summary>
	public class AIAttachedTagCollection
	{
		public List<AIAttachedTagInformation> InformationList { get; private set; }

		public AIAttachedTagCollection()
		{
			InformationList = new List<AIAttachedTagInformation>();
		}

		public void AddAttachedTagInformation( AIAttachedTagInformation info )
		{
			InformationList.Add( info );
		}

		/// <summary>Tags attached by cards whose base id is id.</summary>
		public int GetAttachedTagCountFromId( int id )
		{
			return InformationList.FindAll( i => i.Owner != null && i.Owner.BaseId == id ).Count;
		}

		public void RemoveAttachTagAtTurnEnd( AIVirtualCard owner, AIVirtualField field )
		{
			Remove( owner, i => i.RemoveTiming == AIScriptTokenArgType.WHEN_TURNEND );
		}

		public void RemoveAttachTagWhenLeave( AIVirtualCard owner, AIVirtualField field, AIVirtualCard leaveCard )
		{
			Remove( owner, i => i.RemoveTiming == AIScriptTokenArgType.WHEN_LEAVE && leaveCard.IsSameCard( i.Owner ) );
		}

		private void Remove( AIVirtualCard owner, System.Predicate<AIAttachedTagInformation> match )
		{
			foreach( var info in InformationList.FindAll( match ) )
			{
				InformationList.Remove( info );
				if( owner != null && owner.TagCollectionContainer.AttachedTags == this ) owner.TagCollectionContainer.RemoveTag( info.Tag );
			}
		}
	}
}

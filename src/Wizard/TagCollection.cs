using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// The tags of one card that one kind of evaluation reads. MANAGED_TAG_TYPES names the tag
	/// types a collection takes; null means the one type of its name.
	/// </summary>
	public abstract class TagCollection
	{
		public List<AIPlayTag> TagList { get; private set; }

		public bool HasTag { get { return TagList != null && TagList.Count > 0; } }

		protected virtual AIPlayTagType[] MANAGED_TAG_TYPES { get { return null; } }

		public AIPlayTagType[] ManagedTagTypes { get { return MANAGED_TAG_TYPES; } }

		protected TagCollection()
		{
			TagList = null;
		}

		protected TagCollection( TagCollection param )
		{
			TagList = AIPlayTagInitializingUtility.CloneTagList( param.TagList );
		}

		public abstract TagCollection Clone();

		public virtual void AddTag( AIPlayTag tag )
		{
			TagList = AIParamQuery.AddElementToList( tag, TagList );
		}

		/// <summary>Takes a tag out of the collection and of the collection's own lists.</summary>
		public void RemoveTag( AIPlayTag tag )
		{
			if( TagList != null ) TagList.Remove( tag );
			RemoveTagFromManagedTagList( tag );
		}

		protected virtual void RemoveTagFromManagedTagList( AIPlayTag tag )
		{
		}

		protected static bool RemoveTagFromList( List<AIPlayTag> list, AIPlayTag tag )
		{
			return list != null && list.Remove( tag );
		}

		/// <summary>Indexes in TagList of the tags whose condition holds, or null.</summary>
		protected List<int> GetConditionPassedIndexList( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			List<int> result = null;
			for( int i = 0; TagList != null && i < TagList.Count; i++ )
			{
				if( TagList[i].CheckCondition( tagOwner, playPtn, field, situation ) ) result = AIParamQuery.AddElementToList( i, result );
			}
			return result;
		}

		public virtual void Clear()
		{
			if( TagList != null ) TagList.Clear();
		}
	}
}

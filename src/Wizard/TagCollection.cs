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

		public virtual void Clear()
		{
			if( TagList != null ) TagList.Clear();
		}
	}
}

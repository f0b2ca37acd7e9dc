/*
 * Keeps a second, lazily created list of the tags whose attach-style argument has WHEN_PLAY
 * timing, next to the base collection's list of all tags, and runs those tags when a play action
 * is simulated. AddTag sorts tags into it, Clear sets it back to null, Clone copies it, and
 * RemoveTagFromManagedTagList removes from it.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AttachStyleTagCollection : TagCollection
	{
		/// <summary>
		/// Null until the first WHEN_PLAY tag is added; HasWhenPlayTag treats null and empty the
		/// same.
		/// </summary>
		public List<AIPlayTag> WhenPlayTagList { get; private set; }

		public bool HasWhenPlayTag
		{
			get { return WhenPlayTagList != null && WhenPlayTagList.Count > 0; }
		}

		public AttachStyleTagCollection()
		{
			WhenPlayTagList = null;
		}

		private AttachStyleTagCollection(AttachStyleTagCollection param) : base(param)
		{
			if (param.HasWhenPlayTag)
			{
				// A new list is built so the clone and the source can change their tags
				// separately; if the source has none, the clone's list stays null.
				WhenPlayTagList = new List<AIPlayTag>(param.WhenPlayTagList);
			}
		}

		public override TagCollection Clone()
		{
			return new AttachStyleTagCollection(this);
		}

		public void ExecuteAttachStyleWhenPlay(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
		{
			// Only a PLAY action triggers when-play attach styles; any other action type returns
			// without checking a tag.
			if (situation.ActionType != AIOperationType.PLAY)
			{
				return;
			}

			for (int i = 0; i < WhenPlayTagList.Count; i++)
			{
				AIPlayTag tag = WhenPlayTagList[i];
				if (tag.CheckCondition(owner, playPtn, field, null))
				{
					(tag.ArgumentExpressions as AIAttachStyle).CheckWhenPlayActivatorAndExecute(owner, field, playPtn, situation);
				}
			}
		}

		public override void AddTag(AIPlayTag tag)
		{
			base.AddTag(tag);
			// Every tag goes into the base collection, but only tags with WHEN_PLAY timing are
			// also kept here.
			if ((tag.ArgumentExpressions as AIAttachStyle).AttachTiming == AIScriptTokenArgType.WHEN_PLAY)
			{
				if (WhenPlayTagList == null)
				{
					WhenPlayTagList = new List<AIPlayTag>();
				}
				WhenPlayTagList.Add(tag);
			}
		}

		public override void Clear()
		{
			base.Clear();
			if (HasWhenPlayTag)
			{
				WhenPlayTagList.Clear();
				WhenPlayTagList = null;
			}
		}

		protected override void RemoveTagFromManagedTagList(AIPlayTag tag)
		{
			RemoveTagFromList(WhenPlayTagList, tag);
		}
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A card's RemoveTag tags, by the timing at which they remove.</summary>
	public class RemoveTagTagCollection : TagCollection
	{
		public RemoveTagTagCollection() { }

		private RemoveTagTagCollection( RemoveTagTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new RemoveTagTagCollection( this );
		}

		private bool HasTiming( AIScriptTokenArgType timing )
		{
			return TagList != null && TagList.Exists( t => t.ArgumentExpressions is AIRemoveTag && ( (AIRemoveTag)t.ArgumentExpressions ).Timing == timing );
		}

		public bool HasWhenLastwordRemoveTag { get { return HasTiming( AIScriptTokenArgType.WHEN_LASTWORD ); } }

		public bool HasWhenNecromanceRemoveTag { get { return HasTiming( AIScriptTokenArgType.WHEN_NECROMANCE ); } }

		/// <summary>The RemoveTag tags of the timing whose condition holds and whose trigger filters the trigger card matches, or null.</summary>
		public List<AIPlayTag> GetConditionPassedList( AIVirtualCard owner, AIVirtualField field, AIScriptTokenArgType timing, AIVirtualCard trigger )
		{
			List<AIPlayTag> passed = null;
			for( int i = 0; TagList != null && i < TagList.Count; i++ )
			{
				var arg = TagList[i].ArgumentExpressions as AIRemoveTag;
				if( arg == null || arg.Timing != timing || !TagList[i].CheckCondition( owner, field.BestPlayPtn, field, null ) || !arg.IsTriggerMatched( trigger, owner, field ) ) continue;
				passed = AIParamQuery.AddElementToList( TagList[i], passed, false );
			}
			return passed;
		}
	}
}

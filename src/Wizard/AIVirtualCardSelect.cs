using System.Collections.Generic;

namespace Wizard
{
	public partial class AIVirtualCard
	{
		/// <summary>True for a card that cannot be destroyed.</summary>
		public bool IsIndestructible { get; set; }

		/// <summary>The target selections of the card's when-play tags that let the player select (TARGET_SELECT, SECOND_TARGET_SELECT).</summary>
		public List<AIVirtualTargetSelectInfo> CreateAIVirtualSelectInfo( AIVirtualField field, AIVirtualTargetSelectAction action )
		{
			var list = new List<AIVirtualTargetSelectInfo>();
			if( TagCollectionContainer.OtherTags == null ) return list;
			foreach( var tag in TagCollectionContainer.OtherTags )
			{
				var arg = tag.ArgumentExpressions as AIWhenPlayTagArgument;
				if( arg == null || arg.SelectType != AIScriptTokenArgType.TARGET_SELECT && arg.SelectType != AIScriptTokenArgType.SECOND_TARGET_SELECT ) continue;
				var candidates = AITargetSelectFilteringUtility.SelectCandidatesWithForceTargeting( arg.GetTargetsFromField( this, field, field.BestPlayPtn, action, true ), this, field.BestPlayPtn );
				list.Add( new AIVirtualTargetSelectInfo( TargetSelectType.Default, arg.GetRemovalType(), candidates ) );
			}
			return list;
		}
	}
}

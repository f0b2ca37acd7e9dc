/*
 * Sorts each added tag into one of two lists. A tag whose argument is a use-min argument with
 * IsUseMin set goes only to the use-min list. Every other tag goes through the base collection and
 * also onto the non-use-min list. Both lists stay null until their first tag, which is why the Has
 * properties check for null.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A collection whose USE_MIN tags (the smallest value counts) are kept apart from the summed ones.</summary>
	public abstract class AIUseMinTagCollection : TagCollection
	{
		protected List<AIPlayTag> _useMinTagList;
		protected List<AIPlayTag> _nonUseMinTagList;

		public bool HasUseMinTag { get { return _useMinTagList != null && _useMinTagList.Count > 0; } }

		public bool HasNonUseMinTag { get { return _nonUseMinTagList != null && _nonUseMinTagList.Count > 0; } }

		protected AIUseMinTagCollection() { }

		protected AIUseMinTagCollection( AIUseMinTagCollection param ) : base( param )
		{
			_useMinTagList = AIPlayTagInitializingUtility.CloneTagList( param._useMinTagList );
			_nonUseMinTagList = AIPlayTagInitializingUtility.CloneTagList( param._nonUseMinTagList );
		}

		public override void AddTag( AIPlayTag tag )
		{
			var useMin = tag.ArgumentExpressions as AIUseMinArgument;
			// A use-min tag returns before base.AddTag, so the base collection never holds it.
			// Only the non-use-min tags reach the base.
			if( useMin != null && useMin.IsUseMin )
			{
				_useMinTagList = AIParamQuery.AddElementToList( tag, _useMinTagList );
				return;
			}
			base.AddTag( tag );
			_nonUseMinTagList = AIParamQuery.AddElementToList( tag, _nonUseMinTagList );
		}
	}
}

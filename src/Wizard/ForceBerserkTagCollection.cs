using System.Collections.Generic;

namespace Wizard
{
	/// <summary>ForceBerserk tags: the owner's side counts as berserk while one of them holds.</summary>
	public class ForceBerserkTagCollection : TagCollection
	{
		public ForceBerserkTagCollection()
		{
		}

		private ForceBerserkTagCollection(ForceBerserkTagCollection tagCollection)
			: base(tagCollection)
		{
		}

		public override TagCollection Clone()
		{
			return new ForceBerserkTagCollection(this);
		}

		public bool IsForceBerserk(AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation)
		{
			return GetConditionPassedIndexList(tagOwner, tagOwner.SelfField, playPtn, situation) != null;
		}
	}
}

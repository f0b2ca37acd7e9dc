/*
 * A TagCollection that manages HealAttachTag alone; its two properties expose the base's HasTag
 * and TagList under heal names, and Clone copies through the private copy constructor.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The tags a card gives when a card is healed.</summary>
	public class HealTagCollection : TagCollection
	{
		protected override AIPlayTagType[] MANAGED_TAG_TYPES { get { return new[] { AIPlayTagType.HealAttachTag }; } }

		public bool HasHealAttachTag { get { return HasTag; } }

		public List<AIPlayTag> HealAttachTagList { get { return TagList; } }

		public HealTagCollection() { }

		private HealTagCollection( HealTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new HealTagCollection( this );
		}
	}
}

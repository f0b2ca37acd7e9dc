namespace Wizard
{
	/// <summary>The tags a card gives when a card is summoned.</summary>
	public class SummonTagCollection : TagCollection
	{
		protected override AIPlayTagType[] MANAGED_TAG_TYPES { get { return new[] { AIPlayTagType.SummonAttachTag }; } }

		public bool HasSummonAttachTag { get { return HasTag; } }

		public SummonTagCollection() { }

		private SummonTagCollection( SummonTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new SummonTagCollection( this );
		}
	}
}

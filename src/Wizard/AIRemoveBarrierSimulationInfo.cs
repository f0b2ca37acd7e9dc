namespace Wizard
{
	/// <summary>
	/// Barriers a simulation expects a card to get (or lose) before damage lands, applied to a
	/// damage amount by SimulateDamageAmount on top of the card's own barriers.
	/// </summary>
	public class AIRemoveBarrierSimulationInfo
	{
		public AIVirtualCard Owner { get; private set; }

		private readonly AIBarrierInfoCollection _barriers = new AIBarrierInfoCollection();

		public AIRemoveBarrierSimulationInfo( AIVirtualCard owner )
		{
			Owner = owner;
		}

		public void AddDamageCutAmount( int value, AIDamageType damageType )
		{
			_barriers.AddDamageCutInfo( value, damageType, false );
		}

		public void AddDamageClippingInfo( int value, int max, AIDamageType damageType )
		{
			_barriers.AddDamageClippingInfo( value, damageType, max, false );
		}

		public int SimulateDamageAmount( int damage, AIDamageType damageType = AIDamageType.Skill )
		{
			return _barriers.SimulateDamageAmount( Owner.BarrierInfoCollection.SimulateDamageAmount( damage, damageType ), damageType );
		}
	}
}

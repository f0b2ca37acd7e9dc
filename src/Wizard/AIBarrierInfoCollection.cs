/*
 * Keeps a card's barriers in the order they were added and passes a damage value through them. Add
 * skips an exact repeat only when asked to. Each removal drops every barrier that matches its
 * type, value and damage type.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// The barriers on one card: damage cuts (damage lowered by the value) and damage clips
	/// (damage capped at the value), each for one damage type or All.
	/// </summary>
	public class AIBarrierInfoCollection
	{
		private class Barrier
		{
			public AIBarrierType Type;
			public int Value;
			public int Max;
			public AIDamageType DamageType;
		}

		private readonly List<Barrier> _barriers = new List<Barrier>();

		public int Count { get { return _barriers.Count; } }

		public void AddDamageCutInfo( int value, AIDamageType damageType, bool isDuplicateCheck )
		{
			Add( AIBarrierType.DamageCut, value, 0, damageType, isDuplicateCheck );
		}

		public void AddDamageClippingInfo( int value, AIDamageType damageType, int max, bool isDuplicateCheck )
		{
			Add( AIBarrierType.DamageClipping, value, max, damageType, isDuplicateCheck );
		}

		public void DepriveDamageCut( int value, AIDamageType damageType )
		{
			_barriers.RemoveAll( b => b.Type == AIBarrierType.DamageCut && b.Value == value && b.DamageType == damageType );
		}

		public void DepriveDamageClipping( int value, AIDamageType damageType, int max )
		{
			_barriers.RemoveAll( b => b.Type == AIBarrierType.DamageClipping && b.Value == value && b.DamageType == damageType );
		}

		/// <summary>The damage left after every barrier for this damage type.</summary>
		public int SimulateDamageAmount( int damage, AIDamageType damageType )
		{
			foreach( var b in _barriers )
			{
				// A barrier of damage type All applies to every damage.
				if( b.DamageType != AIDamageType.All && b.DamageType != damageType ) continue;
				// Barriers apply in insertion order, so order changes the result. Damage 5 through
				// a cut of 2 and then a clip of 1 becomes 3 and then 1; with the clip first it
				// becomes 1 and then 0. A cut never takes damage below 0, and a clip caps it at
				// Value.
				damage = b.Type == AIBarrierType.DamageCut ? System.Math.Max( 0, damage - b.Value ) : System.Math.Min( damage, b.Value );
			}
			return damage;
		}

		public AIBarrierInfoCollection Clone()
		{
			var copy = new AIBarrierInfoCollection();
			// The copy has its own list, so adding or removing barriers on one collection leaves
			// the other as it was.
			copy._barriers.AddRange( _barriers );
			return copy;
		}

		private void Add( AIBarrierType type, int value, int max, AIDamageType damageType, bool isDuplicateCheck )
		{
			// The repeat test compares type, value and damage type only, not max.
			if( isDuplicateCheck && _barriers.Exists( b => b.Type == type && b.Value == value && b.DamageType == damageType ) ) return;
			_barriers.Add( new Barrier { Type = type, Value = value, Max = max, DamageType = damageType } );
		}
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Activate-count tags of a card. A tag's hash comes from its type and argument text, so a
	/// cloned tag keeps the hash its counter was registered under.
	/// </summary>
	public class ActivateCountTagCollection : TagCollection
	{
		private static readonly AIPlayTagType[] _managedTypes =
		{
			AIPlayTagType.PlayActivateCount, AIPlayTagType.AttackActivateCount, AIPlayTagType.ClashActivateCount,
			AIPlayTagType.BreakActivateCount, AIPlayTagType.BanishActivateCount, AIPlayTagType.DamagedActivateCount,
			AIPlayTagType.BuffActivateCounnt, AIPlayTagType.TurnEndActivateCount, AIPlayTagType.HealActivateCount,
			AIPlayTagType.NecromanceActivateCount, AIPlayTagType.EvoActivateCount,
		};

		protected override AIPlayTagType[] MANAGED_TAG_TYPES { get { return _managedTypes; } }

		public ActivateCountTagCollection() { }

		private ActivateCountTagCollection( ActivateCountTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new ActivateCountTagCollection( this );
		}

		public ulong GetTagHash( int index )
		{
			var tag = TagList[index];
			ulong hash = 14695981039346656037UL;
			foreach( char c in tag.Type + "/" + tag.ArgumentExpressions.Text )
			{
				hash = unchecked( ( hash ^ c ) * 1099511628211UL );
			}
			return hash;
		}

		public bool IsRegistedTagHash( ulong hash )
		{
			for( int i = 0; TagList != null && i < TagList.Count; i++ )
			{
				if( GetTagHash( i ) == hash ) return true;
			}
			return false;
		}
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The tags each skill (card and skill hash) generated, to take them off when the skill is lost.</summary>
	public class AIGenerateTagOwnerTable
	{
		private readonly List<KeyValuePair<AIVirtualCard, string>> _owners = new List<KeyValuePair<AIVirtualCard, string>>();
		private readonly List<List<AIPlayTag>> _tags = new List<List<AIPlayTag>>();

		private int IndexOf( AIVirtualCard card, string skillHash )
		{
			return _owners.FindIndex( o => o.Key.IsSameCard( card ) && o.Value == skillHash );
		}

		public void Register( AIVirtualCard card, string skillHash, List<AIPlayTag> tags )
		{
			_owners.Add( new KeyValuePair<AIVirtualCard, string>( card, skillHash ) );
			_tags.Add( tags );
		}

		/// <summary>Takes the record of the skill's tags out of the table; null when it has none.</summary>
		public List<AIPlayTag> Take( AIVirtualCard card, string skillHash )
		{
			var index = IndexOf( card, skillHash );
			if( index < 0 ) return null;
			var tags = _tags[index];
			_owners.RemoveAt( index );
			_tags.RemoveAt( index );
			return tags;
		}
	}
}

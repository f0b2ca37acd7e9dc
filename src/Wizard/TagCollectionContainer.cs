using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// A card's tag collections by tag type. Each collection class takes the types of its
	/// MANAGED_TAG_TYPES, or else the one type of its name (PlayBonusTagCollection: PlayBonus);
	/// a tag of a type with no collection class is kept in OtherTags.
	/// </summary>
	public class TagCollectionContainer
	{
		private static Dictionary<AIPlayTagType, Type> _collectionTypes;

		private Dictionary<AIPlayTagType, TagCollection> _collections = new Dictionary<AIPlayTagType, TagCollection>();

		public List<AIPlayTag> OtherTags { get; private set; }

		/// <summary>The tags other cards attached to this card, or null.</summary>
		public AIAttachedTagCollection AttachedTags { get; private set; }

		private static Dictionary<AIPlayTagType, Type> CollectionTypes
		{
			get
			{
				if( _collectionTypes == null )
				{
					_collectionTypes = new Dictionary<AIPlayTagType, Type>();
					var types = typeof( TagCollection ).Assembly.GetTypes().Where( t => t.IsSubclassOf( typeof( TagCollection ) ) && !t.IsAbstract && t.GetConstructor( Type.EmptyTypes ) != null );
					foreach( var type in types )
					{
						var managed = ( (TagCollection)Activator.CreateInstance( type ) ).ManagedTagTypes;
						AIPlayTagType single;
						if( managed == null && Enum.TryParse( type.Name.Replace( "TagCollection", "" ), out single ) ) managed = new[] { single };
						if( managed == null ) continue;
						foreach( var tagType in managed ) _collectionTypes[tagType] = type;
					}
				}
				return _collectionTypes;
			}
		}

		public void AddTag( AIPlayTag tag )
		{
			if( tag == null ) return;
			Type collectionType;
			if( !CollectionTypes.TryGetValue( tag.Type, out collectionType ) )
			{
				OtherTags = AIParamQuery.AddElementToList( tag, OtherTags );
				return;
			}
			var collection = _collections.Values.FirstOrDefault( c => c.GetType() == collectionType ) ?? (TagCollection)Activator.CreateInstance( collectionType );
			_collections[tag.Type] = collection;
			collection.AddTag( tag );
		}

		/// <summary>Takes an attached tag: kept with the card's tags and recorded as attached.</summary>
		public void AttachTag( AIAttachedTagInformation info, AIVirtualCard receiver )
		{
			AddTag( info.Tag );
			if( AttachedTags == null ) AttachedTags = new AIAttachedTagCollection();
			AttachedTags.AddAttachedTagInformation( info );
		}

		public void RemoveTag( AIPlayTag tag )
		{
			var collection = tag == null ? null : GetTagCollection( tag.Type );
			if( collection != null ) collection.RemoveTag( tag );
			else if( OtherTags != null ) OtherTags.Remove( tag );
		}

		/// <summary>
		/// Removes the held tag that is tag or has its type and argument text (a tag named by a
		/// RemoveTag or recorded on another field); true when no tag of the type is left.
		/// </summary>
		public bool RemoveTagAndCheckIsRemovedAllThisType( AIPlayTag tag )
		{
			if( tag == null ) return false;
			var collection = GetTagCollection( tag.Type );
			var held = collection != null && collection.TagList != null ? collection.TagList : OtherTags;
			var match = held == null ? null : held.Find( t => t == tag ) ?? held.Find( t => t.Type == tag.Type && t.ArgumentExpressions.Text == tag.ArgumentExpressions.Text );
			if( match != null ) RemoveTag( match );
			return !HasTag( tag.Type );
		}

		/// <summary>The collection holding the type's tags, or null.</summary>
		public TagCollection GetTagCollection( AIPlayTagType type )
		{
			TagCollection collection;
			return _collections.TryGetValue( type, out collection ) ? collection : null;
		}

		/// <summary>The same; the flag tells that the caller knows the card holds the type.</summary>
		public TagCollection GetTagCollection( AIPlayTagType type, bool isHeld )
		{
			return GetTagCollection( type );
		}

		/// <summary>The collection of a class, whatever type it was kept under, or null.</summary>
		public T GetTagCollection<T>() where T : TagCollection
		{
			return _collections.Values.OfType<T>().FirstOrDefault();
		}

		public ActivateCountTagCollection ActivateCountTags { get { return GetTagCollection<ActivateCountTagCollection>(); } }

		public CountdownShieldTagCollection CountdownShieldTags { get { return GetTagCollection( AIPlayTagType.CountdownShield ) as CountdownShieldTagCollection; } }

		public ClashTagCollection ClashTags { get { return GetTagCollection<ClashTagCollection>(); } }

		public SummonTagCollection SummonTags { get { return GetTagCollection<SummonTagCollection>(); } }

		public HealTagCollection HealTags { get { return GetTagCollection<HealTagCollection>(); } }

		public RemoveTagTagCollection RemoveTags { get { return GetTagCollection( AIPlayTagType.RemoveTag ) as RemoveTagTagCollection; } }

		public RemoveBarrierTagCollection RemoveBarrierTags { get { return GetTagCollection( AIPlayTagType.RemoveBarrier ) as RemoveBarrierTagCollection; } }

		public bool HasTag( AIPlayTagType type )
		{
			var collection = GetTagCollection( type );
			return collection != null && collection.HasTag && collection.TagList.Any( t => t.Type == type )
				|| OtherTags != null && OtherTags.Any( t => t.Type == type );
		}

		private static void MapTags( List<AIPlayTag> originals, List<AIPlayTag> copies, Dictionary<AIPlayTag, AIPlayTag> map )
		{
			for( int i = 0; originals != null && copies != null && i < originals.Count && i < copies.Count; i++ ) map[originals[i]] = copies[i];
		}

		/// <summary>A copy whose collections (and their tags) are clones.</summary>
		public TagCollectionContainer Clone()
		{
			var copy = new TagCollectionContainer();
			var clones = new Dictionary<TagCollection, TagCollection>();
			foreach( var pair in _collections )
			{
				if( !clones.ContainsKey( pair.Value ) ) clones[pair.Value] = pair.Value.Clone();
				copy._collections[pair.Key] = clones[pair.Value];
			}
			copy.OtherTags = AIPlayTagInitializingUtility.CloneTagList( OtherTags );
			if( AttachedTags != null )
			{
				// the records point at the copies of their tags
				var tagCopies = new Dictionary<AIPlayTag, AIPlayTag>();
				foreach( var pair in clones ) MapTags( pair.Key.TagList, pair.Value.TagList, tagCopies );
				MapTags( OtherTags, copy.OtherTags, tagCopies );
				copy.AttachedTags = new AIAttachedTagCollection();
				foreach( var info in AttachedTags.InformationList )
				{
					AIPlayTag tagCopy;
					copy.AttachedTags.AddAttachedTagInformation( new AIAttachedTagInformation( tagCopies.TryGetValue( info.Tag, out tagCopy ) ? tagCopy : info.Tag, info.RemoveTiming, info.Owner, info.Receiver ) );
				}
			}
			return copy;
		}
	}
}

/*
 * Keeps a card's AI tags in step with skills the battle added or lost. The owner table records
 * which tag instances each card and skill hash produced. For each changed card, lost skills are
 * handled first, and their recorded tags are removed. Each added skill found in receivedTags then
 * gets fresh clones, which are attached and registered.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Gives cards the AI tags of the skills the battle attached to them, and takes them off when the skills are lost.</summary>
	public static class AIGenerateTagUtility
	{
		public static void ExecuteGenerateTag( AIFieldDiffSituationInfo diff, AIVirtualField field, AIAttachedTagCollection attachedTagCollection, AIRemovedTagCollection removedTagCollection, AIGenerateTagOwnerTable generateTagOwnerTable, Dictionary<string, List<AIPlayTag>> receivedTags )
		{
			// Null lost or added lists are skipped per card by the loop conditions.
			if( diff.SkillChangedCardList == null ) return;
			foreach( var changed in diff.SkillChangedCardList )
			{
				var card = changed.Card;
				for( int i = 0; changed.LostSkillHashList != null && i < changed.LostSkillHashList.Count; i++ )
				{
					var generated = generateTagOwnerTable.Take( card, changed.LostSkillHashList[i] );
					if( generated != null ) generated.ForEach( card.TagCollectionContainer.RemoveTag );
				}
				for( int i = 0; changed.NewAddedSkillHashList != null && i < changed.NewAddedSkillHashList.Count; i++ )
				{
					List<AIPlayTag> tags;
					// A hash absent from receivedTags is never registered, so losing it later
					// removes nothing.
					if( !receivedTags.TryGetValue( changed.NewAddedSkillHashList[i], out tags ) ) continue;
					// Cloning gives the card its own instances, which the table can later remove
					// exactly.
					var generated = AIPlayTagInitializingUtility.CloneTagList( tags );
					generated.ForEach( card.TagCollectionContainer.AddTag );
					generateTagOwnerTable.Register( card, changed.NewAddedSkillHashList[i], generated );
				}
			}
		}
	}
}

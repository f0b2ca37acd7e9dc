using System.Collections.Generic;

namespace Wizard
{
	/// <summary>The tags a card gives when a turn starts.</summary>
	public class TurnStartTagCollection : TagCollection
	{
		protected override AIPlayTagType[] MANAGED_TAG_TYPES { get { return new[] { AIPlayTagType.TurnStartAttachTag }; } }

		public bool HasTurnStartAttachTag { get { return HasTag; } }

		public TurnStartTagCollection() { }

		private TurnStartTagCollection( TurnStartTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new TurnStartTagCollection( this );
		}

		/// <summary>Receivers of the tags whose condition holds and whose trigger filters pass the leader of the side whose turn starts (ALLY or ENEMY), or null.</summary>
		public List<AIAttachTagReceiverInformation> GetTurnStartAttachTagReceiverInfoList( AIVirtualCard owner, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType turnStartSide )
		{
			var field = owner.SelfField;
			var leader = turnStartSide == AIScriptTokenArgType.ALLY ? field.AllyClass : field.EnemyClass;
			List<AIAttachTagReceiverInformation> result = null;
			for( int i = 0; TagList != null && i < TagList.Count; i++ )
			{
				var attach = TagList[i].ArgumentExpressions as AIPlayAttachTag;
				if( attach == null || !TagList[i].CheckCondition( owner, playPtn, field, situation ) || !attach.CheckTriggerLegal( leader, owner, playPtn, situation ) ) continue;
				result = AIParamQuery.AddElementToList( attach.CreateReceiverInformation( owner, playPtn, situation ), result );
			}
			return result;
		}
	}
}

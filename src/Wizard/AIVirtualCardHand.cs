using System.Collections.Generic;
using static Wizard.Data;

namespace Wizard
{
	/// <summary>A virtual card's hand entry and what skills' targeting reads of it.</summary>
	public partial class AIVirtualCard
	{
		/// <summary>The card this one was before it transformed, or null.</summary>
		public AIVirtualCard BeforeTransformCard { get; set; }

		/// <summary>Opponent skills cannot select this card.</summary>
		public bool CantBeFocusedSkill { get; set; }

		/// <summary>Opponent skills that select must select this card.</summary>
		public bool IsAttractSkillTarget { get; set; }

		public void AddToHand()
		{
			SelfField.AddHandCard( this );
		}

		/// <summary>A token a skill put in hand: it starts there with the AI tags the master gives its card.</summary>
		public void InitAtDrawToken( AIVirtualCard tagOwner, AISituationInfo situation )
		{
			IsDead = false;
			IsOnField = false;
			var asset = Master.AIBasicDataList.Find( a => a.CardID == BaseId );
			if( asset != null && SelfField.AI != null ) SelfField.AI.SetupTags( this, asset );
		}
	}
}

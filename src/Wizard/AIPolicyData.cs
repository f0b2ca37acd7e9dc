using System;
using System.Collections.Generic;
using Wizard.Script;

namespace Wizard
{
	/// <summary>
	/// One AI policy of a deck: its type, condition and argument, written like an AI tag. The
	/// argument class is the class named "AI" and the type (DelayTurnEndTime: AIDelayTurnEndTime).
	/// </summary>
	public class AIPolicyData
	{
		public AIPolicyType Type { get; private set; }

		public AIConditionExpressions Condition { get; private set; }

		public AIScriptArgumentExpressions Argument { get; private set; }

		public AIPolicyData( AIPolicyType type, string condition, string arg )
		{
			Type = type;
			Condition = new AIConditionExpressions( condition );
			// The player emote policies (PlayerEmoOnTurnEnd ...) take the class of the full word (AIPlayerEmoteOnTurnEnd).
			var argClass = System.Type.GetType( "Wizard.AI" + type ) ?? System.Type.GetType( "Wizard.AI" + type.ToString().Replace( "Emo", "Emote" ) );
			Argument = argClass != null && typeof( AIScriptArgumentExpressions ).IsAssignableFrom( argClass )
				? (AIScriptArgumentExpressions)Activator.CreateInstance( argClass, arg ?? "" )
				: new AIScriptArgumentExpressions( arg );
		}

		public bool CheckCondition( AIVirtualCard owner, List<int> playPtn, AIVirtualField field )
		{
			return Condition.CheckCondition( owner, playPtn, field, null );
		}
	}
}

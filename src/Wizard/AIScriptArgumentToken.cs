using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A constant tag (filter, select type, timing ...); as a value it is its enum number.</summary>
	public class AIScriptArgumentToken : AIScriptTokenBase
	{
		public AIScriptTokenArgType ArgumentType { get; set; }

		public override bool IsOperand { get { return true; } }

		public AIScriptArgumentToken( AIScriptTokenArgType type )
		{
			Type = AIScriptTokenType.ARG;
			ArgumentType = type;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return (float)ArgumentType;
		}
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A fixed id (card id, skill owner id), written '#' and the number.</summary>
	public class AIScriptIDToken : AIScriptTokenBase
	{
		public int ID { get; private set; }

		public override bool IsOperand { get { return true; } }

		public AIScriptIDToken( int id )
		{
			Type = AIScriptTokenType.ID;
			ID = id;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return ID;
		}
	}
}

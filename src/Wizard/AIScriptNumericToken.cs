/*
 * Holds one constant number of an expression, returned by Eval whatever the owner, field or
 * situation; Tokenize also makes one holding -1 for a unary minus.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIScriptNumericToken : AIScriptTokenBase
	{
		private readonly float _value;

		public override float Value { get { return _value; } }

		public override bool IsOperand { get { return true; } }

		public AIScriptNumericToken( float value )
		{
			Type = AIScriptTokenType.NUMERIC;
			_value = value;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return Value;
		}
	}
}

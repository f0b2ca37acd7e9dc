using System;
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// One token of a rule-script expression. Operand tokens evaluate to a number; operator tokens
	/// are applied by AIPolishConvertedExpression.
	/// </summary>
	public abstract class AIScriptTokenBase
	{
		public AIScriptTokenType Type { get; protected set; }

		public virtual bool IsOperand { get { return false; } }

		/// <summary>The written number of a numeric token; 0 for others.</summary>
		public virtual float Value { get { return 0f; } }

		public virtual float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return 0f;
		}

		/// <summary>
		/// Builds the token for one word: a number, '#' and a number for an ID, an operator,
		/// or the name of a function, variable or argument.
		/// </summary>
		public static AIScriptTokenBase Create( string word )
		{
			float number;
			if( word.StartsWith( "#" ) && int.TryParse( word.Substring( 1 ), out int id ) ) return new AIScriptIDToken( id );
			if( float.TryParse( word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number ) ) return new AIScriptNumericToken( number );
			if( AIScriptOperatorToken.TryCreate( word, out AIScriptOperatorToken op ) ) return op;
			if( Enum.TryParse( word, out AIScriptTokenFuncType func ) && func != AIScriptTokenFuncType.NONE ) return new AIScriptFuncToken( func );
			if( Enum.TryParse( word, out AIScriptTokenVariableType variable ) && variable != AIScriptTokenVariableType.NONE ) return new AIScriptVariableToken( variable );
			if( Enum.TryParse( word, out AIScriptTokenArgType arg ) ) return new AIScriptArgumentToken( arg );
			AIConsoleUtility.LogError( "AIScript: unknown word " + word );
			return new AIScriptArgumentToken( AIScriptTokenArgType.NONE );
		}
	}
}

/*
 * Maps script words to operator token types, ranks the binary operators by binding priority and
 * computes each one on two floats. MAX and MIN are the exceptions: they count as operands and fold
 * their own argument list. Tokens are built only through TryCreate or CreateNegation. Comparisons
 * and logical operators yield 1 or 0, and division or remainder by zero yields 0. Eval reads
 * Arguments[0], so a MAX or MIN token needs at least one argument before it is evaluated.
 */
using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Operators, brackets and the MAX/MIN pair; MAX(a,b) and MIN(a,b) hold their arguments and
	/// evaluate as operands.
	/// </summary>
	public class AIScriptOperatorToken : AIScriptTokenBase
	{
		/// <summary>
		/// Argument expressions of a MAX or MIN call, folded left to right by Eval.
		/// </summary>
		public List<AIPolishConvertedExpression> Arguments { get; set; }

		/// <summary>
		/// Every other type reports false, including a negation token.
		/// </summary>
		public override bool IsOperand { get { return Type == AIScriptTokenType.MAX || Type == AIScriptTokenType.MIN; } }

		/// <summary>
		/// The word and symbol forms of OR and AND map to the same type. The lookup uses the
		/// default case-sensitive comparer, so "max" or "or" is not found.
		/// </summary>
		private static readonly Dictionary<string, AIScriptTokenType> Words = new Dictionary<string, AIScriptTokenType>
		{
			{ "+", AIScriptTokenType.PLUS }, { "-", AIScriptTokenType.MINUS }, { "*", AIScriptTokenType.MULTI },
			{ "/", AIScriptTokenType.DIV }, { "%", AIScriptTokenType.REMAIN }, { "(", AIScriptTokenType.LEFT_BLACKET },
			{ ")", AIScriptTokenType.RIGHT_BLACKET }, { ",", AIScriptTokenType.COMMA }, { ">", AIScriptTokenType.MORE_THAN },
			{ "<", AIScriptTokenType.LESS_THAN }, { ">=", AIScriptTokenType.MORE_EQUAL }, { "<=", AIScriptTokenType.LESS_EQUAL },
			{ "==", AIScriptTokenType.EQUAL }, { "MAX", AIScriptTokenType.MAX }, { "MIN", AIScriptTokenType.MIN },
			{ "OR", AIScriptTokenType.OR }, { "||", AIScriptTokenType.OR }, { "AND", AIScriptTokenType.AND }, { "&&", AIScriptTokenType.AND },
		};

		/// <summary>A minus in front of an operand: a multiplication by -1 that binds before any other operator.</summary>
		private bool _isNegation;

		private AIScriptOperatorToken( AIScriptTokenType type )
		{
			Type = type;
		}

		public static AIScriptOperatorToken CreateNegation()
		{
			// Its type stays MULTI, so Apply simply multiplies; only Priority tells it apart from
			// a written '*'.
			return new AIScriptOperatorToken( AIScriptTokenType.MULTI ) { _isNegation = true };
		}

		public static bool TryCreate( string word, out AIScriptOperatorToken token )
		{
			// An unknown word leaves token null and returns false.
			token = Words.TryGetValue( word, out AIScriptTokenType type ) ? new AIScriptOperatorToken( type ) : null;
			return token != null;
		}

		/// <summary>Binding strength of a binary operator; larger binds first.</summary>
		public int Priority
		{
			get
			{
				// Checked before the switch, because the negation's MULTI type would otherwise
				// give it 5.
				if( _isNegation ) return 6;
				switch( Type )
				{
					case AIScriptTokenType.MULTI: case AIScriptTokenType.DIV: case AIScriptTokenType.REMAIN: return 5;
					case AIScriptTokenType.PLUS: case AIScriptTokenType.MINUS: return 4;
					case AIScriptTokenType.MORE_THAN: case AIScriptTokenType.LESS_THAN:
					case AIScriptTokenType.MORE_EQUAL: case AIScriptTokenType.LESS_EQUAL: return 3;
					case AIScriptTokenType.EQUAL: return 2;
					case AIScriptTokenType.AND: return 1;
					// OR, COMMA, the brackets, MAX and MIN all get 0, so OR binds loosest of the
					// binary operators: a AND b OR c groups as (a AND b) OR c.
					default: return 0;
				}
			}
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			// MAX(3,7,5) traces as a=3, then 7, then stays 7; any type other than MAX takes the
			// minimum instead.
			float a = Arguments[0].EvalArg( owner, playPtn, field, situation );
			for( int i = 1; i < Arguments.Count; i++ )
			{
				float b = Arguments[i].EvalArg( owner, playPtn, field, situation );
				a = Type == AIScriptTokenType.MAX ? System.Math.Max( a, b ) : System.Math.Min( a, b );
			}
			return a;
		}

		public float Apply( float a, float b )
		{
			switch( Type )
			{
				case AIScriptTokenType.PLUS: return a + b;
				case AIScriptTokenType.MINUS: return a - b;
				case AIScriptTokenType.MULTI: return a * b;
				// A zero divisor gives 0 rather than infinity or NaN, so 5/0 evaluates to 0.
				case AIScriptTokenType.DIV: return b == 0f ? 0f : a / b;
				case AIScriptTokenType.REMAIN: return b == 0f ? 0f : a % b;
				// Comparisons yield 1 for true and 0 for false; EQUAL compares the floats exactly.
				case AIScriptTokenType.MORE_THAN: return a > b ? 1f : 0f;
				case AIScriptTokenType.LESS_THAN: return a < b ? 1f : 0f;
				case AIScriptTokenType.MORE_EQUAL: return a >= b ? 1f : 0f;
				case AIScriptTokenType.LESS_EQUAL: return a <= b ? 1f : 0f;
				case AIScriptTokenType.EQUAL: return a == b ? 1f : 0f;
				// Any nonzero operand counts as true.
				case AIScriptTokenType.AND: return ( a != 0f && b != 0f ) ? 1f : 0f;
				case AIScriptTokenType.OR: return ( a != 0f || b != 0f ) ? 1f : 0f;
			}
			// Types with no binary meaning, such as brackets, COMMA, MAX and MIN, yield 0.
			return 0f;
		}
	}
}

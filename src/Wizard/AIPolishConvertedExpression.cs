/*
 * Turns the text of one tag argument into a token list in reverse Polish order and evaluates it.
 * The constructor trims the text, Tokenize cuts it into tokens and ConvertToPolish reorders them
 * by operator priority. A function's or MAX/MIN's bracketed arguments become nested expressions of
 * this same class, so each call is one operand token. EvalArg then walks the list once with a
 * float stack.
 */
using System.Collections.Generic;
using System.Text;

namespace Wizard
{
	/// <summary>
	/// One argument of a tag, converted to reverse Polish order when built so that it is evaluated
	/// with one stack pass. A lone operand stays the only token.
	/// </summary>
	public class AIPolishConvertedExpression
	{
		public List<AIScriptTokenBase> TokenList { get; private set; }

		public string Text { get; private set; }

		public AIPolishConvertedExpression( string text )
		{
			Text = text.Trim();
			TokenList = ConvertToPolish( Tokenize( Text ) );
		}

		/// <summary>True when the expression gives a number (not a lone argument or id).</summary>
		public bool IsMathematicExpress()
		{
			// A lone ARG or ID token, as in a filter argument, is no number to compute; a single
			// numeric token or function already counts.
			return TokenList.Exists( t => t.Type != AIScriptTokenType.ARG && t.Type != AIScriptTokenType.ID );
		}

		public float EvalArg( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation = null )
		{
			var stack = new Stack<float>();
			for( int i = 0; i < TokenList.Count; i++ )
			{
				var token = TokenList[i];
				if( token.IsOperand )
				{
					stack.Push( token.Eval( owner, playPtn, field, situation ) );
					continue;
				}
				// The right operand comes off the stack first, and a missing operand reads 0.
				// Example: "2-5" becomes 2 5 -, so b is 5, a is 2 and Apply gets (2, 5).
				float b = stack.Count > 0 ? stack.Pop() : 0f;
				float a = stack.Count > 0 ? stack.Pop() : 0f;
				stack.Push( ( (AIScriptOperatorToken)token ).Apply( a, b ) );
			}
			return stack.Count > 0 ? stack.Pop() : 0f;
		}

		/// <summary>Splits text at the commas that are outside brackets.</summary>
		public static List<string> SplitTopLevel( string text )
		{
			var list = new List<string>();
			int depth = 0;
			var sb = new StringBuilder();
			foreach( char c in text )
			{
				if( c == '(' ) depth++;
				if( c == ')' ) depth--;
				if( c == ',' && depth == 0 )
				{
					list.Add( sb.ToString() );
					sb.Clear();
					continue;
				}
				sb.Append( c );
			}
			// The last piece is kept if it has text or a comma came before it, so "a," gives two
			// pieces and a blank text gives none. Pieces are not trimmed here.
			if( sb.ToString().Trim().Length > 0 || list.Count > 0 ) list.Add( sb.ToString() );
			return list;
		}

		private static List<AIScriptTokenBase> Tokenize( string text )
		{
			var tokens = new List<AIScriptTokenBase>();
			int i = 0;
			while( i < text.Length )
			{
				char c = text[i];
				if( char.IsWhiteSpace( c ) ) { i++; continue; }
				int start = i;
				if( char.IsLetterOrDigit( c ) || c == '_' || c == '#' || c == '.' )
				{
					while( i < text.Length && ( char.IsLetterOrDigit( text[i] ) || text[i] == '_' || text[i] == '#' || text[i] == '.' ) ) i++;
				}
				else if( i + 1 < text.Length && ( text.Substring( i, 2 ) == ">=" || text.Substring( i, 2 ) == "<=" || text.Substring( i, 2 ) == "==" || text.Substring( i, 2 ) == "&&" || text.Substring( i, 2 ) == "||" ) )
				{
					i += 2;
				}
				else
				{
					i++;
				}
				var token = AIScriptTokenBase.Create( text.Substring( start, i - start ) );

				// A minus at the start, after an operator or after an opening bracket negates the operand after it.
				var last = tokens.Count > 0 ? tokens[tokens.Count - 1] : null;
				// The minus becomes -1 followed by a negation operator: "-3" gives -1, negation,
				// 3, so the negation receives -1 and 3 as its two operands.
				if( token.Type == AIScriptTokenType.MINUS && ( last == null || !last.IsOperand && last.Type != AIScriptTokenType.RIGHT_BLACKET ) )
				{
					tokens.Add( new AIScriptNumericToken( -1f ) );
					tokens.Add( AIScriptOperatorToken.CreateNegation() );
					continue;
				}

				// A function or MAX/MIN takes the bracketed arguments that follow it.
				var args = ReadArguments( text, ref i, token );
				if( token is AIScriptFuncToken ) ( (AIScriptFuncToken)token ).Arguments = args;
				if( token is AIScriptOperatorToken && token.IsOperand ) ( (AIScriptOperatorToken)token ).Arguments = args;
				tokens.Add( token );
			}
			return tokens;
		}

		private static List<AIPolishConvertedExpression> ReadArguments( string text, ref int i, AIScriptTokenBase token )
		{
			var args = new List<AIPolishConvertedExpression>();
			// Only function tokens and operator tokens acting as operands take arguments; for any
			// other token, or with no '(' next, i stays unchanged.
			if( !( token is AIScriptFuncToken ) && !token.IsOperand ) return args;
			if( token is AIScriptOperatorToken == false && token is AIScriptFuncToken == false ) return args;
			int j = i;
			while( j < text.Length && char.IsWhiteSpace( text[j] ) ) j++;
			if( j >= text.Length || text[j] != '(' ) return args;
			int depth = 0;
			int k = j;
			for( ; k < text.Length; k++ )
			{
				if( text[k] == '(' ) depth++;
				// Depth counting finds the bracket that closes the first one; if none does, the
				// rest of the text is the argument text and i passes the end, which stops
				// Tokenize.
				if( text[k] == ')' && --depth == 0 ) break;
			}
			foreach( var arg in SplitTopLevel( text.Substring( j + 1, k - j - 1 ) ) )
			{
				args.Add( new AIPolishConvertedExpression( arg ) );
			}
			i = k + 1;
			return args;
		}

		private static List<AIScriptTokenBase> ConvertToPolish( List<AIScriptTokenBase> tokens )
		{
			var output = new List<AIScriptTokenBase>();
			var ops = new Stack<AIScriptOperatorToken>();
			foreach( var token in tokens )
			{
				if( token.IsOperand )
				{
					output.Add( token );
					continue;
				}
				var op = (AIScriptOperatorToken)token;
				if( op.Type == AIScriptTokenType.LEFT_BLACKET )
				{
					ops.Push( op );
				}
				else if( op.Type == AIScriptTokenType.RIGHT_BLACKET )
				{
					while( ops.Count > 0 && ops.Peek().Type != AIScriptTokenType.LEFT_BLACKET ) output.Add( ops.Pop() );
					if( ops.Count > 0 ) ops.Pop();
				}
				else
				{
					while( ops.Count > 0 && ops.Peek().Type != AIScriptTokenType.LEFT_BLACKET && ops.Peek().Priority >= op.Priority ) output.Add( ops.Pop() );
					// Operators of equal or higher priority leave first, so equal priorities group
					// from the left; a '(' stops the popping.
					ops.Push( op );
				}
			}
			while( ops.Count > 0 ) output.Add( ops.Pop() );
			return output;
		}
	}
}

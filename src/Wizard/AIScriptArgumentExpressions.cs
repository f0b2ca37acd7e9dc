using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// The Arg text of a tag: comma separated expressions kept in order in _exprList. Subclasses
	/// read their fixed arguments from the end of the list in InitExpressions and act in Execute.
	/// </summary>
	public class AIScriptArgumentExpressions
	{
		protected List<AIPolishConvertedExpression> _exprList;

		public string Text { get; private set; }

		public AIScriptArgumentExpressions( string text )
		{
			Text = text ?? "";
			InitExpressions( Text );
		}

		public int Count { get { return _exprList.Count; } }

		protected virtual void InitExpressions( string text )
		{
			_exprList = new List<AIPolishConvertedExpression>();
			foreach( var expr in AIPolishConvertedExpression.SplitTopLevel( text ) )
			{
				_exprList.Add( new AIPolishConvertedExpression( expr ) );
			}
		}

		public float EvalArg( int index, AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation = null )
		{
			if( index < 0 || _exprList.Count <= index ) return 0f;
			return _exprList[index].EvalArg( owner, playPtn, field, situation );
		}

		/// <summary>The id written at index: an ID token's id, otherwise the number.</summary>
		public int EvalID( int index )
		{
			if( index < 0 || _exprList.Count <= index || _exprList[index].TokenList.Count == 0 ) return 0;
			var idToken = _exprList[index].TokenList[0] as AIScriptIDToken;
			return idToken != null ? idToken.ID : (int)_exprList[index].EvalArg( null, null, null, null );
		}

		/// <summary>True when any expression holds an EVAL_ estimation function.</summary>
		public bool IsHoldingEVAL()
		{
			foreach( var expr in _exprList )
			{
				foreach( var token in expr.TokenList )
				{
					if( token is AIScriptFuncToken && ( (AIScriptFuncToken)token ).IsEval ) return true;
				}
			}
			return false;
		}

		/// <summary>The filter of each expression is its first token.</summary>
		protected List<AIScriptTokenBase> GetFilters( List<AIPolishConvertedExpression> exprList )
		{
			var filters = new List<AIScriptTokenBase>();
			for( int i = 0; i < exprList.Count; i++ )
			{
				if( exprList[i].TokenList.Count > 0 ) filters.Add( exprList[i].TokenList[0] );
			}
			return filters;
		}

		/// <summary>True with the type when the expression is a lone select type argument.</summary>
		protected bool IsLegalSelectType( AIPolishConvertedExpression expr, out AIScriptTokenArgType type )
		{
			type = AIPlayTagInitializingUtility.CreateSingleArgType( expr, AIPlayTagInitializingUtility.SelectTypes );
			return type != AIScriptTokenArgType.NONE;
		}

		public virtual void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{
		}

		/// <summary>Ids of other cards in play the argument refers to; none by default.</summary>
		public virtual List<int> GetReferringOtherInplayIds()
		{
			return null;
		}

		public virtual AIScriptArgumentExpressions Clone()
		{
			return (AIScriptArgumentExpressions)MemberwiseClone();
		}
	}
}

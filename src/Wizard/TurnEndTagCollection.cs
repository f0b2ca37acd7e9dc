using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Tags run at a turn end (token, max life): each says whose turn end it runs at.</summary>
	public class TurnEndTagCollection : TagCollection
	{
		private static readonly AIPlayTagType[] _managedTagTypes = { AIPlayTagType.TurnEndToken, AIPlayTagType.TurnEndSetMaxLife };

		protected override AIPlayTagType[] MANAGED_TAG_TYPES { get { return _managedTagTypes; } }

		public TurnEndTagCollection() { }

		private TurnEndTagCollection( TurnEndTagCollection param ) : base( param ) { }

		public override TagCollection Clone()
		{
			return new TurnEndTagCollection( this );
		}

		/// <summary>The turn argument at index: ALLY or a non-zero number is the ally's turn end.</summary>
		public static bool IsAllyTurn( List<AIPolishConvertedExpression> exprList, System.Type tagType, int index )
		{
			if( index < 0 || exprList.Count <= index )
			{
				AIConsoleUtility.LogError( tagType.Name + ": no turn argument" );
				return true;
			}
			var side = AIPlayTagInitializingUtility.CreateSingleArgType( exprList[index], new[] { AIScriptTokenArgType.ALLY, AIScriptTokenArgType.OPPONENT } );
			if( side != AIScriptTokenArgType.NONE ) return side == AIScriptTokenArgType.ALLY;
			return exprList[index].EvalArg( null, null, null, null ) != 0f;
		}

		/// <summary>Runs the tags of this turn end whose condition holds.</summary>
		public void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, bool isAllyTurnEnd )
		{
			if( tagOwner.IsDead || !HasTag ) return;
			foreach( var tag in TagList.ToArray() )
			{
				var turnEnd = tag.ArgumentExpressions as IAITurnEndArgument;
				if( turnEnd != null && turnEnd.IsAllyTurn == isAllyTurnEnd && tag.CheckCondition( tagOwner, playPtn, field, null ) )
				{
					tag.ArgumentExpressions.Execute( tagOwner, field, playPtn, null );
				}
			}
		}
	}
}

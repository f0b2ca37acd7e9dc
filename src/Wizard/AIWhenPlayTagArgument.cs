using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Arguments of the when-play (Fanfare) tags: target filters, then a select type
	/// (SELECT_TYPE_OFFSET from the end) and, where implemented, a select count (SELECT_COUNT_OFFSET
	/// from the end, only when it is a number). A negative SELECT_TYPE_OFFSET means no select type.
	/// </summary>
	public class AIWhenPlayTagArgument : AIFiltersArgument
	{
		protected const int SELECT_COUNT_OFFSET = 1;

		protected AIScriptTokenArgType[] LegalSelectTypes;
		protected AIPolishConvertedExpression _selectCount;
		protected int _expectedSelectCountArgOffset;

		public AIScriptTokenArgType SelectType { get; protected set; }

		protected virtual bool _isSelectCountImplemented { get { return false; } }

		protected virtual int SELECT_TYPE_OFFSET { get { return _selectCount != null ? SELECT_COUNT_OFFSET + 1 : 1; } }

		/// <summary>Count from the end of the first expression that is not a filter.</summary>
		protected virtual int NON_FILTER_FIRST_OFFSET { get { return System.Math.Max( SELECT_TYPE_OFFSET, _selectCount != null ? SELECT_COUNT_OFFSET : 0 ); } }

		public AIWhenPlayTagArgument( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			InitExprList( text );
			CreateLegalSelectTypes();
			InitializeSelectCount();
			InitializeSelectType();
			InitializeFilter();
		}

		protected void InitExprList( string text )
		{
			base.InitExpressions( text );
		}

		protected virtual void CreateLegalSelectTypes()
		{
			LegalSelectTypes = AIPlayTagInitializingUtility.SelectTypes;
		}

		/// <summary>The select count is the last expression when it is a number; otherwise one is selected.</summary>
		protected virtual void InitializeSelectCount()
		{
			_expectedSelectCountArgOffset = SELECT_COUNT_OFFSET;
			if( !_isSelectCountImplemented || _exprList.Count < 2 ) return;
			var exp = _exprList[_exprList.Count - _expectedSelectCountArgOffset];
			if( exp.IsMathematicExpress() ) _selectCount = exp;
		}

		protected virtual void InitializeSelectType()
		{
			int index = _exprList.Count - SELECT_TYPE_OFFSET;
			SelectType = SELECT_TYPE_OFFSET > 0 && 0 <= index && index < _exprList.Count ? AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[index], LegalSelectTypes ) : AIScriptTokenArgType.NONE;
		}

		protected virtual void InitializeFilter()
		{
			Filters = GetFilters( _exprList.GetRange( 0, System.Math.Max( 0, _exprList.Count - NON_FILTER_FIRST_OFFSET ) ) );
		}

		public int GetSelectCount( AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{
			return _selectCount == null ? 1 : (int)_selectCount.EvalArg( owner, playPtn, field, situation );
		}

		/// <summary>Records on the situation how this tag removes its targets.</summary>
		protected void UpdateSituationRemovalType( AISituationInfo situation )
		{
			if( situation != null ) situation.RemovalType = GetRemovalType();
		}

		/// <summary>Lowers the life record of a target this tag would remove or kill; none by default.</summary>
		public virtual void TargetLifePrediction( AIVirtualCard target, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, LifeRecord targetLifeRecord )
		{
		}

		public virtual void MultipleTargetLifePrediction( List<AIVirtualCard> targetList, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation, List<LifeRecord> lifeList )
		{
		}

		public virtual AIRemovalType GetRemovalType()
		{
			return AIRemovalType.None;
		}
	}
}

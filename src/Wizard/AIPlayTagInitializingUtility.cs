using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Script;

namespace Wizard
{
	/// <summary>
	/// Builds AI tags from their text. A tag's argument class is the class named "AI" and the tag
	/// type (AIPlayTagType.ClashDestroy gives AIClashDestroy); types without one keep plain
	/// argument expressions.
	/// </summary>
	public static class AIPlayTagInitializingUtility
	{
		/// <summary>Separates the words of a tag written inside another tag's argument.</summary>
		public const char TAG_WORD_SEPARATOR = '|';

		public static readonly AIScriptTokenArgType[] SelectTypes =
		{
			AIScriptTokenArgType.RANDOM_SELECT,
			AIScriptTokenArgType.ALL_SELECT,
			AIScriptTokenArgType.TARGET_SELECT,
			AIScriptTokenArgType.RANDOM_MULTI_SELECT,
			AIScriptTokenArgType.SECOND_TARGET_SELECT,
			AIScriptTokenArgType.REVERSE_TARGET,
			AIScriptTokenArgType.FIRST_SELECT,
		};

		/// <summary>Tag types whose argument class has another name than "AI" and the type.</summary>
		private static readonly Dictionary<AIPlayTagType, Type> SharedArgumentClasses = new Dictionary<AIPlayTagType, Type>
		{
			{ AIPlayTagType.ClashToken, typeof( AICommonTokenArgument ) },
			{ AIPlayTagType.LastwordReanimate, typeof( AIReanimate ) },
			{ AIPlayTagType.OtherBanishBonus, typeof( AIOtherBreakBonus ) },
			{ AIPlayTagType.OtherLeaveBonus, typeof( AIOtherBreakBonus ) },
			{ AIPlayTagType.AllyPlayBonus, typeof( AIOtherPlayBonus ) },
			{ AIPlayTagType.DiscardedBonus, typeof( AIBonusArgumentWithIgnoreInBattle ) },
			{ AIPlayTagType.AttackByLife, typeof( AIFiltersArgument ) },
			{ AIPlayTagType.ForceAttackUnit, typeof( AIFiltersArgument ) },
			{ AIPlayTagType.PlayToken, typeof( AICommonTokenArgument ) },
			{ AIPlayTagType.FanfareToken, typeof( AIWhenPlaySummonToken ) },
			{ AIPlayTagType.FanfareBounce, typeof( AIWhenPlayBounce ) },
			{ AIPlayTagType.PlayOtherAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.PlayAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.PlayCopyTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.AttackAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.LastwordAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.EvoAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.SummonAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.NecromanceAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.TurnStartAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.ResonanceAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.TurnEndAttachTag, typeof( AIPlayAttachTag ) },
			{ AIPlayTagType.TurnEndActivateCount, typeof( AIActivateCountTagArgument ) },
			{ AIPlayTagType.PlayActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.AttackActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.ClashActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.BreakActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.BanishActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.DamagedActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.BuffActivateCounnt, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.HealActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.NecromanceActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.EvoActivateCount, typeof( AIFilteringActivateCountArgument ) },
			{ AIPlayTagType.ChangeInplayImmediateBarrier, typeof( AIChangeInplayBarrier ) },
		};

		public static List<string> SplitTagText( string text )
		{
			return ( text ?? "" ).Split( TAG_WORD_SEPARATOR ).ToList();
		}

		/// <summary>Null for an empty or unknown type word, or an argument the type's class cannot read.</summary>
		public static AIPlayTag CreateAIPlayTagFromWords( string type, string condition, string arg )
		{
			AIPlayTagType tagType;
			if( string.IsNullOrEmpty( type ) || !Enum.TryParse( type.Trim(), out tagType ) )
			{
				return null;
			}
			Type argClass;
			if( !SharedArgumentClasses.TryGetValue( tagType, out argClass ) ) argClass = Type.GetType( "Wizard.AI" + tagType );
			AIScriptArgumentExpressions argument;
			try
			{
				argument = argClass == null || !typeof( AIScriptArgumentExpressions ).IsAssignableFrom( argClass )
					? new AIScriptArgumentExpressions( arg )
					: typeof( AIWhenChangeInplayTagArgument ).IsAssignableFrom( argClass )
					? (AIScriptArgumentExpressions)Activator.CreateInstance( argClass, arg ?? "", tagType.ToString().StartsWith( "ChangeInplayImmediate" ) )
					: (AIScriptArgumentExpressions)Activator.CreateInstance( argClass, arg ?? "" );
			}
			catch( System.Reflection.TargetInvocationException e )
			{
				// An argument its class cannot read (too few expressions, say) rejects the tag as a mistyped type does.
				AIConsoleUtility.LogError( "AIPlayTag: " + type + " cannot read its argument [" + arg + "]: " + e.InnerException.Message );
				return null;
			}
			return new AIPlayTag( tagType, new AIConditionExpressions( condition ), argument );
		}

		/// <summary>
		/// The argument type of a lone argument expression, NONE when it is not one or is not in
		/// legalTypes (a null legalTypes takes any).
		/// </summary>
		public static AIScriptTokenArgType CreateSingleArgType( AIPolishConvertedExpression expr, AIScriptTokenArgType[] legalTypes )
		{
			if( expr == null || expr.TokenList.Count != 1 ) return AIScriptTokenArgType.NONE;
			var token = expr.TokenList[0] as AIScriptArgumentToken;
			if( token == null ) return AIScriptTokenArgType.NONE;
			if( legalTypes != null && Array.IndexOf( legalTypes, token.ArgumentType ) < 0 ) return AIScriptTokenArgType.NONE;
			return token.ArgumentType;
		}

		/// <summary>The barrier simulator of a cut-or-clip type and a value, both counted from the end.</summary>
		public static AIBarrierSimulator CreateBarrierSimulator( List<AIPolishConvertedExpression> exprList, int typeOffset, int valueOffset )
		{
			var type = CreateSingleArgType( exprList[exprList.Count - typeOffset], AIBarrierSimulationUtility.LegalBarrierType );
			return new AIBarrierSimulator( exprList[exprList.Count - valueOffset], type );
		}

		public static List<AIPlayTag> CloneTagList( List<AIPlayTag> source )
		{
			return source == null ? null : source.Select( t => t.Clone() ).ToList();
		}

		/// <summary>True when the expression starts with a basic filter (ALLY to REAL_SKILL_TARGET).</summary>
		public static bool IsInitOfFilterSet( AIPolishConvertedExpression expr )
		{
			var token = expr.TokenList.Count > 0 ? expr.TokenList[0] as AIScriptArgumentToken : null;
			return token != null && AIScriptTokenArgType.AI_FILTER_INITIAL_START < token.ArgumentType && token.ArgumentType < AIScriptTokenArgType.AI_FILTER_INITIAL_END;
		}
	}
}

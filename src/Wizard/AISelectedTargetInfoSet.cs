namespace Wizard
{
	/// <summary>The first and second target selections of an action.</summary>
	public class AISelectedTargetInfoSet
	{
		public AISelectedTargetInfo First { get; private set; }
		public AISelectedTargetInfo Second { get; private set; }

		public AISelectedTargetInfoSet( AISelectedTargetInfo first, AISelectedTargetInfo second )
		{
			First = first;
			Second = second;
		}

		private static bool IsSecond( AIScriptTokenArgType whichTarget )
		{
			return whichTarget == AIScriptTokenArgType.SECOND_SELECTED_TARGET || whichTarget == AIScriptTokenArgType.SECOND_TARGET_SELECT;
		}

		/// <summary>The second selection for a SECOND_ argument or select type, the first for others.</summary>
		public AISelectedTargetInfo Get( AIScriptTokenArgType whichTarget )
		{
			return IsSecond( whichTarget ) ? Second : First;
		}

		public AISelectedTargetInfo GetOrCreate( AIScriptTokenArgType whichTarget )
		{
			if( Get( whichTarget ) == null )
			{
				if( IsSecond( whichTarget ) ) Second = new AISelectedTargetInfo( null );
				else First = new AISelectedTargetInfo( null );
			}
			return Get( whichTarget );
		}

		/// <summary>Records how the selection selectType names removes its targets.</summary>
		public void UpdateRemovalType( AIScriptTokenArgType selectType, AIRemovalType removalType )
		{
			GetOrCreate( selectType ).RemovalType = removalType;
		}
	}
}

/*
 * Looks up a skill generic value on a card's base card. A plain token's value is used as an array
 * index, and an ID token's ID is turned into a string and used as a dictionary key.
 */
using System.Collections.Generic;

namespace Wizard
{
	public static class AIGetSkillGenericValueUtility
	{
		public static int GetGenericValue( AIVirtualCard tagOwner, AIScriptTokenBase arg )
		{
			AIScriptIDToken idToken = arg as AIScriptIDToken;
			if ( idToken == null )
			{
				int[] genericArray = tagOwner.BaseCard.SkillApplyInformation.SkillGenericValueArray;
				int i = ( int ) arg.Value;
				// A null array, a negative index or an index past the end falls through to 0, and
				// so does a missing key.
				if ( genericArray != null && i >= 0 && i < genericArray.Length )
				{
					return genericArray[i];
				}
			}
			else
			{
				string key = idToken.ID.ToString();
				Dictionary<string, int> skillGenericKeyAndValue = tagOwner.BaseCard.SkillApplyInformation.SkillGenericKeyAndValue;
				if ( skillGenericKeyAndValue.ContainsKey( key ) )
				{
					return skillGenericKeyAndValue[key];
				}
			}
			return 0;
		}
	}
}

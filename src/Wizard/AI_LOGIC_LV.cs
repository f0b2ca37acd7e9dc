/*
 * Ranks AI strength from WEAK at zero through MIDDLE to STRONG.
 */
using UnityEngine.Assertions;

namespace Wizard
{
	public enum AI_LOGIC_LV {
        /// <summary>弱い</summary>
		WEAK,
        /// <summary>普通</summary>
        MIDDLE,
        /// <summary>強い</summary>
        STRONG
	}
}

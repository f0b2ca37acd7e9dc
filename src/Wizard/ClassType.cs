/*
 * Distinguishes a main class from a sub class, with None as zero.
 */
using UnityEngine.Assertions;

namespace Wizard
{
	public enum ClassType
	{
		None,
		MainClass,
		SubClass,
	}
}

using System.Collections.Generic;

namespace Wizard
{
	/// <summary>A class's level and experience.</summary>
	public class CharacterExps
	{
		/// <summary>Each class's level and experience by class id, as the server sent them.</summary>
		public static Dictionary<int, CharacterExps> ClassCharacterExpsDic = new Dictionary<int, CharacterExps>();

		public int ClassLv = 1;

		/// <summary>How far the class is into its current level, 0 to 1.</summary>
		public float ExpRatioInCurrentLv;

		/// <summary>The experience still needed for the next level.</summary>
		public int ExpRequiredInLvUp;

		/// <summary>The class's level and experience; level 1 with none for a class not sent.</summary>
		public static CharacterExps GetClassCharacterExps(int classId)
		{
			CharacterExps exps;
			return ClassCharacterExpsDic.TryGetValue(classId, out exps) ? exps : new CharacterExps();
		}
	}
}

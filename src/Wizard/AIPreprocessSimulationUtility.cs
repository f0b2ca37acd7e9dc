using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Runs a card's preprocesses (earth rite, necromance, burial rite) of a timing: the counts
	/// its passed tags give are recorded on the situation, read later by
	/// AIGetPreprocessInformationUtility.
	/// </summary>
	public static class AIPreprocessSimulationUtility
	{
		public static void SimulatePreprocess( AIVirtualCard owner, AISituationInfo situation, AIVirtualField field, AIScriptTokenArgType timing, bool isPlay )
		{
			var playPtn = field.BestPlayPtn;
			var record = new AISinglePreprocessRecord( owner, timing );
			record.EarthRiteCount = SumCount( owner, AIPlayTagType.EarthRite, playPtn, situation );
			record.NecromanceCount = SumCount( owner, AIPlayTagType.Necromance, playPtn, situation );
			record.BurialRiteCount = SumCount( owner, AIPlayTagType.BurialRite, playPtn, situation );
			if( record.EarthRiteCount + record.NecromanceCount + record.BurialRiteCount > 0 )
			{
				situation.PreprocessRecorder.AddRecord( record );
			}
		}

		private static int SumCount( AIVirtualCard owner, AIPlayTagType type, List<int> playPtn, AISituationInfo situation )
		{
			int count = 0;
			foreach( var tag in owner.GetPassedOtherTags( type, playPtn, situation ) )
			{
				count += (int)tag.EvalArg( owner, playPtn, owner.SelfField, situation );
			}
			return count;
		}
	}
}

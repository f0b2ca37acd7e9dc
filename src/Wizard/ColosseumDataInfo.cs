namespace Wizard
{
	/// <summary>The colosseum's state.</summary>
	public class ColosseumDataInfo
	{
		/// <summary>True while a colosseum is held.</summary>
		public bool IsColosseumPeriod;
	}
}

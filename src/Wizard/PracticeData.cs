namespace Wizard
{
	/// <summary>One difficulty of a practice opponent's class.</summary>
	public class PracticeData
	{
		public int ClassId;
		public int DegreeId;
		public string Text = "";
		public bool IsMaintenance;
	}
}

namespace Wizard
{
	public static class AIScriptParser
	{
		/// <summary>A master cell as an int; an empty or bad cell is 0.</summary>
		public static int ParseInt( string text )
		{
			int value;
			return int.TryParse( ( text ?? "" ).Trim(), out value ) ? value : 0;
		}
	}
}

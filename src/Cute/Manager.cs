namespace Cute
{
	public class Manager
	{
		/// <summary>Result codes of data_headers.result_code.</summary>
		public enum Result
		{
			OK = 1,
		}
	}
}

namespace Cute
{
	/// <summary>The loading cover shown while a request is under way.</summary>
	public class NetworkUI
	{
		public bool IsLoading { get; private set; }

		public void StartLoading()
		{
			IsLoading = true;
		}

		public void StopLoading()
		{
			IsLoading = false;
		}
	}
}

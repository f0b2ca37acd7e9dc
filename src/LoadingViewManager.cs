/// <summary>The resource download cover shown over the title while resources download.</summary>
public class LoadingViewManager
{
	public bool IsResourceDownloadShown { get; private set; }

	public void CreateResourceDownload()
	{
		IsResourceDownloadShown = true;
	}

	public void FadeOutResourceDownload()
	{
	}

	public void CloseResourceDownload()
	{
		IsResourceDownloadShown = false;
	}
}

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

	/// <summary>True while the background download's progress shows.</summary>
	public bool IsBackgroundDownloadInfoShown { get; private set; }

	public void CreateBackgroundDownloadInfo()
	{
		IsBackgroundDownloadInfoShown = true;
	}

	public void DestroyBackgroundDownloadInfo()
	{
		IsBackgroundDownloadInfoShown = false;
	}

	public void CloseResourceDownload()
	{
		IsResourceDownloadShown = false;
	}
}

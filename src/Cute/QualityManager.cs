namespace Cute
{
	/// <summary>Graphics quality settings; the boot only waits for it to exist.</summary>
	public class QualityManager
	{
	}
}

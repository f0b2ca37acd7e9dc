namespace Wizard
{
	/// <summary>Holds the last pack opening's detail.</summary>
	public class PackOpen
	{
		public PackOpenDetail data = new PackOpenDetail();
	}
}

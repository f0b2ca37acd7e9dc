namespace Cute
{
	/// <summary>Base of the parameters a NetworkTask sends; its public fields become the JSON body.</summary>
	public class BaseParam
	{
	}
}

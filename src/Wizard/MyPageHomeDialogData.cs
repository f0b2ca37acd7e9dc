namespace Wizard
{
	/// <summary>The dialogs the home screen opens on arrival.</summary>
	public class MyPageHomeDialogData
	{
	}
}

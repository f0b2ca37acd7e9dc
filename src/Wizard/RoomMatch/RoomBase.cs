namespace Wizard.RoomMatch
{
	/// <summary>The room match screens' shared parts: the loading cover over their dialogs.</summary>
	public class RoomBase
	{
		/// <summary>True while a dialog of the room is loading.</summary>
		public static bool IsDialogLoading { get; private set; }

		public static void StartDialogLoading()
		{
			IsDialogLoading = true;
		}

		public static void FinishDiloagLoading()
		{
			IsDialogLoading = false;
		}
	}
}

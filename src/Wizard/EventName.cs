namespace Wizard
{
	/// <summary>Events sent through EventDispatcher.</summary>
	public enum EventName
	{
		ServerListUpdate,
		SkinChangeUpdate,
		TutorialEnd,
		TutorialEventGUIEditor,
		TutorialEventGUIPageEditor,
	}
}

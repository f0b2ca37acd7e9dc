using System.Collections.Generic;

/// <summary>The game's button: a UIButton that also runs delegates when pressed down.</summary>
public class WizardUIButton : UIButton
{
	public List<EventDelegate> onPress = new List<EventDelegate>();

	void OnPress(bool isPressed)
	{
		if (isPressed && isEnabled)
		{
			EventDelegate.Execute(onPress);
		}
	}
}

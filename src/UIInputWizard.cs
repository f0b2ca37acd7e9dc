/// <summary>
/// The game's text input, an NGUI input.
/// </summary>
public class UIInputWizard : UIInput
{
}

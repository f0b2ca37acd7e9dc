namespace Wizard
{
	/// <summary>
	/// Dialog with a text input.
	/// </summary>
	public class InputDialog
	{
		/// <summary>
		/// Cuts the text of the input being edited (UIInput.current) to characterLimit; 0 means no limit.
		/// </summary>
		public static void TextInputLimitCheck(int characterLimit)
		{
			var input = UIInput.current;
			if (input == null || characterLimit <= 0 || input.value.Length <= characterLimit) return;

			input.value = input.value.Substring(0, characterLimit);
		}
	}
}

/*
 * Fills a deck-selection notice. Init builds the label from two system text entries, the first
 * formatted with the deck's name. It then sets up a toggle that starts from a stored colosseum
 * boolean preference and saves each later change back to it.
 */
using Cute;
using SimpleJson;
using UnityEngine;
using Wizard;

/// <summary>
/// デッキ選択のとき表示する注意事項
/// </summary>
public class DeckDecisionColosseum : MonoBehaviour
{
	/// <summary>
	/// 注意事項のテキストラベル
	/// </summary>
	[SerializeField]
	private UILabel _mainTextLabel;


	[SerializeField]
	private Wizard.Dialog.Setting.ItemToggle _toggle;	


	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="inDeck">選択しているデッキ</param>
	public void Init(DeckData inDeck)
	{
		string originalText = Data.SystemText.Get("Card_0006", new string[] { inDeck.GetDeckName() });
		originalText += "\n" + Data.SystemText.Get("Colosseum_0081");
						 
		_mainTextLabel.text = originalText;
		SettingToggle();

	}

	protected Wizard.Dialog.Setting.ItemToggle SettingToggle()
	{
		var sysText = Data.SystemText;
		var setting = _toggle;
		// トグルで制御
		setting.SetTitleLabel( sysText.Get("Colosseum_0085") );
		setting.SetValue(PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.COLOSSEUM_PUBLISHED_SETTING), true);
		// Each change saves the toggle's current value under the colosseum key, so the choice
		// carries over to the next time this notice opens.
		setting.AddChangeCallback(() => {
			var value = setting.GetValue();
			PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.COLOSSEUM_PUBLISHED_SETTING, value);
		});
		setting.SetActive_SeparatorLine(true);

		// Init ignores this return value; it only gives callers access to the configured toggle.
		return setting;
	}

}

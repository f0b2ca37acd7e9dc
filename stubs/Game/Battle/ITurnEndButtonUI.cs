// Stand-in for the game's battle engine (not the real engine): the turn end button as the turn timer uses it.
using UnityEngine;

public interface ITurnEndButtonUI
{
	GameObject GameObject { get; }
	bool _isButtonForcedOff { get; set; }
	bool _isChangeViewLock { get; set; }
	bool GetEnableLabel { get; }
	Vector3 GetBtnPosition();
	GameObject GetTurnEndButton();
	void ChangeButtonView(bool isMyTurn);
	void EnableButton();
	void DisableButton();
	void StartTurnEndCountdown();
	void HideBtn();
	void ShowBtn(bool canPlayerEndTurnImmediately = false, string log = "");
	void SettingTimer(float second, bool isRed);
	void HideAnimation();
	void Recovery();
	void EnableEndTurnPulsateEffect();
	void DisableEndTurnPulsateEffect();
}

using UnityEngine;

/// <summary>The room battle's recovery flags and the competition's watch loading screen.</summary>
public partial class UIManager
{
	/// <summary>Set when the player goes back to a fast competition instead of recovering its battle.</summary>
	public bool isOcFastNotBattleRecovery;

	/// <summary>Set once the title has reconnected to a room battle.</summary>
	public bool IsRoomRecovery { get; set; }

	/// <summary>True while the watch catch-up loading screen is shown.</summary>
	public bool IsShowOCLoading { get; private set; }

	/// <summary>The catch-up progress the loading screen shows.</summary>
	public string OCLoadingTip { get; private set; }

	/// <summary>The dialog that is open, or null.</summary>
	public DialogBase NowOpenDialog {
		get { return FindObjectOfType<DialogBase>(); }
	}

	public void ShowOCLoadingBack()
	{
		IsShowOCLoading = true;
	}

	public void CloseOCLoadingBattle()
	{
		IsShowOCLoading = false;
	}

	public void SetLoadingTip(int current, int max)
	{
		OCLoadingTip = current + "/" + max;
	}
}

using UnityEngine;
using Wizard;

/// <summary>A card-shaped button of the home screen; it shows a maintenance plate while its mode is in maintenance.</summary>
public class MyPageCardPanel : MonoBehaviour
{
	/// <summary>Position of the panel in its item's card animation.</summary>
	public int Index;

	/// <summary>Path of the card picture.</summary>
	public string FilePath;

	public UITexture Texture;

	[SerializeField]
	private GameObject _effect;

	[SerializeField]
	private NetworkDefine.MAINTENANCE_TYPE _maintenanceType = NetworkDefine.MAINTENANCE_TYPE.NONE;

	private CardPanelMaintenancePlate _maintenancePlate;

	/// <summary>The glow effect over the card.</summary>
	public bool EffectActive
	{
		get { return _effect.activeSelf; }
		set { _effect.SetActive(value); }
	}

	public bool IsMaintenance
	{
		get { return _maintenanceType != NetworkDefine.MAINTENANCE_TYPE.NONE && Data.MaintenanceCodeList.Contains(_maintenanceType); }
	}

	/// <summary>Shows the maintenance plate and disables the button while the panel's mode is in maintenance.</summary>
	public void CheckMaintenanceType()
	{
		bool isMaintenance = IsMaintenance;
		if (isMaintenance && _maintenancePlate == null) {
			_maintenancePlate = CardPanelMaintenancePlate.Create(gameObject, 0);
		}
		if (_maintenancePlate != null) {
			_maintenancePlate.gameObject.SetActive(isMaintenance);
		}
		SetButtonEnable(!isMaintenance);
	}

	/// <summary>Greys out and disables the panel while a tutorial leads elsewhere.</summary>
	public void SetDisableForTutorial(bool isDisable)
	{
		SetButtonEnable(!isDisable);
		UIManager.SetObjectToGrey(gameObject, isDisable, null, true);
	}

	private void SetButtonEnable(bool isEnable)
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null) {
			button.isEnabled = isEnable;
		}
	}
}

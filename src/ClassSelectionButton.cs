using System;
using UnityEngine;
using Wizard;

/// <summary>A class's button on the class choice screens: the leader's picture and a dark mask.</summary>
public class ClassSelectionButton : MonoBehaviour
{
	[SerializeField]
	private UITexture _charaTexture;

	[SerializeField]
	private GameObject _darkMask;

	[SerializeField]
	private GameObject _usedMark;

	public ClassCharacterMasterData ClassCharacterMasterData { get; private set; }

	/// <summary>Sets the leader and picture; a click reports this button to onClick.</summary>
	public void Init(ClassCharacterMasterData charaData, Texture texture, Action<ClassSelectionButton> onClick, bool isDark, bool isUsed, bool isLock)
	{
		ClassCharacterMasterData = charaData;
		_charaTexture.mainTexture = texture;
		SetDarkMaskVisible(isDark);
		_usedMark.SetActive(isUsed);
		UIEventListener.Get(gameObject).onClick = (go) => onClick.Call(this);
	}

	public void SetDarkMaskVisible(bool isVisible)
	{
		_darkMask.SetActive(isVisible);
	}
}

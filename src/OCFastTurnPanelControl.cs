using System.Collections;
using UnityEngine;

/// <summary>The panel that plays the fast competition's round change.</summary>
public class OCFastTurnPanelControl : MonoBehaviour
{
	/// <summary>How long the round change plays, in seconds.</summary>
	public float EffectTime = 1.5f;

	private bool _isRunning;

	public void Initialize(bool isShowTitle, bool isShowRound)
	{
	}

	/// <summary>Loads the panel's art; it is blank here, so it is ready the next frame.</summary>
	public IEnumerator LoadResource()
	{
		yield return null;
	}

	public void PlayTurnEffect()
	{
		_isRunning = true;
		StartCoroutine(PlayCo());
	}

	private IEnumerator PlayCo()
	{
		yield return new WaitForSeconds(EffectTime);
		_isRunning = false;
	}

	public bool isRunning()
	{
		return _isRunning;
	}
}

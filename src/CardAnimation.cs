using System.Collections;
using UnityEngine;

/// <summary>
/// The card panels of a home screen item: they are laid out fanned, float, and the pressed one
/// plays a short press animation during which IsMoving is true.
/// </summary>
public class CardAnimation : MonoBehaviour
{
	/// <summary>Seconds a pressed card moves.</summary>
	public const float CLICK_MOVE_TIME = 0.3f;

	/// <summary>Degrees between neighbouring panels of the fan.</summary>
	public const float PANEL_ANGLE = 4f;

	private GameObject[] _panels = new GameObject[0];

	private Coroutine _move;

	public bool IsMoving { get; private set; }

	/// <summary>Index of the panel pressed last; -1 before any press.</summary>
	public int ClickedIndex { get; private set; } = -1;

	public float FloatX { get; private set; }
	public float FloatY { get; private set; }
	public float FloatCount { get; private set; }

	public GameObject[] Panels
	{
		get { return _panels; }
	}

	public void PanelClear()
	{
		_panels = new GameObject[0];
	}

	public void SetCardPanelList(GameObject[] panels)
	{
		_panels = panels;
	}

	/// <summary>Tilts the panels into a fan around the middle one.</summary>
	public void SetCardPanelAngle()
	{
		float center = (_panels.Length - 1) / 2f;
		for (int i = 0; i < _panels.Length; i++) {
			_panels[i].transform.localRotation = Quaternion.Euler(0f, 0f, (center - i) * PANEL_ANGLE);
		}
	}

	/// <summary>Where the panels float to and how far.</summary>
	public void SetCardFloatPos(float x, float y, float count)
	{
		FloatX = x;
		FloatY = y;
		FloatCount = count;
	}

	/// <summary>Plays the press animation of panel index.</summary>
	public void OnClicked(int index, bool isSkipAnimation = false)
	{
		ClickedIndex = index;
		StopMove();
		if (!isSkipAnimation && isActiveAndEnabled) {
			_move = StartCoroutine(Move());
		}
	}

	public void SkipMoveAnimation()
	{
		StopMove();
	}

	public void StopMove()
	{
		if (_move != null) {
			StopCoroutine(_move);
			_move = null;
		}
		IsMoving = false;
	}

	private IEnumerator Move()
	{
		IsMoving = true;
		yield return new WaitForSeconds(CLICK_MOVE_TIME);
		IsMoving = false;
		_move = null;
	}
}

using UnityEngine;

/// <summary>Input state shared by the screens: whether the back key may act now.</summary>
public class InputMgr
{
	public bool isBackKeyEnable = true;

	/// <summary>How far (in pixels) a press must travel before its release counts as a flick.</summary>
	const float FLICK_DISTANCE = 50f;

	// The flick made by the release of this frame, or zero.
	Vector2 m_FlickVec;

	bool m_IsPressed;
	Vector3 m_PressPos;

	public bool IsFlick()
	{
		return m_FlickVec != Vector2.zero;
	}

	public Vector2 GetFlickVec()
	{
		return m_FlickVec;
	}

	/// <summary>Follows the press of the first button: its release far enough from where it began is a flick.</summary>
	public void Update()
	{
		m_FlickVec = Vector2.zero;
		if (Input.GetMouseButton(0)) {
			if (!m_IsPressed) {
				m_IsPressed = true;
				m_PressPos = Input.mousePosition;
			}
		}
		else if (m_IsPressed) {
			m_IsPressed = false;
			Vector2 move = Input.mousePosition - m_PressPos;
			if (move.magnitude >= FLICK_DISTANCE) {
				m_FlickVec = move;
			}
		}
	}
}

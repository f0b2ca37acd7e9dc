using UnityEngine;

/// <summary>Input state shared by the screens: whether the back key may act now.</summary>
public class InputMgr
{
	public bool isBackKeyEnable = true;

	// The last flick of the touch input; there is no touch input here, so none.
	Vector2 m_FlickVec;

	public bool IsFlick()
	{
		return m_FlickVec != Vector2.zero;
	}

	public Vector2 GetFlickVec()
	{
		return m_FlickVec;
	}

	public void Update()
	{
	}
}

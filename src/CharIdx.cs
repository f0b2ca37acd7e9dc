using UnityEngine;

/// <summary>A card object's running index in the list it was loaded into.</summary>
public class CharIdx : MonoBehaviour
{
	int m_TempIdx;

	public void SetTempIdx(int idx)
	{
		m_TempIdx = idx;
	}

	public int GetTempIdx()
	{
		return m_TempIdx;
	}
}

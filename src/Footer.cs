using UnityEngine;

/// <summary>The footer menu of the home screens; CurrentIndex is the selected tab.</summary>
public class Footer : MonoBehaviour
{
	public int CurrentIndex;

	public void UpdateCurrentIndex(int index)
	{
		CurrentIndex = index;
	}
}

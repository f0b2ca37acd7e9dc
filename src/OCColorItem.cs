using UnityEngine;

/// <summary>A colour button of the comment input: the button, its selected mark and its colour sprite.</summary>
public class OCColorItem : MonoBehaviour
{
	public GameObject ObjNormal;
	public GameObject ObjSelected;
	public UISprite SpColor;
}

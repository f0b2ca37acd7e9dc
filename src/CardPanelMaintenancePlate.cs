using UnityEngine;

/// <summary>The "under maintenance" plate laid over a home screen button while its mode is closed.</summary>
public class CardPanelMaintenancePlate : MonoBehaviour
{
	/// <summary>The prefab a plate is made from.</summary>
	public const string PREFAB_PATH = "UI/layoutParts/MyPage/CardPanelMaintenancePlate";

	[SerializeField]
	private UILabel _label;

	/// <summary>Puts a plate over button, drawn above the widgets up to depth.</summary>
	public static CardPanelMaintenancePlate Create(GameObject button, int depth)
	{
		GameObject go = NGUITools.AddChild(button, Resources.Load<GameObject>(PREFAB_PATH));
		CardPanelMaintenancePlate plate = go.GetComponent<CardPanelMaintenancePlate>() ?? go.AddComponent<CardPanelMaintenancePlate>();
		plate._label.depth = depth + 1;
		return plate;
	}
}

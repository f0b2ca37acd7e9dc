// Stand-in for the game's battle engine (not the real engine): the parts of a card's model; blank objects.
using UnityEngine;

public class CardTemplate : MonoBehaviour
{
	public GameObject CardWrapObjTemp;
	public GameObject CardNormalTemp;
	public UILabel NormalCostLabelTemp;
}

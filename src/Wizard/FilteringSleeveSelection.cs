using UnityEngine;

namespace Wizard
{
	/// <summary>The sleeve selection with filters (prefab held by the deck detail dialog).</summary>
	public class FilteringSleeveSelection : MonoBehaviour
	{
	}
}

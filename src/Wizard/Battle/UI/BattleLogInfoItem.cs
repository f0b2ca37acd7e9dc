/*
 * One battle log row that fills its description and value labels through SetDescValue and shows or
 * hides its normal separator.
 */
using UnityEngine;

namespace Wizard.Battle.UI
{
	public class BattleLogInfoItem : MonoBehaviour
	{
		public GameObject FusionAliment;
		[SerializeField]UILabel _description;
		[SerializeField]UILabel _value;

		[SerializeField]public GameObject _widget;
		[SerializeField]public GameObject _summon;
		[SerializeField]public GameObject _normalSeparator;

		public void SetDescValue(string desc, string value)
		{
			_description.text = desc;
			_value.text = value;
		}

		public void SetActiveSepatator(bool active)
		{
			_normalSeparator.SetActive(active);
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The achievement log: each notice slides in, stays a moment and goes.</summary>
public class NotificatonAnimation : MonoBehaviour
{
	public class Param
	{
		public string Text = "";
	}

	private const float SHOW_SECONDS = 2f;

	[SerializeField]
	private UILabel _label;

	public IEnumerator Exec(List<Param> paramList)
	{
		foreach (Param param in paramList) {
			_label.text = param.Text;
			yield return new WaitForSeconds(SHOW_SECONDS);
		}
		_label.text = "";
	}
}

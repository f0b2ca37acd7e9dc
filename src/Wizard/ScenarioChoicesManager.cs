using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>選択肢管理クラス: one button an added choice; picking one removes them all and runs its choice.</summary>
	public class ScenarioChoicesManager : MonoBehaviour
	{
		private readonly List<GameObject> _choiceButtons = new List<GameObject>();

		public void AddChoiceData(ScenarioChoiceData data)
		{
			var button = NGUITools.AddChild(gameObject);
			button.name = data.TextId;
			button.AddComponent<UILabel>().text = data.Text;
			UIEventListener.Get(button).onClick = _ =>
			{
				Dispose();
				data.OnChoose();
			};
			_choiceButtons.Add(button);
		}

		public void Dispose()
		{
			foreach (var button in _choiceButtons)
			{
				Destroy(button);
			}
			_choiceButtons.Clear();
		}
	}
}

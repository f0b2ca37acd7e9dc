using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>ログ一覧: one label a logged line, scrolled to the newest.</summary>
	public class ScenarioLogsUI : MonoBehaviour
	{
		[SerializeField]
		private UIScrollView _scrollView = null;

		public UIScrollView ScrollView { get { return _scrollView; } }

		/// <summary>The newest line is at the bottom.</summary>
		public float ScrollStartValue { get { return 1f; } }

		public void SetLogDatas(List<ScenarioLogData> logDatas)
		{
			foreach (var data in logDatas)
			{
				var label = NGUITools.AddChild(_scrollView.gameObject).AddComponent<UILabel>();
				label.text = string.IsNullOrEmpty(data.Name) ? data.Message : data.Name + "\n" + data.Message;
			}
		}
	}
}

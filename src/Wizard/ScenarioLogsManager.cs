using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	/// <summary>ログ管理クラス: keeps the scenario's shown lines and builds the log list for the log dialog.</summary>
	public class ScenarioLogsManager : MonoBehaviour
	{
		private readonly List<ScenarioLogData> _logDatas = new List<ScenarioLogData>();

		public List<ScenarioLogData> LogDatas { get { return _logDatas; } }

		public void AddLogData(ScenarioLogData data)
		{
			_logDatas.Add(data);
		}

		public ScenarioLogsUI CreateLogsUI()
		{
			var logsUI = new GameObject("ScenarioLogsUI").AddComponent<ScenarioLogsUI>();
			logsUI.SetLogDatas(_logDatas);
			return logsUI;
		}

		public void Dispose()
		{
			_logDatas.Clear();
		}
	}
}

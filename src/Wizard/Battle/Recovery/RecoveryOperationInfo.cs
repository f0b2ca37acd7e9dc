using System.IO;
using LitJson;

namespace Wizard.Battle.Recovery
{
	/// <summary>The operations of a battle saved for recovery, as the recovery file holds them in JSON.</summary>
	public class RecoveryOperationInfo
	{
		/// <summary>Reads the whole recovery file at path.</summary>
		public static JsonData ReadRecoveryFile(string path)
		{
			return JsonMapper.ToObject(File.ReadAllText(path));
		}
	}
}

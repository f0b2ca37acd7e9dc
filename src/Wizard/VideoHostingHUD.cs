using UnityEngine;

namespace Wizard
{
	/// <summary>The recording and publishing controls over the screen.</summary>
	public class VideoHostingHUD : MonoBehaviour
	{
		/// <summary>True when the system, not the player, asked the HUD to set itself up again.</summary>
		public bool IsReqInitFromSystem { get; private set; }

		public void SetReqInitFromSystem(bool isRequest)
		{
			IsReqInitFromSystem = isRequest;
		}
	}
}

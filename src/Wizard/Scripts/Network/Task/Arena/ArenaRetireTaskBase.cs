/*
 * Builds the arena retire request for a mode. GetTaskInstance chooses the two-pick or sealed
 * retire API, which is stored at construction and used by Url. SetParameter fills no Params.
 */
using System;
using Cute;

namespace Wizard.Scripts.Network.Task.Arena
{
	/// <summary>The arena's retire request; GetTaskInstance picks the one of the mode.</summary>
	public class ArenaRetireTaskBase : NetworkTask
	{
		private readonly ApiType.Type apiType;

		protected ArenaRetireTaskBase(ApiType.Type apiType)
		{
			this.apiType = apiType;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
		}

		public void SetParameter()
		{
		}

		public static ArenaRetireTaskBase GetTaskInstance(int mode)
		{
			switch (mode) {
			case ArenaTaskMode.MODE_TWOPICK:
				return new ArenaRetireTaskBase(ApiType.Type.ArenaTwoPickRetire);
			case ArenaTaskMode.MODE_SEALED:
				return new ArenaRetireTaskBase(ApiType.Type.ArenaSealedRetire);
			// Modes other than two-pick and sealed throw ArgumentException.
			default:
				throw new ArgumentException("unknown arena mode " + mode);
			}
		}
	}
}

/*
 * Builds the arena top request for a mode. GetTaskInstance chooses the two-pick or sealed top API,
 * which is fixed at construction and appended to the server address by Url. SetParameter sets
 * nothing.
 */
using System;
using Cute;

namespace Wizard.Scripts.Network.Task.Arena
{
	/// <summary>The arena's top request; GetTaskInstance picks the one of the mode.</summary>
	public class ArenaTopTaskBase : NetworkTask
	{
		private readonly ApiType.Type apiType;

		protected ArenaTopTaskBase(ApiType.Type apiType)
		{
			this.apiType = apiType;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
		}

		public void SetParameter()
		{
		}

		public static ArenaTopTaskBase GetTaskInstance(int mode)
		{
			switch (mode) {
			case ArenaTaskMode.MODE_TWOPICK:
				return new ArenaTopTaskBase(ApiType.Type.ArenaTwoPickTop);
			case ArenaTaskMode.MODE_SEALED:
				return new ArenaTopTaskBase(ApiType.Type.ArenaSealedTop);
			// Modes other than 2 and 3 throw ArgumentException.
			default:
				throw new ArgumentException("unknown arena mode " + mode);
			}
		}
	}
}

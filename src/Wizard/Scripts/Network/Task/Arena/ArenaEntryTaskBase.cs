/*
 * Builds the arena entry request for a mode. GetTaskInstance maps the mode to the two-pick or
 * sealed entry API, the constructor stores that API, and Url appends it to the application server
 * address. SetParameter puts the pay type into Params as pay_type.
 */
using System;
using Cute;

namespace Wizard.Scripts.Network.Task.Arena
{
	/// <summary>The arena's entry request, paid with payType; GetTaskInstance picks the one of the mode.</summary>
	public class ArenaEntryTaskBase : NetworkTask
	{
		private readonly ApiType.Type apiType;

		protected ArenaEntryTaskBase(ApiType.Type apiType)
		{
			this.apiType = apiType;
		}

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
		}

		public void SetParameter(int payType)
		{
			Params = new EntryParam { pay_type = payType };
		}

		public class EntryParam : BaseParam
		{
			public int pay_type;
		}

		public static ArenaEntryTaskBase GetTaskInstance(int mode)
		{
			switch (mode) {
			case ArenaTaskMode.MODE_TWOPICK:
				return new ArenaEntryTaskBase(ApiType.Type.ArenaTwoPickEntry);
			case ArenaTaskMode.MODE_SEALED:
				return new ArenaEntryTaskBase(ApiType.Type.ArenaSealedEntry);
			default:
				// Any mode besides 2 (two-pick) and 3 (sealed) throws, so no task is created for
				// an unknown mode.
				throw new ArgumentException("unknown arena mode " + mode);
			}
		}
	}
}

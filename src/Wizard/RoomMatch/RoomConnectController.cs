namespace Wizard.RoomMatch
{
	/// <summary>The room match's connection: the room's battle rule and what kind of room it is.</summary>
	public class RoomConnectController
	{
		/// <summary>How many matches a room battle is, and whether classes are banned.</summary>
		public enum BattleRule
		{
			Bo1,
			Bo3,
			Bo5,
			Bo3Ban,
			Bo5Ban,
		}

		public BattleParameter BattleParameterInstance;

		public bool IsConvention;

		public bool IsGathering;
	}
}

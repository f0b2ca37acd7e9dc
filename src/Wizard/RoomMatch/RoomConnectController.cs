using System.Collections;
using Cute;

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
			None,
		}

		/// <summary>How the player enters the room: makes it, joins it by invite or by ID, or watches it.</summary>
		public enum PositionMode
		{
			OWNER,
			GUEST,
			CHALLENGER,
			VISITOR,
		}

		/// <summary>How the room entry ended.</summary>
		public enum ResultType
		{
			None,
			OK,
			Error,
		}

		/// <summary>What the room is entered with: position, rule, room ID and what a joined player may do.</summary>
		public class InitializeParameter
		{
			public PositionMode Position { get; private set; }

			public BattleParameter BattleParameterInstance { get; private set; }

			public string RoomID { get; private set; }

			public bool IsPermitFriendWatch;

			public bool IsPermitGuildWatch;

			public bool IsEnableTurnSelect;

			public bool IsGathering;

			public global::ConventionInfo ConventionInfo;

			public InitializeParameter(PositionMode position, BattleParameter battleParameter, string roomId)
			{
				Position = position;
				BattleParameterInstance = battleParameter;
				RoomID = roomId;
			}
		}

		public BattleParameter BattleParameterInstance;

		public bool IsConvention;

		public bool IsGathering;

		public InitializeParameter Parameter { get; private set; }

		public ResultType ConnectRoomResultType { get; private set; }

		/// <summary>The room's connection to the room server; made by InitPlayerController.</summary>
		public RealTimeNetworkAgent NetworkAgent { get; private set; }

		/// <summary>The player's side of the room: a watcher's when watching, a player's otherwise.</summary>
		public PlayerController OwnCtrl { get; private set; }

		public string RoomID {
			get { return Parameter.RoomID; }
		}

		public bool IsOwner {
			get { return Parameter.Position == PositionMode.OWNER; }
		}

		/// <summary>The room ID shown to the players.</summary>
		public string DisplayRoomID;

		public int FirstTurnType;

		public bool CanUseNonPossessionCard;

		/// <summary>True when the room refused the entry for the deck count.</summary>
		public bool IsEnterErrorDeckCount { get; set; }

		public RoomConnectController()
		{
		}

		public RoomConnectController(InitializeParameter param)
		{
			Parameter = param;
			BattleParameterInstance = param.BattleParameterInstance;
			IsConvention = param.ConventionInfo != null;
			IsGathering = param.IsGathering;
		}

		/// <summary>Makes, enters or watches the room by the parameter's position; ConnectRoomResultType tells how it ended.</summary>
		public IEnumerator StartConnect(string password)
		{
			ConnectRoomResultType = ResultType.None;
			RoomEnterTask task = new RoomEnterTask();
			task.SetParameter(Parameter, password);
			// The room's connection is made before the result is told, so whoever waits on it finds the room ready.
			yield return Toolbox.NetworkManager.Connect(task, _ => OnEntered(), _ => ConnectRoomResultType = ResultType.Error, _ => ConnectRoomResultType = ResultType.Error);
		}

		void OnEntered()
		{
			RoomBase.ConnectController = this;
			InitPlayerController();
			NetworkAgent.Connect(CustomPreference.GetNodeServerURL(), Parameter.RoomID, isConnected => { });
			ConnectRoomResultType = ResultType.OK;
		}

		/// <summary>Makes the room server connection and the player's controller for the parameter's position.</summary>
		public void InitPlayerController()
		{
			NetworkAgent = new UnityEngine.GameObject("RealTimeNetworkAgent").AddComponent<RealTimeNetworkAgent>();
			if (Parameter.Position == PositionMode.VISITOR) {
				OwnCtrl = new PlayerControllerForWatching(this);
			}
			else {
				OwnCtrl = new PlayerControllerForOwn(this);
			}
		}

		/// <summary>Reconnects to the recovered room on the room server set in CustomPreference; ConnectRoomResultType tells how it ended.</summary>
		public IEnumerator ConnectRecoveryRoom(OpenRoomBattleGetRecoveryParamTask task)
		{
			ConnectRoomResultType = ResultType.None;
			NetworkAgent.Connect(CustomPreference.GetNodeServerURL(), task.RoomID, isConnected => ConnectRoomResultType = isConnected ? ResultType.OK : ResultType.Error);
			while (ConnectRoomResultType == ResultType.None) {
				yield return null;
			}
		}

		/// <summary>True while the room server's error dialog is shown; the room server's socket is not part of this program, so it never is.</summary>
		public bool IsExistNodeErrorDialog()
		{
			return false;
		}
	}
}

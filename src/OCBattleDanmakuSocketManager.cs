using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP.WebSocket;
using LitJson;

/// <summary>
/// The comment socket of a watched competition battle: a connection to the comment server, which
/// sends each viewer's comment back to every viewer of the battle, the sender included. The server
/// is the DANMAKU_SERVER_URL setting (this machine unless set).
/// </summary>
public class OCBattleDanmakuSocketManager
{
	private static OCBattleDanmakuSocketManager s_Instance;

	private WebSocket _ws;

	/// <summary>Comments posted before the socket opened; sent once it opens.</summary>
	private readonly List<byte[]> _pending = new List<byte[]>();

	/// <summary>Set while the comment socket is open.</summary>
	public bool IsConnected { get; private set; }

	public static OCBattleDanmakuSocketManager GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new OCBattleDanmakuSocketManager();
		}
		return s_Instance;
	}

	public bool IsInOCDanmakuSocket()
	{
		return IsConnected;
	}

	/// <summary>The comment server's address.</summary>
	public static string ServerUrl
	{
		get { return Environment.GetEnvironmentVariable("DANMAKU_SERVER_URL") ?? "ws://localhost:8083/"; }
	}

	/// <summary>Opens the comment socket unless it is open or opening.</summary>
	public void Connect()
	{
		if (_ws != null) {
			return;
		}
		WebSocket ws = new WebSocket(new Uri(ServerUrl));
		_ws = ws;
		ws.OnOpen = socket => {
			if (socket != _ws) {
				return;
			}
			IsConnected = true;
			foreach (byte[] data in _pending) {
				socket.Send(data);
			}
			_pending.Clear();
		};
		ws.OnBinary = (socket, data) => OnComment(Encoding.UTF8.GetString(data));
		ws.OnMessage = (socket, message) => OnComment(message);
		ws.OnClosed = (socket, code, message) => OnLost(socket);
		ws.OnError = (socket, e) => OnLost(socket);
		ws.Open();
	}

	/// <summary>Closes the comment socket; comments that were not sent are dropped.</summary>
	public void Close()
	{
		if (_ws != null) {
			_ws.Close();
		}
		OnLost(_ws);
	}

	private void OnLost(WebSocket socket)
	{
		if (socket != _ws) {
			return;
		}
		_ws = null;
		_pending.Clear();
		IsConnected = false;
		IsBattleLoadReady = false;
	}

	/// <summary>Set once the watched battle has loaded, so comments can be shown over it.</summary>
	public bool IsBattleLoadReady { get; private set; }

	public void OnBattleLoadReady()
	{
		IsBattleLoadReady = true;
	}

	/// <summary>Sends a comment over the socket (opening it first when it is not open); colorIndex is 1-based.</summary>
	public void EmitCommentMsg(string content, int colorIndex)
	{
		JsonData msg = new JsonData();
		msg["content"] = content;
		msg["color"] = colorIndex;
		byte[] data = Encoding.UTF8.GetBytes(msg.ToJson());
		if (IsConnected) {
			_ws.Send(data);
			return;
		}
		_pending.Add(data);
		Connect();
	}

	/// <summary>A comment the server broadcast: shown on the open comment overlay.</summary>
	private void OnComment(string message)
	{
		JsonData msg = JsonMapper.ToObject(message);
		if (OCFastCompetitionDanmakuUI.Instance != null) {
			OCFastCompetitionDanmakuUI.Instance.GetComponent<OCFastCompetitionDanmakuUI>().OnDanmakuReturn((string)msg["content"], (int)msg["color"], false);
		}
	}
}

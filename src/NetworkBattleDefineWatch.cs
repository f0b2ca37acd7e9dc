using System.Collections.Generic;

/// <summary>
/// ネットワーク対戦の定数: the battle server's event names, the kind of a watched event and the
/// room server's result codes.
/// </summary>
public static partial class NetworkBattleDefine
{
    /// <summary>The battle events, by the name the server sends them under.</summary>
    public enum NetworkBattleURI
    {
        BattleStart,
        Deal,
        Touch,
        TurnEndFinal,
        OppoDisconnect,
        JudgeResult,
        BattleFinish,
        Retire,
    }

    public static readonly Dictionary<NetworkBattleURI, string> NetworkURINames = new Dictionary<NetworkBattleURI, string>
    {
        { NetworkBattleURI.BattleStart, "BattleStart" },
        { NetworkBattleURI.Deal, "Deal" },
        { NetworkBattleURI.Touch, "Touch" },
        { NetworkBattleURI.TurnEndFinal, "TurnEndFinal" },
        { NetworkBattleURI.OppoDisconnect, "OppoDisconnect" },
        { NetworkBattleURI.JudgeResult, "JudgeResult" },
        { NetworkBattleURI.BattleFinish, "BattleFinish" },
        { NetworkBattleURI.Retire, "Retire" },
    };

    /// <summary>The "cat" of a watched event: a battle event, or a wait with nothing to play.</summary>
    public enum WatchEventType
    {
        EventBattle,
        EventWait,
    }

    /// <summary>The parameter names of the room server's messages.</summary>
    public enum NetworkParameter
    {
        resultCode,
    }

    /// <summary>The room server's result codes.</summary>
    public enum ReceiveNodeResultCode
    {
        Failure,
        Success,
    }
}

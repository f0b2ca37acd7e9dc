using System.Collections.Generic;
using System.Linq;
using Cute;
using GameServer;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The event screens' world: the server stand-in, network, UI and game managers.</summary>
public abstract class ActivitiesWorld : TestWorld
{
    protected readonly GameServerStandIn server = new GameServerStandIn();
    protected readonly UIManager ui;

    protected ActivitiesWorld()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        ui = BuildGameManagers();
        Data.Load.data._exchangeCurrency = new Dictionary<long, int>();
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    protected static string Reply(string data)
    {
        return "{\"data_headers\":{\"result_code\":1},\"data\":" + data + "}";
    }
}

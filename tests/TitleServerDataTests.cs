using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Gallop;
using GameServer;
using LitJson;
using UnityEngine;
using Xunit;

public class TitleServerDataTests : TestWorld
{
    [Fact]
    public void LoginRejectConfigLeavesMissingKeysEmptyAndWritesAllBack()
    {
        // The JSON has only loginTip and urlNews.
        var info = LoginRejectConfigInfo.FromJsonData(JsonMapper.ToObject("{\"loginTip\":\"down\",\"urlNews\":\"n\"}"));
        Assert.Equal("down", info.loginTip);
        // A key missing from the JSON reads as an empty string, not null.
        Assert.Equal("", info.qrCodeUrl);
        var back = LoginRejectConfigInfo.FromJsonData(info.toJsonData());
        Assert.Equal("n", back.urlNews);
        // Writing out gives all 6 keys, including the ones the input lacked.
        Assert.Equal(6, info.toJsonData().Count);
    }

    [Fact]
    public void LocalCacheConfigReadsEntriesInOrderAndFailsOnMissingRequiredKey()
    {
        var json = JsonMapper.ToObject("{\"maincontent\":\"m\",\"allresoucesTitle\":\"t\",\"allresourceSpace\":\"3GB\","
            + "\"sortresource\":[{\"name\":\"a\"},{\"name\":\"b\"}]}");
        // loginTip is absent from this JSON and reads as "".
        var info = LocalCacheConfigInfo.FromJsonData(json);
        Assert.Equal("", info.loginTip);
        // configList keeps the order of the sortresource array: a, then b.
        Assert.Equal(new[] { "a", "b" }, info.configList.Select(c => (string)c.toJsonData()["name"]));
        // The test writes to text, parses again and reads allResourceSpace back unchanged.
        Assert.Equal("3GB", LocalCacheConfigInfo.FromJsonData(JsonMapper.ToObject(info.toJsonData().ToJson())).allResourceSpace);

        // Unlike loginTip, the missing keys of this JSON make FromJsonData throw.
        Assert.ThrowsAny<System.Exception>(() => LocalCacheConfigInfo.FromJsonData(JsonMapper.ToObject("{\"maincontent\":\"m\"}")));
    }

    [Fact]
    public void ReporterSendsPingEveryFiveSecondsOnlyWhileStarted()
    {
        var agent = new GameObject("Agent").AddComponent<ZenvalorNetworkAgent>();
        var reporter = new ZenvalorConnectionReporter(agent);
        reporter.StartReporter();
        // The second StartReporter must not start a second ping series.
        reporter.StartReporter();
        // 330 frames should hold pings at 0, 5 and 10 seconds and no more.
        Engine.RunFrames(30 * 11);
        Assert.Equal(new[] { 0f, 5f, 10f }, agent.PingStats.Select(p => (float)System.Math.Round(p.Key)));
        reporter.StopReporter();
        // After StopReporter, 180 more frames add no ping.
        Engine.RunFrames(30 * 6);
        Assert.Equal(3, agent.PingStats.Count);
    }

    [Fact]
    public void WsClientAnswersPingWithSameNonceAndPacksJson()
    {
        // Frames both ways are MessagePack-packed strings.
        var packer = new MsgPack.BoxingPacker();
        using (var server = new WebSocketServerStandIn())
        {
            var client = PreforkdWsClient.GetInstance();
            JsonData received = null;
            client.OnMessage = data => received = data;
            client.SetUp(server.Url);
            client.Connect();
            Assert.True(RunUntil(() => client.IsConnected && server.IsClientConnected));

            // "#ping42" is answered with "#pong42", echoing the number after "ping".
            server.Send(packer.Pack("#ping42"));
            Assert.True(RunUntil(() => server.Received.Count == 1));
            Assert.Equal("#pong42", packer.Unpack(server.Received[0]));

            // A packed JSON string reaches OnMessage as parsed JsonData.
            server.Send(packer.Pack("{\"action\":\"hello\"}"));
            Assert.True(RunUntil(() => received != null));
            Assert.Equal("hello", (string)received["action"]);

            // Send writes the dictionary as JSON text, {"a":1}, then packs it.
            client.Send(new Dictionary<string, object> { { "a", 1 } });
            Assert.True(RunUntil(() => server.Received.Count == 2));
            Assert.Equal("{\"a\":1}", packer.Unpack(server.Received[1]));
            client.Close();
            Assert.True(RunUntil(() => !client.IsConnected));
        }
    }

    static bool RunUntil(System.Func<bool> done)
    {
        // Runs up to 500 frames, sleeping 5 ms after each, so the socket's own threads get real
        // time. The return value is one last check of done.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame();
            System.Threading.Thread.Sleep(5);
        }
        return done();
    }

    [Fact]
    public void AiChangerBacksUpThenMakesAiMatchAndRestoreUndoesIt()
    {
        string dir = Application.persistentDataPath + "/recovery";
        Directory.CreateDirectory(dir);
        string original = "{\"battle_type\":1,\"setup\":{\"enemy\":{\"viewer_id\":77}},\"operations\":[]}";
        // Writes the original recovery file for Chenge to rewrite.
        File.WriteAllText(dir + "/recovery_single.json", original);

        AIRecoverySingleChenger.Chenge();
        var changed = JsonMapper.ToObject(File.ReadAllText(dir + "/recovery_single.json"));
        // battle_type goes from 1 to 5, and ai_deck_id 9100 is added while the enemy's viewer_id
        // 77 stays.
        Assert.Equal(5, (int)changed["battle_type"]);
        Assert.Equal(9100, (int)changed["setup"]["enemy"]["ai_deck_id"]);
        Assert.Equal(77, (int)changed["setup"]["enemy"]["viewer_id"]);
        // The untouched original is copied to recovery_single_copy.json first.
        Assert.Equal(original, File.ReadAllText(dir + "/recovery_single_copy.json"));

        AIRecoverySingleChenger.RestoreCopy();
        // RestoreCopy puts the copy back byte for byte.
        Assert.Equal(original, File.ReadAllText(dir + "/recovery_single.json"));
    }
}

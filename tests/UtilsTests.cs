using System;
using System.IO;
using System.Linq;
using System.Text;
using Cute;
using GameServer;
using JalvoNex;
using UnityEngine;
using UnityEngine.UI;
using Wizard;
using Xunit;
using Zenvalor;

/// <summary>The utils area: logs, crypto, random, QR codes and textures.</summary>
public class UtilsTests : TestWorld
{
    readonly GameServerStandIn server = new GameServerStandIn();
    NetworkManager network;

    public UtilsTests()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        PlayerSaveDataBindViewID_NT.SaveViewId_CN = 0;
    }

    public override void Dispose()
    {
        PlayerSaveDataBindViewID_NT.SaveViewId_CN = 0;
        server.Dispose();
        base.Dispose();
    }

    void StartNetwork()
    {
        network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
    }

    static string Reply(string data)
    {
        return "{\"data_headers\":{\"result_code\":1},\"data\":" + data + "}";
    }

    // Job 1: LogHelper queues a line and its writer thread appends it to the day's file.
    [Fact]
    public void CcRecordLogIsWrittenToTheDayLogFile()
    {
        Assert.Equal(NtUniSdk.Unity3d.ConstProp.WIN_STATE_CLOSE, CcRecordMgr.getInstance().ToggleCCService());

        string file = Application.persistentDataPath + "/Logs/ma68" + DateTime.Now.ToString("______yyyy-MM-dd") + ".log";
        var deadline = DateTime.Now.AddSeconds(10);
        while (!(File.Exists(file) && ReadShared(file).Contains("CC start")) && DateTime.Now < deadline)
        {
            System.Threading.Thread.Sleep(50);
        }
        Assert.Contains("CC start", ReadShared(file));
    }

    static string ReadShared(string path)
    {
        if (!File.Exists(path)) return "";
        using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var r = new StreamReader(s))
        {
            return r.ReadToEnd();
        }
    }

    // Job 1: the activation log goes once; after the server accepts it, a later launch sends nothing.
    [Fact]
    public void ActivationLogIsSentUntilTheServerAcceptsIt()
    {
        StartNetwork();
        server.Put("zenvalor_log/activation", Reply("{}"));

        NtLogManager.GetInstance().onGameLaunch();
        Engine.RunUntil(() => PlayerPrefs.GetInt("KEY_ACTIVATION") == 1, 120);
        Assert.Single(server.Received, r => r.Key == "zenvalor_log/activation");

        NtLogManager.GetInstance().onGameLaunch();
        Engine.RunFrames(30);
        Assert.Single(server.Received, r => r.Key == "zenvalor_log/activation");
    }

    // Job 1: the debug viewer opens from its prefab, shows the connection's counters and log, copies them and closes.
    [Fact]
    public void NetworkLogViewerShowsTheAgentStateAndCopiesIt()
    {
        var agent = new GameObject("Agent").AddComponent<RealTimeNetworkAgent>();
        agent.MaxMessageSequenceNumber = 7;
        agent.StockEmitCount = 2;
        agent.NetworkLogger.Add(new NetworkLog { Text = "emit a" });
        agent.NetworkLogger.Add(new NetworkLog { Text = "receive b" });
        ToolboxGame.RealTimeNetworkAgent = agent;
        try
        {
            NetworkLogViewer.Toggle();
            Engine.RunFrames(2);
            var viewer = UnityEngine.Object.FindObjectOfType<NetworkLogViewer>();
            Assert.Equal("シーケンス番号 7  Emitストック数 2  Receiveストック数 0", viewer.headerText.text);
            Assert.Equal("emit a\nreceive b", viewer.logText.text);
            Assert.Equal(0f, viewer.scrollRect.verticalNormalizedPosition);

            viewer.copy.onClick.Invoke();
            Assert.Equal("```\n" + viewer.headerText.text + "\nemit a\nreceive b\n```", GUIUtility.systemCopyBuffer);

            viewer.close.onClick.Invoke();
            Engine.RunFrames(2);
            Assert.Null(UnityEngine.Object.FindObjectOfType<NetworkLogViewer>());
        }
        finally
        {
            ToolboxGame.RealTimeNetworkAgent = null;
        }
    }

    // Job 2: AES round trip; empty input is rejected as null; a wrong key fails the padding check.
    [Fact]
    public void AesRoundTripsAndRejectsEmptyInput()
    {
        byte[] key = Encoding.ASCII.GetBytes("0123456789abcdef");
        byte[] iv = Encoding.ASCII.GetBytes("fedcba9876543210");
        byte[] plain = Encoding.UTF8.GetBytes("twenty bytes of text");

        byte[] cipher = AESUtil.EncryptAES(plain, key, iv);
        Assert.Equal(32, cipher.Length);
        Assert.Equal(plain, AESUtil.DecryptAES(cipher, key, iv));
        Assert.Throws<ArgumentNullException>(() => AESUtil.EncryptAES(new byte[0], key, iv));
        Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => AESUtil.DecryptAES(cipher, Encoding.ASCII.GetBytes("0123456789abcdeX"), iv));
    }

    // Job 2: 0xRRGGBB with alpha 1; bits above 24 are ignored.
    [Fact]
    public void ColorConstantReadsRedGreenBlue()
    {
        Color c = ColorConstant.IntToColor(ColorConstant.COLOR_ORANGE_FF6600);
        Assert.Equal(new Color(1f, 0.4f, 0f, 1f), c);
        Assert.Equal(c, ColorConstant.IntToColor(0x7F000000 | ColorConstant.COLOR_ORANGE_FF6600));
    }

    // Job 2: Marsaglia's xor128 from his published seeds.
    [Fact]
    public void XorShiftGivesTheXor128Sequence()
    {
        var random = new Torsavel.Utility.XorShift128Random(123456789);
        Assert.Equal(new uint[] { 3701687786, 458299110, 2500872618 }, new[] { random.Next(), random.Next(), random.Next() });
    }

    // Job 2: a no-contest report gives its numbers; anything else is embedded, escaped.
    [Fact]
    public void HeadlessErrorReportBecomesJson()
    {
        string report = "ノーコンテスト発生\n■ バトル詳細\n【Battle ID】123\n【Self Viewer ID】456\n【Opponent Viewer ID】789\n【No Contest Type】2\n■ end";
        Assert.Equal("{ \"__PREFORKD_HEADLESS_APP_ERROR__\":\"NO_CONTEST\",\"errors\":{\"battle_id\":123,\"self_viewer_id\":456, \"opponent_viewer_id\":789, \"no_contest_type\":2 }}",
            SimilarAI.JsonUtils.ErrorStringToJSON(report));
        Assert.Equal("{ \"__PREFORKD_HEADLESS_APP_ERROR__\":\"UNKNOWN_ERROR\",\"errors\":\"a\\\"b\\n\"}", SimilarAI.JsonUtils.ErrorStringToJSON("a\"b\n"));
    }

    // Job 2: after sign-up, the keys the bind list names are saved per account; other keys are shared.
    [Fact]
    public void SignedInAccountIsBoundToItsSavedKeys()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        StartNetwork();
        server.Put("sdk/sign_up", Reply("{\"viewer_id\":123456789,\"short_udid\":5,\"session_id\":\"s\"}"));
        var task = new SDKSignUpTask();
        task.SetParameter(new System.Collections.Generic.List<string> { "a" });
        bool done = false;
        network.StartCoroutine(network.Connect(task, r => done = true, r => done = true, c => done = true));
        Engine.RunUntil(() => done, 60);

        Toolbox.SavedataManager.SetString("SignAppear_3", "x");
        Toolbox.SavedataManager.SetString("Other", "y");
        Assert.Equal("x", PlayerPrefs.GetString("SignAppear_3123456789", ""));
        Assert.Equal("y", PlayerPrefs.GetString("Other", ""));
        Assert.Equal("", PlayerPrefs.GetString("SignAppear_3", ""));
    }

    // Job 3: ZXing writes the text into a texture, and reads it back from the pixels.
    [Fact]
    public void QrCodeTexturesCarryTheirText()
    {
        Texture2D deck = QRCodeUtility.CreateQrCodeTexture(QRCodeUtility.SIZE_SMALL, QRCodeUtility.SIZE_SMALL, "1.3.abc?lang=en");
        Assert.Equal("1.3.abc?lang=en", QRCodeUtility.DecodeContentText(deck.GetPixels32(), deck.width, deck.height));

        Texture2D link = QRCode.GenerateQRCode("https://share.example/replay/42", 200, 200);
        Assert.Equal("https://share.example/replay/42", QRCode.decodeQRCode(link));
        Assert.Equal("", QRCode.decodeQRCode(new Texture2D(64, 64)));
    }

    // Job 3: the replay panel shows its code and the QR texture it is given.
    [Fact]
    public void ReplayQrPanelShowsCodeAndTexture()
    {
        var ui = new GameObject("NtReplayQRCodeUI").AddComponent<NtReplayQRCodeUI>();
        Texture2D qr = QRCodeUtility.CreateQrCodeTexture(100, 100, "R123");
        ui.Init("R123", qr);

        var labels = ui.GetComponentsInChildren<UILabel>(true);
        Assert.Contains(labels, l => l.text == SystemText.Get("Nt_Replay_008", "R123"));
        Assert.Same(qr, ui.GetComponentInChildren<UITexture>(true).mainTexture);
    }

    // Job 3 rule: a deck code needs a deck URL, a language and a main class from 1 to 9.
    [Fact]
    public void DeckCodeNeedsLanguageAndClass()
    {
        string head = Wizard.Sns.ClickConversion.DECK_SHARE_HEAD + "/deck/";
        Assert.False(QRCodeUtility.SetDeckFromQRCodeText(head + "1.3", CardMaster.CardMasterId.Default));
        Assert.False(QRCodeUtility.SetDeckFromQRCodeText(head + "1.10?lang=ja", CardMaster.CardMasterId.Default));
        Assert.True(QRCodeUtility.SetDeckFromQRCodeText(head + "1.3?lang=zh-tw", CardMaster.CardMasterId.Default));
        Assert.Equal(CardBasePrm.ClanType.WITCH, QRCodeUtility.deckDataFromQRCode.ClanId);
        Assert.Equal(Format.Unlimited, QRCodeUtility.deckDataFromQRCode.Format);
    }

    // Job 4: an insert is blended into the middle of a copy of the background, and the QR code's
    // dark pixels go to the bottom-right corner.
    [Fact]
    public void TexturesAreMergedWithInsertAndQrCode()
    {
        var bg = Filled(8, 8, Color.red);
        var insert = Filled(4, 4, new Color(0f, 0f, 1f, 0.5f));
        var qr = Filled(2, 2, Color.white);
        qr.SetPixel(1, 0, Color.black);

        Texture2D merged = CapturesUtils.Merge2Textures(new Texture2D(8, 8), bg, insert, qr);

        Assert.Equal(Color.red, merged.GetPixel(0, 7));
        Assert.Equal(new Color32(191, 0, 128, 255), (Color32)merged.GetPixel(3, 3));
        Assert.Equal(Color.black, merged.GetPixel(7, 0));
        Assert.Equal(Color.red, merged.GetPixel(6, 0));
    }

    // Job 4: a thumbnail is the texture sampled down and saved as a PNG of the thumb's size.
    [Fact]
    public void ThumbnailIsAShrunkCopySavedAsPng()
    {
        var tex = Filled(64, 64, Color.green);
        string path = Path.Combine(Application.temporaryCachePath, "thumb.png");

        CapturesUtils.SaveThumbPng(tex, path);

        byte[] png = File.ReadAllBytes(path);
        var back = new Texture2D(1, 1);
        Assert.True(back.LoadImage(png));
        Assert.Equal(32, back.width);
        Assert.Equal(32, back.height);
        Assert.Equal(64, tex.width);
        Assert.Equal(Color.green, tex.GetPixel(10, 10));
        Assert.Equal(new byte[] { 0, 255, 0, 255 }, FirstPixel(png));
    }

    static Texture2D Filled(int w, int h, Color c)
    {
        var t = new Texture2D(w, h);
        t.SetPixels(Enumerable.Repeat(c, w * h).ToArray());
        return t;
    }

    // The RGBA bytes of the first pixel of a PNG written by Texture2D.EncodeToPNG (one IDAT chunk).
    static byte[] FirstPixel(byte[] png)
    {
        int at = 8 + 25;
        int length = png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
        using (var z = new System.IO.Compression.ZLibStream(new MemoryStream(png, at + 8, length), System.IO.Compression.CompressionMode.Decompress))
        {
            var raw = new byte[5];
            z.ReadExactly(raw, 0, 5);
            return raw.Skip(1).ToArray();
        }
    }
}

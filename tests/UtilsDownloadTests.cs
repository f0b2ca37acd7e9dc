using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Cute;
using GameServer;
using ICSharpCode.SharpZipLib.Zip;
using TelreVan;
using UnityEngine;
using Wizard;
using Wizard.Title;
using Xunit;

/// <summary>Job 5: TelreVanMgr fetches patch archives from the resource server and unzips them.</summary>
public class UtilsDownloadTests : TestWorld
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server.
    /// </summary>
    readonly GameServerStandIn server = new GameServerStandIn();
    /// <summary>
    /// The old value is kept so Dispose can put the variable back.
    /// </summary>
    readonly string oldResourceUrl = Environment.GetEnvironmentVariable("RESOURCE_SERVER_URL");
    /// <summary>
    /// Holds the manager's states in the order seen, one entry per change.
    /// </summary>
    readonly List<DownloadConst.TelreVanStat> states = new List<DownloadConst.TelreVanStat>();

    public UtilsDownloadTests()
    {
        CustomPreference.SetApplicationServerURL(server.Url);
        // The resource server URL is read from the environment, so it is set here before any
        // download starts.
        Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", server.Url);
        server.Put("zenvalor_log/update", "{\"data_headers\":{\"result_code\":1},\"data\":{}}");
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        // Clear resets the shared manager so no state from an earlier test remains.
        TelreVanMgr.GetInstance().Clear();
    }

    public override void Dispose()
    {
        // Resets the background-download flag that a run may leave set.
        ResourceDownloader.IsBackgroundDownload = false;
        TelreVanMgr.GetInstance().Clear();
        Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", oldResourceUrl);
        server.Dispose();
        base.Dispose();
    }

    static byte[] Zip(string name, string text)
    {
        var bytes = new MemoryStream();
        // Disposing the ZipOutputStream completes the archive, which is why ToArray is called only
        // after the using block.
        using (var zip = new ZipOutputStream(bytes))
        {
            zip.PutNextEntry(new ZipEntry(name));
            byte[] data = Encoding.UTF8.GetBytes(text);
            zip.Write(data, 0, data.Length);
        }
        return bytes.ToArray();
    }

    /// <summary>Starts the patch download as ResourceDownloader does, and runs frames until it ends, noting each state.</summary>
    bool Download(params AssetHandle[] patches)
    {
        var runner = BuildGameManagers();
        bool finished = false;
        TelreVanMgr mgr = TelreVanMgr.GetInstance();
        // The expected total size is the sum of the patches' sizes, and the callback sets
        // finished.
        mgr.StarDownLoadZipPatchList(new ResourceDownloader(runner), runner, patches.ToList(), patches.Sum(p => p.fileSize), () => finished = true, true, true);
        Engine.RunUntil(() =>
        {
            // A state is added only when it differs from the last one recorded, so repeats across
            // frames are stored once.
            if (states.Count == 0 || states.Last() != mgr.mCurDownloadState) states.Add(mgr.mCurDownloadState);
            // The run ends when it finishes or when any dialog appears, which is how errors show
            // here.
            return finished || UnityEngine.Object.FindObjectOfType<DialogBase>() != null;
        }, 600);
        // Returns false when a dialog stopped the run, or when the limit ran out.
        return finished;
    }

    static AssetHandle Patch(string name, byte[] zip, string md5 = null)
    {
        // Uses the lowercase hex MD5 of the archive bytes unless a hash is passed in, and the byte
        // length as a string.
        return new AssetHandle(name, md5 ?? Convert.ToHexStringLower(MD5.HashData(zip)), "", zip.Length.ToString(), "", "0");
    }

    [Fact]
    public void PatchArchivesAreDownloadedUnzippedAndLogged()
    {
        byte[] first = Zip("card/a.txt", "one");
        byte[] second = Zip("card/b.txt", "two");
        server.PutFile("zip/p1.zip", first);
        server.PutFile("zip/p2.zip", second);

        Assert.True(Download(Patch("p1.zip", first), Patch("p2.zip", second)));

        Assert.Equal("one", File.ReadAllText(AssetManager.AssetFileDirectory + "/card/a.txt"));
        Assert.Equal("two", File.ReadAllText(AssetManager.AssetFileDirectory + "/card/b.txt"));
        // Exactly two distinct states were seen: DownloadingZip, then Finishing.
        Assert.Equal(new[] { DownloadConst.TelreVanStat.DownloadingZip, DownloadConst.TelreVanStat.Finishing }, states);
        // The log update carries "result":0 after a successful run.
        Assert.Contains("\"result\":0", server.Received.First(r => r.Key == "zenvalor_log/update").Value);
    }

    // The title's resource step of a tutorial player: the manifest's archive is fetched and unzipped once the player
    // takes the download; a later start finds it held and fetches it no more.
    [Fact]
    public void TitleDownloadsTheArchivesOfTheManifestTheDeviceLacks()
    {
        byte[] zip = Zip("card/d.txt", "four");
        server.PutFile("zip/p4.zip", zip);
        // Each manifest line is name, md5 and size, separated by commas.
        server.PutFile("zip/manifest.csv", Encoding.UTF8.GetBytes("p4.zip," + Convert.ToHexStringLower(MD5.HashData(zip)) + "," + zip.Length + "\n"));
        server.Put("load/index", "{\"data_headers\":{\"result_code\":1},\"data\":{\"user_tutorial\":{\"tutorial_step\":0},\"user_info\":{\"name\":\"P\"}}}");
        TitleStepsTests.BootToTitle(server);
        // The dialog that appears offers the download, and its first button accepts it.
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogBase>() != null, 600));

        UnityEngine.Object.FindObjectOfType<DialogBase>().ClickButton(0);
        Assert.True(Engine.RunUntil(() => File.Exists(AssetManager.AssetFileDirectory + "/card/d.txt"), 600));

        SoftwareResetBase.SoftwareReset();
        // After the software reset the manifest is fetched a second time.
        Assert.True(Engine.RunUntil(() => server.Received.Count(r => r.Key == "zip/manifest.csv") == 2, 600));
        // The 60 frames give a second download or dialog time to appear before the checks.
        Engine.RunFrames(60);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DialogBase>());
        // p4.zip was fetched only once, because the file already held matched.
        Assert.Single(server.Received, r => r.Key == "zip/p4.zip");
        Assert.Equal("four", File.ReadAllText(AssetManager.AssetFileDirectory + "/card/d.txt"));
    }

    // A damaged archive is not unzipped: the download stops with the error dialog and its file is removed.
    [Fact]
    public void ArchiveWithWrongHashStopsWithAnErrorDialog()
    {
        byte[] zip = Zip("card/c.txt", "three");
        server.PutFile("zip/p3.zip", zip);
        // The hash given does not match the archive, so the check after download must fail.
        AssetHandle patch = Patch("p3.zip", zip, "00000000000000000000000000000000");

        Assert.False(Download(patch));

        Assert.False(File.Exists(AssetManager.AssetFileDirectory + "/card/c.txt"));
        // The downloaded archive's local file, at the path built from the patch path and hash, is
        // removed.
        Assert.False(File.Exists(TelreVanMgr.GetInstance().BuildZipLocalPath(patch.BuildZipLocalPath(), patch.curManifestDataHash)));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<DialogBase>());
    }
}

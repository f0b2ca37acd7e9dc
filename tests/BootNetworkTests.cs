/*
 * Checks when BootNetwork registers itself in Toolbox and what it does with a saved language
 * setting. Each test adds components to new GameObjects and then runs three frames so their
 * start-up code runs. The first test shows that registration waits until both BootSystem and
 * NetworkManager exist. The other two show what a missing or a saved Japanese setting leaves in
 * PlayerPrefs and in the application server URL.
 */
using Cute;
using UnityEngine;
using Xunit;

public class BootNetworkTests : TestWorld
{
    [Fact]
    public void RegistersOnlyAfterBootSystemAndNetworkManager()
    {
        // BootNetwork is added first and on its own, so the two null checks that follow show it
        // waits for both other components rather than registering early.
        var bootNetwork = new GameObject("BootNetwork").AddComponent<BootNetwork>();
        Engine.RunFrames(3);
        Assert.Null(Toolbox.BootNetwork);

        new GameObject("BootSystem").AddComponent<BootSystem>();
        Engine.RunFrames(3);
        Assert.Null(Toolbox.BootNetwork);

        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        Engine.RunFrames(3);
        Assert.Same(bootNetwork, Toolbox.BootNetwork);
    }

    [Fact]
    public void NoSavedLanguageMeansChineseAndDone()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        new GameObject("BootNetwork").AddComponent<BootNetwork>();
        Engine.RunFrames(3);

        Assert.True(BootNetwork.IsDoneLanguageSetting);
        Assert.False(PlayerPrefs.HasKey("LANG_SETTING"));
    }

    [Fact]
    public void SavedJapaneseIsClearedAndDefaultServerSet()
    {
        PlayerPrefs.SetString("LANG_SETTING", Global.LANG_TYPE.Jpn.ToString());
        PlayerPrefs.SetString("LANG_SOUND_SETTING", "Jpn");
        CustomPreference.SetApplicationServerURL("http://localhost:1/elsewhere/");
        new GameObject("BootSystem").AddComponent<BootSystem>();
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        new GameObject("BootNetwork").AddComponent<BootNetwork>();
        Engine.RunFrames(3);

        Assert.False(BootNetwork.IsDoneLanguageSetting);
        Assert.False(PlayerPrefs.HasKey("LANG_SETTING"));
        Assert.False(PlayerPrefs.HasKey("LANG_SOUND_SETTING"));
        Assert.Equal(Wizard.SystemDefine._applicationServerUrl, CustomPreference.GetApplicationServerURL());
    }
}

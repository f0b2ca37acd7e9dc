/*
 * Tests for SignAppearManager, the badges read from a CSV. Load writes that CSV into a per-test
 * temp folder, points Resources at it, resets saved state and the user rank, then nulls the
 * manager's static instance so GetInstance reads the new file. Dispose restores the previous
 * RootPath and removes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using Cute;
using UnityEngine;
using Wizard;
using Xunit;

/// <summary>The timed badges of the sign config.</summary>
public class MyPageSignTests : TestWorld
{
    /// <summary>
    /// Captured when the test is constructed, so Dispose can put the global root back.
    /// </summary>
    readonly string _oldRoot = Resources.RootPath;
    /// <summary>
    /// The GUID makes the folder unique to each test instance.
    /// </summary>
    readonly string _root = Path.Combine(Path.GetTempPath(), "mypage-sign-" + Guid.NewGuid().ToString("N"));

    public override void Dispose()
    {
        // The root is restored before the folder is deleted; the recursive delete removes the
        // written CSV too.
        Resources.RootPath = _oldRoot;
        Directory.Delete(_root, true);
        base.Dispose();
    }

    SignAppearManager Load(string csv, int rotationRank)
    {
        Directory.CreateDirectory(Path.Combine(_root, "Master", "zenvalor"));
        File.WriteAllText(Path.Combine(_root, "Master", "zenvalor", "nt_sign_appear.csv"), csv);
        Resources.RootPath = _root;
        Toolbox.ResourcesManager = new ResourcesManager();
        Toolbox.SavedataManager = new SavedataManager();
        // Prefs are cleared, apparently to drop any saved sign state from earlier tests.
        PlayerPrefs.DeleteAll();
        PlayerStaticData.UserRankList.Clear();
        PlayerStaticData.UserRankList[Format.Rotation] = new PlayerStaticData.UserRankData { Rank = rotationRank };
        // Without clearing this private static field, GetInstance would return the manager built
        // by an earlier test from another CSV.
        typeof(SignAppearManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        return SignAppearManager.GetInstance();
    }

    /// <summary>
    /// Two shop signs that share one period, ending in 2099, and one type. They differ in id, item,
    /// name and last column, and the test expects sign_high to be chosen.
    /// </summary>
    const string Csv = "1,2000-01-01 00:00:00,2099-01-01 00:00:00,1,10002_Shop,100020301,sign_low,0,1\n" +
                       "2,2000-01-01 00:00:00,2099-01-01 00:00:00,1,10002_Shop,100020201,sign_high,0,2\n";

    [Fact]
    public void HighestPrioritySignShowsAndHandsItsBadgeOnWhenSeen()
    {
        var signs = Load(Csv, 5);
        var sign = signs.GetShowSign(SignAppearInfo.SIGN_SHOP);
        Assert.Equal("sign_high", sign.SignName);

        var badge = new GameObject("Badge");
        badge.AddComponent<UISprite>();
        sign.SignObj = badge;
        signs.RegisterSign(sign);

        // Removing the card purchase trigger hands the same badge object to sign_low, changing its
        // sprite and keeping it shown.
        signs.RemoveSign(SignAppearInfo.SIGN_DISSAPPEAR_CARDPURCHASE);
        Assert.Equal("sign_low", badge.GetComponent<UISprite>().spriteName);
        Assert.True(badge.activeSelf);

        // Removing the shop trigger hides the badge and leaves no shop sign.
        signs.RemoveSign(SignAppearInfo.SIGN_DISSAPPEAR_SHOP);
        Assert.False(badge.activeSelf);
        Assert.Null(signs.GetShowSign(SignAppearInfo.SIGN_SHOP));
    }

    [Fact]
    public void NoSignShowsBelowRankFive()
    {
        // At rotation rank 4 the list is empty, while rank 5 in the test above shows signs.
        Assert.Empty(Load(Csv, 4).GetShowSignList(SignAppearInfo.SIGN_SHOP));
    }
}

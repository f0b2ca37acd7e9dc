/*
 * Checks single UI components and data classes in isolation: each test builds bare GameObjects,
 * steps frames with Engine and reads results, using the Field reflection helper where the state is
 * private. The components cover input hints, link clicks, bitmap font parsing, language hiding,
 * position tweens, guild notification parsing, a pooled chat user table and a sliding tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cute;
using GameServer;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.UI.Common;
using Xunit;

public class WidgetsTests : TestWorld
{
    static T Field<T>(object o, string name)
    {
        // Only fields declared on the runtime type are found, public or not; a missing name makes
        // GetField return null and GetValue then throws, and a wrong T fails the cast.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void HintShowsOnlyWhileTheInputIsEmpty()
    {
        var input = new GameObject("Input").AddComponent<UIInput>();
        var hint = new GameObject("Hint");
        hint.transform.SetParent(input.transform, false);
        hint.AddComponent<UILabel>();
        // With no parent input set, the hint still follows the input it sits under, as the asserts
        // below show.
        hint.AddComponent<LabelInputDefault>().UIInputParent = null;
        Engine.Frame();

        input.value = "abc";
        Assert.False(hint.activeSelf);
        input.value = "";
        Assert.True(hint.activeSelf);
    }

    [Fact]
    public void ClickOnALinkOpensItsUrl()
    {
        BuildGameManagers();
        var label = new GameObject("Label").AddComponent<UILabel>();
        label.text = "See [url=https://example.com/news]news[/url] here";
        var opener = label.gameObject.AddComponent<OpenURLOnClick>();
        opener.ClickedUrlLabel = label;

        // A hit at x=1 opens nothing, while one at x=8 below opens the link's url through
        // Application.
        UICamera.lastHit = new RaycastHit { point = new Vector3(1f, 0f, 0f) };
        label.SendMessage("OnClick");
        Assert.Null(UIManager.GetInstance().WebViewHelper.LastUrl);

        UICamera.lastHit = new RaycastHit { point = new Vector3(8f, 0f, 0f) };
        label.SendMessage("OnClick");
        Assert.Equal("https://example.com/news", Application.LastOpenedURL);
    }

    [Fact]
    public void FontReferencesAreReadFromTheText()
    {
        var refind = new GameObject("Font").AddComponent<FontTextRefRefind>();
        // The header's file name gives the sprite name without extension; kerning for 65 then 66
        // is kept on glyph 66 as the pair 65, -1; the char after the blank line is not read, so
        // glyph 67 is null.
        refind.ref_first = new TextAsset(
            "common lineHeight=20 base=16 scaleW=256 scaleH=128 pages=1\n" +
            "page id=0 file=\"font.png\"\n" +
            "char id=65 x=1 y=2 width=3 height=4 xoffset=0 yoffset=1 xadvance=5 page=0 chnl=15\n" +
            "kerning first=65 second=66 amount=-1\n" +
            "\n" +
            "char id=67 x=1 y=2 width=3 height=4 xoffset=0 yoffset=1 xadvance=5 page=0 chnl=15\n");
        Engine.Frame();

        BMFont font = refind.font_first.bmFont;
        Assert.Equal(256, font.texWidth);
        Assert.Equal("font", font.spriteName);
        Assert.Equal(5, font.GetGlyph(65, false).advance);
        Assert.Equal(new List<int> { 65, -1 }, font.GetGlyph(66, false).kerning);
        Assert.Null(font.GetGlyph(67, false));
    }

    [Fact]
    public void HiddenForTheListedLanguage()
    {
        // Each component gets its own frame under the language set just before it; under Cht it
        // hides its object, under Chs it leaves it shown.
        PlayerPrefs.SetString("LANG_SETTING", "Cht");
        var hidden = new GameObject("Cht").AddComponent<HideByLangCom>();
        Engine.Frame();
        PlayerPrefs.SetString("LANG_SETTING", "Chs");
        var shown = new GameObject("Chs").AddComponent<HideByLangCom>();
        Engine.Frame();
        Assert.False(hidden.gameObject.activeSelf);
        Assert.True(shown.gameObject.activeSelf);
    }

    [Fact]
    public void TweenMovesAndReportsEachFactor()
    {
        var go = new GameObject("Moved");
        var factors = new List<float>();
        // 60 frames is enough for the 0.5 duration, and the last factor reported is 1.
        TweenPositionWithUpdate.Begin(go, 0.5f, new Vector3(10f, 0f, 0f), factors.Add);
        Engine.RunFrames(60);
        Assert.Equal(10f, go.transform.localPosition.x, 3);
        Assert.Equal(1f, factors.Last());

        factors.Clear();
        go = new GameObject("Jumped");
        // With zero duration Begin sets the end position at once, leaves the tween disabled and
        // reports no factor.
        var tween = TweenPositionWithUpdate.Begin(go, 0f, new Vector3(3f, 0f, 0f), factors.Add);
        Assert.Equal(3f, go.transform.localPosition.x, 3);
        Assert.False(tween.enabled);
        Assert.Empty(factors);
    }

    [Fact]
    public void GuildNotificationReadsNullIdsAsNone()
    {
        var n = new GuildNotification();
        // A null guild_id is read as a null GuildId, while the other fields keep their values.
        n.SetGuildNotification(JsonMapper.ToObject("{\"guild_id\":null,\"guild_room_message_id\":7,\"is_join_request\":true,\"is_invited\":false}"));
        Assert.Null(n.GuildId);
        Assert.Equal(7, n.GuildRoomMessageId);
        Assert.True(n.IsJoinRequest);
        Assert.False(n.IsInvited);
    }

    [Fact]
    public void ChatTableShowsOnePlatePerUserAndKeepsThePool()
    {
        new GameObject("BootSystem").AddComponent<BootSystem>();
        var table = new GameObject("Table").AddComponent<ChatUserSimpleTable>();
        Engine.Frame();
        var users = new[] { "A", "B", "C" }.Select(n => new ChatUserInfo { Name = n, EmblemId = 1 }).ToList();
        // Three users then one: the pool keeps all three plates, showing only the first.
        table.ViewTable(users);
        table.ViewTable(users.Take(1).ToList());

        var pool = Field<List<UserSimplePlate>>(table, "_listUserPlate");
        Assert.Equal(3, pool.Count);
        Assert.Equal(new[] { true, false, false }, pool.Select(p => p.gameObject.activeSelf));
        Assert.Equal("A", Field<UILabel>(pool[0], "_nameLabel").text);

        Field<UITable>(table, "_tableUserTable").columns = 3;
        // With 3 columns, only that the height for 7 users is a multiple of 3 is checked.
        Assert.Equal(0, table.GetViewHeight(7) % 3);
    }

    [Fact]
    public void TabSlidesToItsSelectedHeightAndTakesClicks()
    {
        var tab = new GameObject("Tab").AddComponent<Tab>();
        GameObject clicked = null;
        // The click callback is stored; 0 and 12 are the heights, and after SetSelected the tab
        // slides to 12 over the frames run.
        tab.Init(go => clicked = go, "pilltab_02_left", 0f, 12f);
        tab.SetSelected(true, false);
        Engine.RunFrames(90);
        Assert.Equal(CommonAtlasSpriteNameDefine.PILL_TAB_LEFT_ON, Field<UISprite>(tab, "_sprite").spriteName);
        Assert.Equal(12f, Field<TweenPosition>(tab, "_tweenPos").transform.localPosition.y, 3);

        tab.gameObject.SendMessage("OnClick");
        Assert.Same(tab.gameObject, clicked);
    }
}

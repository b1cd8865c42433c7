/*
 * Drives individual game components through the GameTest host and checks what they show or raise:
 * the message popups and the confirm dialog, a daily callback tied to the server clock, lifecycle
 * and delay events, text and number displays, screen scaling, the log pool, location tracking and
 * Util's string parsers. Several tests build a scene from bare components inside Engine.Build,
 * then advance time with Wait so that Start, Update and coroutines run before the asserts. The
 * others start the full game and reach its objects by their paths under Canvas. Console output is
 * captured through Printed wherever a component writes its result with Console rather than to the
 * UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORVONIX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Messages and the dialog, the DORVONIX parts the start does not place and Util's parsers.</summary>
public class PartsTest : GameTest
{
    /// <summary>
    /// Creates a fresh GameObject with the given name and adds one component of type T, so each
    /// part can be set up on its own without a prefab.
    /// </summary>
    static T Part<T>(string name = "part") where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Runs the action with Console.Out pointed at a StringWriter and returns everything the action
    /// wrote.
    /// </summary>
    static string Printed(Action action)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The original writer is restored in finally, so an action that throws cannot leave the
        // console redirected for the tests that follow.
        try { action(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    [Fact]
    public void Messages_rise_and_vanish_and_the_dialog_closes_with_ok_or_back()
    {
        StartGame();
        var msg = UnityEngine.Object.FindObjectOfType<MSGManage>();
        msg.show("钱币不足");
        msg.show2("解锁成功");
        // Halfway through their life both popups are still listed, and the first clone has risen
        // to a height between 0.3 and 0.7; after 0.6 s more, 1.1 s in all, both are gone.
        Wait(0.5f);
        Assert.Equal(new[] { "钱币不足", "解锁成功" }, Messages());
        Assert.InRange(Find("Canvas/MSGManage/preMSG(Clone)").transform.position.y, 0.3f, 0.7f);
        Wait(0.6f);
        Assert.Empty(Messages());

        var box = Find("Canvas/MsGBox").GetComponent<MsGBox>();
        box.init("加速消耗");
        Wait(0.1f);
        Assert.Equal("加速消耗", Text("Canvas/MsGBox/content_txt"));
        Assert.Equal("确定", Text("Canvas/MsGBox/ok_btn"));
        // Back closes the dialog just as ok would, and a second init shows it again, so one dialog
        // object is reused instead of being built anew.
        Click("Canvas/MsGBox/back_btn");
        Assert.False(Shown("Canvas/MsGBox"));
        box.init("again");
        Assert.True(Shown("Canvas/MsGBox"));
    }

    [Fact]
    public void Fixed_time_callback_fires_once_a_server_day_after_its_hour()
    {
        int fired = 0;
        Engine.Build(() =>
        {
            // The NetWorkTime object is created before the callback part, so the callback has a
            // server clock to read once the scene starts.
            Part<NetWorkTime>("NetWorkTime");
            var part = Part<FixedTimeCallback>("daily");
            part.hour = 5;
            part.oncallback.AddListener(() => fired++);
        });
        // The clock begins at 4:00 with the hour set to 5, so nothing fires. After two more hours
        // it reads 6:00 and fires once. One day later it fires a second time, which is at most one
        // firing per server day.
        var day = new DateTimeOffset(2026, 12, 18, 4, 0, 0, TimeSpan.FromHours(8));
        Host.webServer.Clock = () => day;
        Wait(3);
        Assert.Equal(0, fired);
        day = day.AddHours(2);
        Wait(3);
        Assert.Equal(1, fired);
        day = day.AddDays(1);
        Wait(3);
        Assert.Equal(2, fired);
        // one started after the clock's first reply still fires; once destroyed it no longer does
        int lateFired = 0;
        var late = new GameObject("late").AddComponent<FixedTimeCallback>();
        late.hour = 5;
        late.oncallback.AddListener(() => lateFired++);
        Wait(3);
        Assert.Equal(1, lateFired);
        // After Destroy, the next day raises the first part's count to 3 while the late part stays
        // at 1.
        UnityEngine.Object.Destroy(late.gameObject);
        day = day.AddDays(1);
        Wait(3);
        Assert.Equal((3, 1), (fired, lateFired));
    }

    [Fact]
    public void Lifecycle_parts_raise_their_events()
    {
        var seen = new List<string>();
        OnEvent watch = null;
        SetTimeOut timeout = null;
        Engine.Build(() =>
        {
            watch = Part<OnEvent>("watch");
            watch.observeObject = new GameObject("observed");
            // preActive marks the observed object as active at the start, so the first
            // SetActive(false) counts as a change and raises onDeactive.
            watch.preActive = true;
            watch.onAwake.AddListener(() => seen.Add("awake"));
            watch.onStart.AddListener(() => seen.Add("start"));
            watch.onDeactive.AddListener(() => seen.Add("off"));
            watch.onActive.AddListener(() => seen.Add("on"));
            var first = Part<OnFirstGame>("first");
            first.onfirstGame.AddListener(() => seen.Add("first game"));
            timeout = Part<SetTimeOut>("timeout");
            timeout.timeBeforeDisable = 1;
            timeout.ontimeout.AddListener(() => seen.Add("timeout"));
        });
        Wait(0.1f);
        watch.observeObject.SetActive(false);
        Wait(0.1f);
        watch.observeObject.SetActive(true);
        Wait(1);
        // The expected order comes from the timing. Awake and start come in order, with the
        // first-game event before the observed object is toggled. The one-second timeout is the
        // last event, and it also disables its own component.
        Assert.Equal(new[] { "awake", "start", "first game", "off", "on", "timeout" }, seen);
        Assert.False(timeout.enabled);
        Assert.True(Find("first").GetComponent<OnFirstGame>().firstGame);

        var calls = new List<int>();
        var runner = Part<OnEvent>("runner");
        // With three calls and a 1 s delay, the countdown values 3, 2 and 1 are passed in turn at
        // one-second steps. The final callback, which adds 0 here, runs only a moment after the
        // third one, so it shows up only after the extra 0.05 s wait.
        runner.StartCoroutine(SetTimeOut.CallWithDelayTimes(1, 3, calls.Add, () => calls.Add(0)));
        Wait(3);
        Assert.Equal(new[] { 3, 2, 1 }, calls);
        Wait(0.05f);
        Assert.Equal(new[] { 3, 2, 1, 0 }, calls);
        int left = 3;
        // The condition is checked every 0.1 s and left is decremented while it stays positive.
        // From 3 it reaches 0 within the one-second wait, and then the final action appends -1.
        runner.StartCoroutine(SetTimeOut.CallWithDelayIf(0.1f, () => left > 0, () => left--, () => calls.Add(-1)));
        Wait(1);
        Assert.Equal(0, left);
        Assert.Equal(-1, calls.Last());
    }

    [Fact]
    public void Display_parts_copy_draw_and_fill()
    {
        Text target = null, target2 = null;
        SynchroText synchro = null;
        GameFont font = null;
        ProessBar bar = null;
        UIAnamtion anim = null;
        Engine.Build(() =>
        {
            target = Part<Text>("hp");
            target.text = "2";
            target2 = Part<Text>("max");
            target2.text = "3级";
            synchro = Part<Text>("synchro").gameObject.AddComponent<SynchroText>();
            synchro.target = target;
            synchro.target2 = target2;
            // The pattern pulls only the digits out of "3级", so the combined text reads "2/3" even
            // though the level label carries a suffix.
            synchro.target2_pattern = @"\d+";
            font = Part<GameFont>("font");
            font.isShowPositive = true;
            font.font_sprites = "0123456789".Select(c => new Sprite { name = c.ToString() }).Append(new Sprite { name = "positive" }).ToList();
            font.images = Enumerable.Range(0, 4).Select(i => Part<Image>("digit")).ToArray();
            bar = Part<ProessBar>("bar");
            bar.image = Part<Image>("fill");
            bar.total_txt = Part<Text>("total");
            bar.total_txt.text = "200";
            bar.current_txt = Part<Text>("current");
            bar.current_txt.text = "50";
            anim = Part<Image>("anim").gameObject.AddComponent<UIAnamtion>();
            anim.frameRate = 1;
            anim.sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        });
        Wait(0.05f);
        synchro.synchroFormat1();
        Assert.Equal("2/3", synchro.GetComponent<Text>().text);
        target2.text = "3";
        // The percentage is truncated rather than rounded: 2 out of 3 gives 66%, not 67%.
        synchro.percentDisplay();
        Assert.Equal("66%", synchro.GetComponent<Text>().text);
        // This format uses the raw text of the second label, "3级", restored below, rather than the
        // digits matched by the pattern.
        synchro.synchroFormat3();
        Assert.Equal("2 3级", synchro.GetComponent<Text>().text);

        // Setting 57 uses three of the four digit images: the "positive" sign, then 5 and 7. The
        // fourth image is deactivated. The value reads back unchanged.
        font.value = 57;
        Assert.Equal(new[] { "positive", "5", "7" }, font.images.Where(i => i.gameObject.activeSelf).Select(i => i.sprite.name));
        Assert.Equal(57, font.value);

        // The fill is current divided by total, and it is already set once the scene has started:
        // 50 / 200 = 0.25. A current of 250 over the same total clamps to 1, with no overfill.
        Assert.Equal(0.25f, bar.image.fillAmount);
        bar.current_txt.text = "250";
        Wait(0.05f);
        Assert.Equal(1f, bar.image.fillAmount);

        // With a frame rate of 1 and three sprites, the animation object is expected to be
        // inactive about 0.6 s after the scene starts.
        Wait(0.5f);
        Assert.False(anim.gameObject.activeSelf);
    }

    [Fact]
    public void Screen_parts_scale_to_the_screen_and_print()
    {
        AutoScale scale = null;
        DebugMatch match = null;
        Engine.Build(() =>
        {
            Part<SetScreen>("screen");
            scale = Part<AutoScale>("scaled");
            scale.canScaleX = scale.canScaleY = true;
            Part<Text>("DebugText");
            match = Part<DebugMatch>("match");
            match.total_txt = Part<Text>("source");
            match.total_txt.text = "第12关";
            match.total_pattern = @"(\d+)";
            match.total_i = 1;
        });
        Wait(0.05f);
        // SetScreen leaves the screen at 640 by 960. Both axes of the scaled object are then
        // 640/960 divided by 960/640, about 0.444, which the test checks to three decimal places.
        Assert.Equal((640, 960), (UnityEngine.Screen.width, UnityEngine.Screen.height));
        Assert.Equal(640f / 960 / (960f / 640), scale.transform.localScale.x, 3);
        Assert.Equal(640f / 960 / (960f / 640), scale.transform.localScale.y, 3);
        Assert.Contains("width:640,height:960", Printed(scale.printScreen));
        // The pattern's first group is printed, so "第12关" yields just "12".
        Assert.Equal("12", Printed(match.match).Trim());
    }

    [Fact]
    public void Log_pool_wraps_and_ui_control_reads_its_location()
    {
        StartGame();
        var log = Find("Canvas/MainUI/textControl").GetComponent<TextControl>();
        // After eleven lines only one pooled text is still active, the last one, so older lines
        // are dropped as the pool wraps.
        for (int i = 1; i <= 11; i++) log.addContent("第" + i + "行");
        var lines = log.content_texts.Where(t => t.gameObject.activeSelf).Select(t => t.text).ToList();
        Assert.Equal(new[] { "第11行" }, lines);
        Assert.Equal("第11行", log.currentText.text);

        var ui = UnityEngine.Object.FindObjectOfType<UIControle>();
        Assert.Equal("首页", ui.local);
        ui.local = "背包";
        Assert.Equal("位置：背包", Text("Canvas/local_txt"));
        Assert.Same(Find("Canvas/bag").GetComponent<BagMange>(), ui.getUIData<BagMange>());
        Assert.True(ui.ishome);
        // The shop screen is renamed to "eventPlane" so that selecting it by that name makes
        // ishome false. When the home screen is current, ishome is true.
        Find("Canvas/shop").name = "eventPlane";
        ui.setCurrentUIByName("eventPlane");
        Assert.False(ui.ishome);
    }

    [Fact]
    public void Util_parsers_split_match_replace_and_join()
    {
        // Each entry is truncated to an int, so "3.7" becomes 3. An empty input gives an empty
        // array, the index overload returns one element, and a non-number throws FormatException.
        Assert.Equal(new[] { 3, 2 }, Util.stringArrayToIntArray("3.7,2"));
        Assert.Empty(Util.stringArrayToIntArray(""));
        Assert.Equal(24, Util.stringArrayToIntArray("23,24,25", 1));
        Assert.Throws<FormatException>(() => Util.stringArrayToIntArray("1,a"));
        // Returns the requested regex group, here the second of three brace groups. When nothing
        // matches, it returns an empty string.
        Assert.Equal("张角", Util.get("{1}{张角}{900}", @"\{(.+)\}\{(.+)\}\{(.+)\}", 2));
        Assert.Equal("", Util.get("none", @"\d+"));
        // Replaces only the first match: in "a1b2" the "1" becomes "-" and the "2" is left as it
        // is.
        Assert.Equal("a-b2", Util.set("a1b2", @"\d", 0, "-"));
        Assert.Equal("1,2,3", Util.ListtoString(new List<int> { 1, 2, 3 }));
        // countOf sums the values here: 1 + 2 + 3 = 6.
        Assert.Equal(6, Util.countOf(new[] { 1, 2, 3 }));
    }
}

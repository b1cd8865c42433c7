using System;
using System.IO;
using System.Linq;
using DORVONIX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Account, cloud save, mails, admin, server messages, ranking, network time, test mode, disconnect; then their error paths.</summary>
public class NetworkTest : GameTest
{
    const string Sys = "Canvas/system", Manage = Sys + "/manage_obj", Mails = Sys + "/scrollPlane/content", Nick = Sys + "/nickPlane";

    static string Input(string path) => Find(path).GetComponent<InputField>().text;
    static bool Enabled(string path) => Find(path).GetComponent<Button>().interactable;
    /// <summary>
    /// The number of rows a list holds, counted as children of its content object.
    /// </summary>
    static int Rows(string list) => Find(list).transform.childCount;

    /// <summary>Registers and logs in; returns the dbid the status texts show.</summary>
    static string SignIn(string name, bool admin = false)
    {
        if (admin) Host.gameServer.Admins.Add(name);
        RegisterAccount(name, "pw", name + "@qq.com");
        LogIn(name, "pw");
        // Drops the three-character "ID:" prefix: "ID:12" gives "12".
        return Text(Sys + "/id_txt").Substring(3);
    }

    /// <summary>Sends a recharge mail from the open admin panel.</summary>
    static void Send(string id, string content)
    {
        Type(Manage + "/id_input", id);
        Type(Manage + "/content_input", content);
        Click(Manage + "/send_btn");
        Wait(0.1f);
    }

    /// <summary>Restarts the game as after quitting it; a new device when folder is given.</summary>
    static void Restart(string folder = null)
    {
        Engine.Reset();
        KBEngine.Event.clear();
        // A folder inside this test's folder is a second device whose prefs start empty; Dispose
        // deletes it along with the rest.
        if (folder != null) PlayerPrefs.folder = folder;
        StartGame();
    }

    [Fact]
    public void Register_mails_a_code_and_creates_the_account()
    {
        StartGame();
        RegisterAccount("net18", "pw18", "net18@qq.com");
        var mail = Host.mailServer.Received.Last(m => m.To == "net18@qq.com");
        Assert.Equal("文字三国100%官方邮件", mail.Subject);
        // Two spaces, then six digits: RegisterAccount takes the last space-separated piece as the
        // code.
        Assert.Matches(@"^帐号注册验证码  \d{6}$", mail.Body);
        Assert.Equal(new[] { "验证码发送成功", "帐号创建成功" }, Messages());
        // The register button is usable again once the account is made.
        Assert.True(Enabled(Register + "/regist_btn"));
        LogIn("net18", "pw18");
        Assert.Equal("登陆成功", Messages().Last());
    }

    [Fact]
    public void Login_hides_the_panel_and_remembers_the_account_but_not_the_password()
    {
        StartGame();
        RegisterAccount("net19", "pw19", "net19@qq.com");
        Assert.True(Shown(Sys + "/loginregistPlane"));
        LogIn("net19", "pw19");
        Assert.Equal("登陆成功", Messages().Last());
        Assert.False(Shown(Sys + "/loginregistPlane"));
        Assert.Equal("net19", PlayerPrefs.GetString("LoginControlaccount"));
        // The account name is stored, but the password is stored as an empty string.
        Assert.Equal("", PlayerPrefs.GetString("LoginControlpassword"));
        Restart();
        Assert.Equal("net19", Input(Login + "/account_input"));
        // The relaunch fills in the stored name and leaves the password to be typed again.
        Assert.Equal("", Input(Login + "/password_input"));
        Type(Login + "/password_input", "pw19");
        Click(Login + "/login_btn");
        Wait(0.2f);
        Assert.False(Shown(Sys + "/loginregistPlane"));
    }

    [Fact]
    public void Nickname_is_asked_when_empty_then_id_and_nickname_show()
    {
        StartGame();
        Assert.False(Shown(Nick));
        string id = SignIn("net20");
        Assert.Matches(@"^\d+$", id);
        // The nickname panel opens after login because the new account has no nickname.
        Assert.True(Shown(Nick));
        Assert.Equal("呢称:", Text(Sys + "/nick_txt"));
        Type(Nick + "/changNick_input", "小明");
        Click(Nick + "/changNick_btn");
        Wait(0.1f);
        Assert.False(Shown(Nick));
        Assert.Equal("ID:" + id, Text(Sys + "/id_txt"));
        Assert.Equal("呢称:小明", Text(Sys + "/nick_txt"));
    }

    [Fact]
    public void Save_uploaded_on_one_device_downloads_on_another()
    {
        StartGame();
        SignIn("net21");
        Assert.True(Shown(Sys + "/upload_btn"));
        core.coin = 4321;
        core.wuli_level = 7;
        Click(Sys + "/upload_btn");
        Wait(0.1f);
        Restart(Path.Combine(folder, "other"));
        LogIn("net21", "pw");
        // The second device has not loaded the save yet, so it shows the starting 8000 coins until
        // download.
        Assert.Equal(8000, core.coin);
        Click(Sys + "/download_btn");
        // The wait lets the main screen redraw from the downloaded values.
        Wait(0.6f);
        Assert.Equal(4321, core.coin);
        Assert.Equal("钱币：4321", Text("Canvas/MainUI/coin_txt"));
        Assert.Equal("武力 7", Text("Canvas/MainUI/wuli_display_txt"));
    }

    [Fact]
    public void Mails_are_listed_and_ok_applies_the_recharge_and_removes_the_mail()
    {
        StartGame();
        string id = SignIn("net22", admin: true);
        Click(Sys + "/manage_btn");
        Send(id, "钱币+100");
        Send(id, "钥匙+3");
        Assert.Equal(2, Rows(Mails));
        // While two rows share the name MailItem(Clone), the path picks one by index; once a
        // single row is left, the bare name is used.
        Assert.Equal("充值信息", Text(Mails + "/MailItem(Clone)[0]/title_txt"));
        Assert.Equal("钱币+100", Text(Mails + "/MailItem(Clone)[0]/content_txt"));
        Assert.Equal("钥匙+3", Text(Mails + "/MailItem(Clone)[1]/content_txt"));
        Click(Mails + "/MailItem(Clone)[0]/ok_btn");
        Wait(0.1f);
        // 8000 starting coins + 100 from the mail.
        Assert.Equal(8100, core.coin);
        Assert.Equal(1, Rows(Mails));
        Assert.Equal("钥匙+3", Text(Mails + "/MailItem(Clone)/content_txt"));
        Click(Mails + "/MailItem(Clone)/ok_btn");
        Wait(0.1f);
        Assert.Equal(3, core.yaoshi);
        Assert.Equal(0, Rows(Mails));
    }

    [Fact]
    public void Admin_sees_manage_and_test_buttons_looks_up_a_player_and_sends_a_mail()
    {
        StartGame();
        // Unlike SignIn with admin set, nothing is added to Admins here, yet the manage and test
        // buttons are expected to show.
        RegisterAccount("admin", "admin", "admin@qq.com");
        LogIn("admin", "admin");
        string id = Text(Sys + "/id_txt").Substring(3);
        Assert.True(Shown(Sys + "/manage_btn"));
        Assert.True(Shown(Sys + "/test_btn"));
        Assert.False(Shown(Manage));
        Click(Sys + "/upload_btn");
        Click(Sys + "/manage_btn");
        Assert.True(Shown(Manage));
        Assert.Equal("充值信息", Input(Manage + "/title_input"));
        // The id is typed with its "ID:" prefix and the lookup is still expected to find the
        // player.
        Type(Manage + "/id_input", "ID:" + id);
        Click(Manage + "/about_btn");
        Wait(0.1f);
        var lines = Host.Show(Manage + "/scrollPlane/content").Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();
        Assert.Equal("ID:" + id + " 呢称:", lines[0]);
        Assert.Contains("newSanguo coin:8000", lines);
        Wait(1);
        Send(id, "钱币+100");
        // Sending clears the id field and confirms in a floating message.
        Assert.Equal("", Input(Manage + "/id_input"));
        Assert.Equal(new[] { "邮件已发送给ID:" + id }, Messages());
        Assert.Equal("钱币+100", Text(Mails + "/MailItem(Clone)[0]/content_txt"));
    }

    [Fact]
    public void Server_messages_float_up_and_vanish()
    {
        StartGame();
        SignIn("net24", admin: true);
        Click(Sys + "/manage_btn");
        Wait(1);
        Send("99999", "钱币+100");
        // No player has id 99999, so the mail is refused with a message.
        Assert.Equal(new[] { "没有这个玩家" }, Messages());
        Wait(0.4f);
        // Part-way through its life the message has drifted to a height between 0.3 and 0.7.
        Assert.InRange(Find("Canvas/MSGManage/preMSG(Clone)").transform.position.y, 0.3f, 0.7f);
        Wait(0.6f);
        Assert.Empty(Messages());
    }

    [Fact]
    public void Ranking_lists_the_rank_file()
    {
        StartGame();
        const string list = Sys + "/RankManage/scrollPlane/content";
        Assert.Equal(5, Rows(list));
        string Row(int i, string field) => Text(list + "/RankItem(Clone)[" + i + "]/" + field);
        Assert.Equal(new[] { "1", "赵云", "98000" }, new[] { Row(0, "rank_txt"), Row(0, "playerName_txt"), Row(0, "score_txt") });
        Assert.Equal(new[] { "5", "曹操", "54100" }, new[] { Row(4, "rank_txt"), Row(4, "playerName_txt"), Row(4, "score_txt") });
        RankManage.host = "127.0.0.1:" + Host.webServer.Port + "/none"; // the file is not there: 404
        Restart();
        Assert.Equal(0, Rows(list));
    }

    [Fact]
    public void Network_time_ticks_each_second_inits_once_and_reports_a_lost_server()
    {
        var start = new DateTimeOffset(2026, 3, 1, 12, 0, 0, TimeSpan.FromHours(8));
        int offset = 0, inited = 0, ticks = 0, lost = 0;
        Host.webServer.Clock = () => start.AddSeconds(offset);
        Engine.LoadScene(0);
        var clock = UnityEngine.Object.FindObjectOfType<NetWorkTime>();
        clock.onInited.AddListener(() => inited++);
        clock.onTimer.AddListener(() => ticks++);
        clock.onDisconnect.AddListener(() => lost++);
        Wait(6);
        Assert.Equal(new DateTime(2026, 3, 1, 12, 0, 0), NetWorkTime.now);
        // About one tick per second over six seconds, with one tick of slack either way.
        Assert.InRange(ticks, 5, 7);
        offset = 3;
        Wait(1);
        Assert.Equal(new DateTime(2026, 3, 1, 12, 0, 3), NetWorkTime.now);
        Assert.True(NetWorkTime.isconnect);
        // Sends the next fetch to a loopback port the test expects to refuse it, which raises
        // onDisconnect.
        NetWorkTime.timeUrl = "127.0.0.1:1/time.txt";
        Wait(1);
        Assert.InRange(lost, 1, 2);
        Assert.False(NetWorkTime.isconnect);
        // onInited fired once, for the first good answer, despite the later fetches.
        Assert.Equal(1, inited);
    }

    [Fact]
    public void Test_mode_after_three_taps_twice_and_the_test_buttons()
    {
        Engine.LoadScene(0);
        for (int i = 0; i < 3; i++) Click("LoadCanvas/key");
        Wait(6);
        // Three taps on the loading screen alone do not turn test mode on.
        Assert.False(core.istest);
        const string btns = "Canvas/MainUI/test_btn/btns";
        Click(btns + "/add");
        // Out of test mode the add button leaves the coins at 8000.
        Assert.Equal(8000, core.coin);
        for (int i = 0; i < 3; i++) Click("Canvas/MainUI/key_btn");
        // Three taps on the main screen's key complete the second set, and the test button moves
        // into view.
        Assert.Equal(new Vector3(242, 101, 0), Find("Canvas/MainUI/test_btn").transform.localPosition);
        Assert.True(core.istest);
        Click(btns + "/nextLevel");
        Click(btns + "/add");
        Click(btns + "/testbags");
        Click("Canvas/MainBtns/bag_btn");
        Wait(0.6f);
        Assert.Equal(1, core.guanka);
        // add gives 8000 + 10000 coins and raises 武力 from level 1 to 11; testbags fills the bag to
        // its 20 slots.
        Assert.Equal("钱币：18000", Text("Canvas/MainUI/coin_txt"));
        Assert.Equal("武力 11", Text("Canvas/MainUI/wuli_display_txt"));
        Assert.Equal("20/20", Text("Canvas/bag/bagnum_txt"));
        Click("Canvas/MainUI/test_btn");
        // A click on the test button hides its buttons, and a second click shows them again.
        Assert.False(Shown(btns));
        Click("Canvas/MainUI/test_btn");
        Click(btns + "/clear");
        Assert.False(core.istest);
        Assert.Equal(8000, core.coin);
        // clear ends test mode, resets the coins and forgets the stored account.
        Assert.Equal("", PlayerPrefs.GetString("LoginControlaccount"));
    }

    [Fact]
    public void Door_first_key_stops_counting_once_the_second_is_armed()
    {
        Button second = null;
        int opened = 0;
        Engine.Build(() =>
        {
            new GameObject("door").AddComponent<DoorManage>().key_1_btn = new GameObject("first").AddComponent<Button>();
            second = new GameObject("second").AddComponent<Button>();
        });
        Wait(0.05f);
        for (int i = 0; i < 3; i++) Click("first");
        // Three clicks on the first key have armed the second key.
        DoorManage.instanse.setKey2(second, () => opened++);
        Click("first");
        Click("first");
        Click("second");
        // The extra clicks on the first key neither add nor reset, and one click on the second key
        // is not enough.
        Assert.Equal(0, opened);
        Click("second");
        Click("second");
        // The third click on the second key opens the door, once.
        Assert.Equal(1, opened);
    }

    [Fact]
    public void Disconnect_resets_the_account_texts_and_buttons_then_logs_in_again()
    {
        StartGame();
        string id = SignIn("net28");
        Type(Nick + "/changNick_input", "net28");
        Click(Nick + "/changNick_btn");
        // Waits past the floating messages, so the single 登陆成功 checked later is the one from
        // logging in again.
        Wait(1.1f);
        Host.gameServer.DropConnections();
        // the client's reader thread sees the drop after some real time: frames run until UserManage resets, up to 5 s
        var watch = System.Diagnostics.Stopwatch.StartNew();
        do Wait(0.05f); while (Text(Sys + "/id_txt") != "ID:" && watch.Elapsed.TotalSeconds < 5);
        Assert.Equal("ID:", Text(Sys + "/id_txt"));
        Assert.Equal("呢称:", Text(Sys + "/nick_txt"));
        Assert.False(Shown(Sys + "/upload_btn"));
        Assert.False(Shown(Sys + "/download_btn"));
        // The client reconnects and logs in again within this wait, keeping the id and nickname
        // and leaving the nickname panel hidden.
        Wait(0.2f);
        Assert.Equal("ID:" + id, Text(Sys + "/id_txt"));
        Assert.Equal("呢称:net28", Text(Sys + "/nick_txt"));
        Assert.True(Shown(Sys + "/upload_btn"));
        Assert.False(Shown(Nick));
        Assert.Equal(new[] { "登陆成功" }, Messages());
        // The focus handler is expected to act only on a mobile platform; the finally restores
        // LinuxPlayer for later tests.
        Application.platform = RuntimePlatform.Android; // back in front while still connected: the session stays
        try { Find(Sys).SendMessage("OnApplicationFocus", true); }
        finally { Application.platform = RuntimePlatform.LinuxPlayer; }
        Assert.Equal("ID:" + id, Text(Sys + "/id_txt"));
        Assert.True(Shown(Sys + "/upload_btn"));
    }

    [Fact]
    public void Register_checks_mail_format_account_passwords_and_code()
    {
        StartGame();
        Type(Register + "/mail_input", "net_e1.qq.com");
        Click(Register + "/send_btn");
        Assert.Equal("邮箱格式不正确", Messages().Last());
        // No mail is sent to an address without @.
        Assert.DoesNotContain(Host.mailServer.Received, m => m.To == "net_e1.qq.com");
        Click(Register + "/regist_btn");
        Assert.Equal("帐号不能为空", Messages().Last());
        Type(Register + "/account_input", "net_e1");
        Type(Register + "/password_input", "a");
        Type(Register + "/passwordAgain_input", "b");
        Click(Register + "/regist_btn");
        Assert.Equal("密码不一致", Messages().Last());
        Type(Register + "/passwordAgain_input", "a");
        Type(Register + "/mail_input", "net_e1@qq.com");
        Click(Register + "/send_btn");
        Click(Register + "/regist_btn");
        // A code was mailed, but an empty code field is refused before anything goes to the
        // server.
        Assert.Equal("验证码不能为空", Messages().Last());
        Type(Register + "/checkdata", "000000");
        Click(Register + "/regist_btn");
        Wait(0.1f);
        Assert.Equal("验证码不正确", Messages().Last());
        Type(Register + "/checkdata", Host.mailServer.Received.Last(m => m.To == "net_e1@qq.com").Body.Split(' ').Last());
        Type(Register + "/mail_input", "net_e1b@qq.com");
        Click(Register + "/regist_btn");
        Wait(0.1f);
        Assert.Equal("验证码不正确", Messages().Last());
        Assert.DoesNotContain("帐号创建成功", Messages());
        Assert.True(Enabled(Register + "/regist_btn"));
    }

    [Fact]
    public void Register_refuses_an_account_already_taken()
    {
        StartGame();
        RegisterAccount("net_e2", "pw", "net_e2@qq.com");
        Assert.Equal("帐号创建成功", Messages().Last());
        RegisterAccount("net_e2", "other", "net_e2b@qq.com");
        // The same name with another mail address is refused.
        Assert.Equal("邮箱或帐号已注册", Messages().Last());
        Assert.True(Enabled(Register + "/regist_btn"));
    }

    [Fact]
    public void Login_with_empty_fields_does_nothing_and_wrong_name_password_or_version_is_refused()
    {
        StartGame();
        RegisterAccount("net_e3", "pw", "net_e3@qq.com");
        // Waits past the registration messages so that Messages() starts empty.
        Wait(1.1f);
        Type(Login + "/account_input", "net_e3");
        Click(Login + "/login_btn");
        Wait(0.2f);
        // With the password field empty, the click sends nothing and shows no message.
        Assert.Empty(Messages());
        Assert.True(Enabled(Login + "/login_btn"));
        LogIn("net_e3", "wrong");
        Assert.Equal(new[] { "用户名或密码错误" }, Messages());
        Assert.True(Enabled(Login + "/login_btn"));
        LogIn("net_nobody", "pw");
        Assert.Equal("用户名或密码错误", Messages().Last());
        Assert.True(Shown(Sys + "/loginregistPlane"));
        // A failed login leaves no account stored, and registering alone does not store one
        // either.
        Assert.Equal("", PlayerPrefs.GetString("LoginControlaccount"));
        Find(Login + "/login_btn").GetComponent<Button>().interactable = false; // pressed, and the server wants a newer client
        KBEngine.Event.fireOut("onVersionNotMatch", "0.1", "0.2");
        Wait(0.1f);
        Assert.Equal("请下载最新版本", Messages().Last());
        // The version mismatch event puts the message up and enables the login button again.
        Assert.True(Enabled(Login + "/login_btn"));
    }

    [Fact]
    public void Admin_with_an_empty_id_sends_and_looks_up_nothing()
    {
        StartGame();
        SignIn("net_e4", admin: true);
        Click(Sys + "/manage_btn");
        Wait(1.1f);
        Click(Manage + "/about_btn");
        Send("", "钱币+100");
        Wait(0.2f);
        Assert.Empty(Messages());
        Assert.Equal(0, Rows(Manage + "/scrollPlane/content"));
        // With an empty id, neither the lookup nor the send produces a message, a lookup row or a
        // mail.
        Assert.Equal(0, Rows(Mails));
    }
}

// What every test shares: the stand-in servers (started once), a reset world and fresh PlayerPrefs per test,
// seeded randomness, and the start's own scenes and commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static bool serversStarted;
    protected const string Register = "Canvas/system/loginregistPlane/regist", Login = "Canvas/system/loginregistPlane/login";
    /// <summary>This test's folder: its PlayerPrefs, and any other device's in a folder inside.</summary>
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "newSanguoTests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        if (!serversStarted)
        {
            Host.UseChinaTime();
            Host.StartServers();
            Scenes.Register();
            serversStarted = true;
        }
        Engine.Reset();
        KBEngine.Event.clear();
        Host.UseServers();
        PlayerPrefs.folder = folder;
        ServerTime(1, 12); // a fixed hour of a past day: the result does not hang on the hour the tests run
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Engine.Reset();
        KBEngine.Event.clear();
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        string parent = Path.GetDirectoryName(folder);
        if (Directory.Exists(parent) && !Directory.EnumerateFileSystemEntries(parent).Any()) Directory.Delete(parent);
    }

    /// <summary>Sets the web stand-in's clock to a fixed wall time in Asia/Shanghai.</summary>
    protected static void ServerTime(int day, int hour, int minute = 0) =>
        Host.webServer.Clock = () => new DateTimeOffset(2024, 6, day, hour, minute, 0, TimeSpan.FromHours(8));

    protected static Core core => Core.instanse;

    /// <summary>Opens scene 0 as the start does and waits until the loading screen has opened the game.</summary>
    protected static void StartGame()
    {
        Engine.LoadScene(0);
        Engine.Run(6);
    }

    protected static void Click(string path) => Host.Command("click " + path);
    protected static void Type(string path, string text) => Host.Command("type " + path + " " + text);
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static GameObject Find(string path) => Host.Find(path);
    protected static string Text(string path) => Find(path).GetComponent<Text>().text;
    protected static bool Shown(string path) => Find(path) != null && Find(path).activeInHierarchy;
    /// <summary>The texts of the floating messages now on screen.</summary>
    protected static List<string> Messages() => Host.Show("Canvas/MSGManage").Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();

    /// <summary>Registers through CreateControl with the code from the mail the game sent.</summary>
    protected static void RegisterAccount(string name, string password, string mail)
    {
        Type(Register + "/account_input", name);
        Type(Register + "/password_input", password);
        Type(Register + "/passwordAgain_input", password);
        Type(Register + "/mail_input", mail);
        Click(Register + "/send_btn");
        var sent = Host.mailServer.Received.Last(m => m.To == mail);
        Type(Register + "/checkdata", sent.Body.Split(' ').Last());
        Click(Register + "/regist_btn");
        Wait(0.1f);
    }

    protected static void LogIn(string name, string password)
    {
        Type(Login + "/account_input", name);
        Type(Login + "/password_input", password);
        Click(Login + "/login_btn");
        Wait(0.2f);
    }
}

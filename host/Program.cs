// The start: plays Unity's part. It starts the stand-in servers on 127.0.0.1, points the game's settings at them,
// opens scene 0, and runs frames on a simulated clock while it reads commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORVONIX;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static GameServer gameServer;
    public static WebServer webServer;
    public static MailServer mailServer;

    static void Main(string[] args)
    {
        UseChinaTime();
        PlayerPrefs.folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".newSanguo");
        StartServers();
        Scenes.Register();
        Engine.LoadScene(0);
        Console.WriteLine("commands: click PATH | type PATH TEXT | toggle PATH | show [PATH] | wait SECONDS | quit");
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
        PlayerPrefs.Save();
        gameServer.Stop();
        webServer.Stop();
        mailServer.Stop();
    }

    /// <summary>The game's clock assumes a device at UTC+8.</summary>
    public static void UseChinaTime()
    {
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
    }

    /// <summary>Starts the game, web and mail servers on 127.0.0.1 and points the game's settings at them.</summary>
    public static void StartServers()
    {
        gameServer = new GameServer();
        gameServer.Admins.Add("admin");
        gameServer.Start();
        webServer = new WebServer();
        webServer.Start();
        mailServer = new MailServer();
        mailServer.Start();
        UseServers();
    }

    /// <summary>Points the game's fixed addresses at the running stand-ins.</summary>
    public static void UseServers()
    {
        Scenes.serverIp = "127.0.0.1";
        Scenes.serverPort = gameServer.Port;
        NetWorkTime.timeUrl = "127.0.0.1:" + webServer.Port + "/time.txt";
        RankManage.host = "127.0.0.1:" + webServer.Port;
        CreateControl.smtpHost = "127.0.0.1";
        CreateControl.smtpPort = mailServer.Port;
    }

    /// <summary>Runs one command line; every command runs at least one frame. False on quit.</summary>
    public static bool Command(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) { Engine.Frame(); return true; }
        Engine.StartPending();
        string verb = parts[0], path = parts.Length > 1 ? parts[1] : "";
        GameObject target = parts.Length > 1 ? Find(path) : null;
        switch (verb)
        {
            case "quit":
                return false;
            case "wait":
                Engine.Run(float.Parse(path));
                return true;
            case "show":
                Engine.Frame();
                foreach (var text in Show(path)) Console.WriteLine(text);
                return true;
            case "click":
                var button = target?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button at " + path);
                else if (!InView(target)) Console.WriteLine(path + " is out of view");
                else if (!button.Click()) Console.WriteLine(path + " is hidden or disabled");
                break;
            case "type":
                var input = target?.GetComponent<InputField>();
                if (input == null) Console.WriteLine("no input field at " + path);
                else if (!InView(target)) Console.WriteLine(path + " is out of view");
                else input.text = parts.Length > 2 ? parts[2] : "";
                break;
            case "toggle":
                var toggle = target?.GetComponent<Toggle>();
                if (toggle == null) Console.WriteLine("no toggle at " + path);
                else if (!toggle.isActiveAndEnabled || !toggle.interactable) Console.WriteLine(path + " is hidden or disabled");
                else toggle.isOn = !toggle.isOn;
                break;
            default:
                Console.WriteLine("unknown command: " + verb);
                break;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>Whether an object lies on the 1920 x 1080 canvas around the origin (a screen slid away to x = 960 lies on its edge).</summary>
    static bool InView(GameObject go)
    {
        var p = go.transform.position;
        return Math.Abs(p.x) <= 960 && Math.Abs(p.y) <= 540;
    }

    /// <summary>The object at a path such as Canvas/system/login/login_btn; name[i] picks the i-th of siblings with that name.</summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> level = Engine.Roots();
        GameObject found = null;
        foreach (var segment in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            int open = segment.LastIndexOf('[');
            string name = open > 0 && segment.EndsWith("]") ? segment.Substring(0, open) : segment;
            int index = name == segment ? 0 : int.Parse(segment.Substring(open + 1, segment.Length - open - 2));
            found = level.Where(g => g.name == name).Skip(index).FirstOrDefault();
            if (found == null) return null;
            level = found.transform.Cast<Transform>().Select(t => t.gameObject);
        }
        return found;
    }

    /// <summary>The active texts under a path (everything when empty), each as "path: text", then input fields as "path = text".</summary>
    public static List<string> Show(string path = "")
    {
        var roots = path == "" ? Engine.Roots() : new List<GameObject> { Find(path) };
        var lines = new List<string>();
        foreach (var root in roots.Where(r => r != null && r.activeInHierarchy))
        {
            foreach (var text in root.GetComponentsInChildren<Text>())
                lines.Add(PathOf(text.gameObject) + ": " + text.text.Replace("\n", "\\n"));
            foreach (var input in root.GetComponentsInChildren<InputField>())
                lines.Add(PathOf(input.gameObject) + " = " + input.text);
        }
        return lines;
    }

    public static string PathOf(GameObject go)
    {
        var siblings = go.transform.parent == null ? Engine.Roots() : go.transform.parent.Cast<Transform>().Select(t => t.gameObject).ToList();
        var same = siblings.Where(g => g.name == go.name).ToList();
        string segment = same.Count > 1 ? go.name + "[" + same.IndexOf(go) + "]" : go.name;
        return go.transform.parent == null ? segment : PathOf(go.transform.parent.gameObject) + "/" + segment;
    }
}

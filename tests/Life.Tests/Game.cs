using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using Life;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the console host does: a fresh process state, its own save
/// folder, the game's server stand-in on this machine and the scene loaded.
/// </summary>
static class Game
{
    public const string SERVER = "http://127.0.0.1:5081";
    public static readonly string Reports = Path.Combine(Path.GetTempPath(), "life-tests-reports.txt");

    public static StringWriter Output;
    public static Host Host;
    public static GameObject Root;

    static Game()
    {
        Environment.SetEnvironmentVariable("http_proxy", SERVER);
        File.Delete(Reports);
        string repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "stubs", "GameServer")))
            repo = Path.GetDirectoryName(repo);
        Process server = Process.Start(new ProcessStartInfo("dotnet", "run --no-build --project " + Path.Combine(repo, "stubs", "GameServer") + " -- --urls " + SERVER + " --Reports " + Reports) { RedirectStandardOutput = true });
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill(true);
        for (int i = 0; i < 300 && !Listening(); i++)
            System.Threading.Thread.Sleep(100);
    }

    private static bool Listening()
    {
        try
        {
            using (new TcpClient("127.0.0.1", 5081))
                return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    /// <summary>
    /// Loads the scene as a new start of the game would, keeping the save folder when one is given.
    /// </summary>
    public static void Start(string saveFolder = null, string culture = "en-US")
    {
        EngineLoop.Clear();
        foreach (Type t in new Type[] { typeof(Player), typeof(ItemWorkpieces), typeof(EventWorkpieces), typeof(ActionWorkpieces), typeof(ObjectiveWorkpieces), typeof(AchievementWorkpieces), typeof(Life.Event).Assembly.GetType("Life.EventLog") })
            t.GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Application.persistentDataPath = saveFolder ?? Directory.CreateTempSubdirectory("life-test").FullName;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        UnityEngine.Random.InitState(1);
        Output = new StringWriter();
        Console.SetOut(Output);
        Root = Scene.Load();
        Host = new Host(Output);
    }

    /// <summary>
    /// Runs host commands, one per line, and returns what they printed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        Output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Host.Execute(command);
        return Output.ToString();
    }

    /// <summary>
    /// The object at a path under the scene root, inactive ones too.
    /// </summary>
    public static GameObject Find(string path)
    {
        Transform t = Root.transform;
        foreach (string name in path.Split('/'))
        {
            t = t.Find(name);
            if (t == null)
                return null;
        }
        return t.gameObject;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static Item Item(string id)
    {
        return ItemWorkpieces.GetItemByID(id);
    }

    public static Life.Action Action(string id)
    {
        return ActionWorkpieces.GetAllActions().Find(a => a.ID == id);
    }
}

/*
 * Holds the setup shared by the scene tests. The static constructor finds a free loopback port
 * once and starts a single GameServer on it. Before each test, the instance constructor resets
 * PlayerPrefs, the device id, the screen size, reachability and the sign-in, purchase and ad
 * switches. Tests call Start or Restart themselves, drive the scene with Run and read it back
 * through Get and the helpers built on it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Facebook.Unity;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the main scene as the start does, with fresh PlayerPrefs, a new device id and
// the stand-in game server on a free port; Debug.Log and the commands' output go to log.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Kept so that Dispose can give back the real console after each test has pointed it at log.
    /// </summary>
    private static readonly TextWriter stdout = Console.Out;
    private static readonly GameServer server;
    protected readonly StringWriter log = new StringWriter();

    static SceneTest()
    {
        // Port 0 lets the system choose a free port. The listener is stopped at once so that
        // GameServer can take that port, and the game reaches it through ServerURL.address.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        ServerURL.address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        server = new GameServer(ServerURL.address, null);
    }

    protected SceneTest()
    {
        Console.SetOut(log);
        PlayerPrefs.UseFile(null);
        // The server outlives each test and keeps records by uid, so a new device id gives each
        // test a record of its own.
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
        LevelSaving.oneSignalId = string.Empty;
        Screen.width = 1080;
        Screen.height = 1920;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        FB.nextAnswer = Answer.Success;
        FB.LogOut();
        PlayGamesPlatform.signInFails = false;
        PlayGamesPlatform.Instance.SignOut();
        UnityPurchasing.SetPaidForTest(false);
        RewardBasedVideoAd.noFill = RewardBasedVideoAd.closedEarly = false;
    }

    protected static void Start()
    {
        MainScene.Build(MainScene.ReadCategories(Path.Combine(AppContext.BaseDirectory, "categories.json")));
        Engine.Frame(1 / 60f);
    }

    protected static void Restart()
    {
        // Unlike the constructor, this leaves PlayerPrefs alone, so values set before the call
        // carry into the new start.
        Engine.Reset();
        Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    protected static object Get(string path) { return Commands.Resolve(path); }

    protected static string Text(string path) { return Get(path + ".text").ToString(); }

    protected static bool Shown(string path) { return ((GameObject)Get(path)).activeInHierarchy; }

    protected static float Y(string path) { return ((Vector3)Get(path + ".transform.localPosition")).y; }

    protected static float Scale { get { return ((Vector3)Get("UIScreenMain.MainScreen.localScale")).x; } }

    protected static int Hints { get { return (int)Get("GameManager1.CurrentHints"); } }

    // What the server holds for a uid, asked as the game's login asks it.
    protected static string ServerRecord(string uid)
    {
        var form = new WWWForm();
        form.AddField("uid", uid);
        return new WWW(LoginURL.requestURL, form).text;
    }

    protected static void SetDaysAgo(string key, double days)
    {
        PlayerPrefs.SetString(key, DateTime.Now.AddDays(-days).ToString());
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(stdout);
    }
}

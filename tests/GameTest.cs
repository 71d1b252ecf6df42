using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the player does (its scene list, the stand-in loop run as fast as the
/// machine allows) with a fresh data folder for each test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Engine.Reset();
        Scenes.Register();
        ResetGameState();
    }

    /// <summary>A new run of the program starts with the game's statics as declared.</summary>
    static void ResetGameState()
    {
        OnlineGameControl.username = "";
        OnlineGameControl.typeUser = 1;
        OnlineGameControl.coin = 500;
        OnlineGameControl.gem = 0;
        OnlineGameControl.vip = 0;
        OnlineGameControl.haveVip = false;
        OnlineGameControl.IDState = "23";
        OnlineGameControl.IDCity = "0";
        OnlineGameControl.IDAvatar = "1";
        OnlineGameControl.allAvatar = new[] { "1" };
        OnlineGameControl.lastEvent = 0;
        OnlineGameControl.timegemVideo = 0;
        OnlineGameControl.timecoinVideo = 0;
        OnlineGameControl.videoAds = OnlineGameControl.nativeAds = OnlineGameControl.fullBanner = OnlineGameControl.standardBanner = 3;
        OnlineGameControl.native3adivery = false;
        OnlineGameControl.native4adivery = false;
        OnlineGameControl.native5adivery = true;
        OnlineGameControl.updateCity = false;
        OnlineGameControl.curMatch = new Match();
        OnlineGameControl.Matches = new System.Collections.Generic.Dictionary<string, Match>();
        OnlineGameControl.allEvent.Clear();
        OnlineGameControl.messageUpdated.Clear();
        OnlineGameControl.Avatars.Clear();
        foreach (var list in new[] { OnlineGameControl.Freinds, OnlineGameControl.SearchFreinds, OnlineGameControl.reqFreinds,
            OnlineGameControl.myreqFreinds, OnlineGameControl.blockFreinds, OnlineGameControl.myreqMatch, OnlineGameControl.requestMatch,
            OnlineGameControl.dailyRank, OnlineGameControl.ostanRank, OnlineGameControl.cityRank, OnlineGameControl.countryRank, OnlineGameControl.awardRank })
            list.Clear();
        GlobalDataScript.scene = 1;
        GlobalDataScript.bazaarOk = false;
        GlobalDataScript.sound = true;
        GlobalDataScript.music = true;
        GlobalDataScript.level = 1;
        GlobalDataScript.countLevel = 0;
        GlobalDataScript.question3 = GlobalDataScript.question4 = GlobalDataScript.question5 = GlobalDataScript.question6 = GlobalDataScript.question7 = 0;
        GlobalDataScript.currentDay = "";
        GlobalDataScript.trueAnswer = new string[] { };
        GlobalDataScript.falseAnswer = new string[] { };
        GlobalDataScript.skipAnswer = new string[] { };
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static void Load(string scene)
    {
        Engine.LoadSceneNow(scene);
    }

    protected static void RunSeconds(float seconds)
    {
        for (int i = 0; i < seconds * Engine.FrameRate; i++) Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds, giving the socket real time to answer.</summary>
    protected static void RunUntil(Func<bool> condition, int timeoutMs = 10000)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < timeoutMs, "timed out waiting");
            Engine.Frame();
            Thread.Sleep(1);
        }
    }

    /// <summary>From the splash through the main menu (where atMainMenu runs) and its online button, as a user would; returns the online menu once connected.</summary>
    protected static MenuOnline StartOnline(Action atMainMenu = null)
    {
        TestServer.EnsureStarted();
        Load("CS_Loading");
        RunSeconds(2.6f);
        atMainMenu?.Invoke();
        Find<Menu>("Main Camera").go2online();
        Engine.Frame();
        var menu = Find<MenuOnline>("Main Camera");
        RunUntil(() => !menu.wait_object.activeSelf);
        return menu;
    }

    protected static T Find<T>(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    /// <summary>A player name no other test uses on the shared server.</summary>
    protected static string NewName() { return "user" + Guid.NewGuid().ToString("N").Substring(0, 8); }

    /// <summary>Fills the register form with that name (password secret1, no email) and sends it.</summary>
    protected static void SubmitRegistration(MenuOnline menu, string name)
    {
        menu.Usernametext.text = name;
        menu.Passwordtext.text = "secret1";
        menu.rePasswordtext.text = "secret1";
        menu.Emailtext.text = "";
        menu.register();
    }

    /// <summary>Registers that name through the form and waits until it is logged in.</summary>
    protected static void Register(MenuOnline menu, string name)
    {
        SubmitRegistration(menu, name);
        RunUntil(() => OnlineGameControl.username == name);
    }

    /// <summary>The online menu with a new account of that name registered through the form and logged in.</summary>
    protected static MenuOnline SignedUp(string name)
    {
        MenuOnline menu = StartOnline();
        Register(menu, name);
        return menu;
    }

    /// <summary>The online menu with a new account of a new name registered and logged in.</summary>
    protected static MenuOnline SignedUp() { return SignedUp(NewName()); }

    /// <summary>Back to the main menu (whileAway runs there) and online again: the saved account logs in by itself.</summary>
    protected static MenuOnline ComeBack(MenuOnline menu, string name, Action whileAway = null)
    {
        menu.go2menu();
        RunSeconds(0.1f);
        whileAway?.Invoke();
        OnlineGameControl.username = "";
        Find<Menu>("Main Camera").go2online();
        Engine.Frame();
        menu = Find<MenuOnline>("Main Camera");
        RunUntil(() => OnlineGameControl.username == name && menu.allUsername[0].text == Fa.faConvert3(name));
        return menu;
    }

    /// <summary>A challenge from the peer, listed among the game's incoming ones.</summary>
    protected static void ChallengeFrom(Peer peer)
    {
        peer.Emit("ReqMt", new { US = OnlineGameControl.username, CHK = "" });
        RunUntil(() => OnlineGameControl.requestMatch.ContainsKey(peer.username));
    }

    /// <summary>A challenge from the peer, accepted by the game: the match with the peer is on screen.</summary>
    protected static Match AcceptChallenge(MenuOnline menu, Peer peer)
    {
        ChallengeFrom(peer);
        menu.requestMatchAck(peer.username, 1);
        RunUntil(() => OnlineGameControl.curMatch.usernameP2 == peer.username);
        return OnlineGameControl.curMatch;
    }

    /// <summary>Leaves no random match of earlier tests waiting for a second player on the shared server.</summary>
    protected static void EmptyRandomQueue()
    {
        using (Peer first = Peer.Registered(NewName()))
        using (Peer second = Peer.Registered(NewName()))
        {
            do first.Emit("RandMtch", new { CHK = "" });
            while (first.Expect("OKRnMtc")["AV"] != "0");
            second.Emit("RandMtch", new { CHK = "" });
            Assert.Equal(first.username, second.Expect("OKRnMtc")["US"]);
        }
    }

    /// <summary>What the game and the stand-ins print (toasts, intents, ads) from its creation until it is disposed.</summary>
    protected sealed class PrintedOutput : IDisposable
    {
        readonly TextWriter console = Console.Out;
        readonly StringWriter printed = new StringWriter();
        readonly TextWriter printer;

        public PrintedOutput()
        {
            printer = TextWriter.Synchronized(printed);
            Console.SetOut(printer);
        }

        public string Text
        {
            get { lock (printer) return printed.ToString(); }
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }

    /// <summary>
    /// A stand-in server of its own on a free port for one test, the game pointed at it; disposing it stops it
    /// and points the game back at the shared one.
    /// </summary>
    protected sealed class OwnServer : IDisposable
    {
        readonly string url, config;
        readonly int port;
        System.Diagnostics.Process process;

        public OwnServer(string config = null)
        {
            TestServer.EnsureStarted();
            port = TestServer.FreePort();
            url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            this.config = config;
            process = TestServer.Start(port, config);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
        }

        /// <summary>The server goes away and a fresh one comes back with only that account; returns once the game has reconnected.</summary>
        public void Restart(MenuOnline menu, string name)
        {
            process.Kill();
            process.WaitForExit();
            process = TestServer.Start(port, config);
            using (Peer.Registered(name)) { }
            menu.waitDisconnect.SetActive(true);
            RunUntil(() => !menu.waitDisconnect.activeSelf, 15000);
        }

        public void Dispose()
        {
            process.Kill();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }
    }
}

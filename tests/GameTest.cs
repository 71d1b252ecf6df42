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

    /// <summary>From the splash through the main menu's online button, as a user would; returns the online menu once connected.</summary>
    protected static MenuOnline StartOnline()
    {
        TestServer.EnsureStarted();
        Load("CS_Loading");
        RunSeconds(2.6f);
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
}

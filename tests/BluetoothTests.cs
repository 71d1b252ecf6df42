/*
 * Tests the two-phone Bluetooth game with an OtherPhone as the second device, reached on a free
 * port that the constructor puts in BLUETOOTH_PORT. StartBluetooth walks from the splash to the
 * connect screen. ConnectAsHost and ConnectAsJoiner carry both sides on to
 * CS_SelectQuestionBluetoth, after which the tests trade text lines such as "idqs>2:4:5:6:7>4>"
 * and "ok" with the other phone. Reads from it are tasks awaited through RunUntil, so game frames
 * keep running while the test waits. The constructor empties GlobalDataScript.bluetoothAnswer and
 * Dispose closes the link, since both would otherwise carry into the next test.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BluetoothTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own port.
    /// </summary>
    readonly int port = TestServer.FreePort();

    public BluetoothTests()
    {
        Environment.SetEnvironmentVariable("BLUETOOTH_PORT", port.ToString());
        // An empty question history keeps earlier tests from changing which ids the host offers.
        GlobalDataScript.bluetoothAnswer = new string[0];
    }

    public override void Dispose()
    {
        // The plugin's link outlives scenes, as on a phone; a new run of the program starts without one.
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("disableBlueTooth");
        base.Dispose();
    }

    /// <summary>From the splash through the main menu's Bluetooth button, as a user would.</summary>
    static connectBluetooth StartBluetooth()
    {
        Load("CS_Loading");
        // About 2.6 seconds of frames take CS_Loading through to the main menu, where Menu sits on
        // Main Camera.
        RunSeconds(2.6f);
        Find<Menu>("Main Camera").go2bluetooth();
        RunSeconds(0.1f);
        return Find<connectBluetooth>("BluetoothConnect");
    }

    static string NextLine(OtherPhone phone)
    {
        return Await(phone.ReadLineAsync());
    }

    static string Await(Task<string> line)
    {
        // Waiting through RunUntil rather than on Result keeps game frames running, so the game
        // can write the line being waited for.
        RunUntil(() => line.IsCompleted);
        return line.Result;
    }

    /// <summary>This phone hosts and the other joins; returns the other once both are on the question screen.</summary>
    OtherPhone ConnectAsHost()
    {
        StartBluetooth().HomeTeam();
        // The other phone joins only after HomeTeam has made this one reachable.
        OtherPhone joiner = OtherPhone.Join(port);
        RunUntil(() => Engine.ActiveScene == "CS_SelectQuestionBluetoth");
        // One more frame lets the question screen run once before the test reads from the link.
        Engine.Frame();
        return joiner;
    }

    /// <summary>The other phone hosts and this one joins it; returns the other once both are on the question screen.</summary>
    OtherPhone ConnectAsJoiner()
    {
        // The other phone is already hosting when this one scans, so the scan finds it.
        OtherPhone host = OtherPhone.Host(port, "phone2");
        connectBluetooth connect = StartBluetooth();
        connect.AwayTeam();
        RunUntil(() => connect.Listbt.childCount == 1);
        // The device's button is pressed through Program.Act by its name, phone2.
        Program.Act("press phone2");
        RunUntil(() => Engine.ActiveScene == "CS_SelectQuestionBluetoth");
        Engine.Frame();
        return host;
    }

    [Fact]
    public void JoinScansShowsTheHostAndConnectsToIt()
    {
        using (OtherPhone host = OtherPhone.Host(port, "phone2"))
        {
            connectBluetooth connect = StartBluetooth();
            connect.AwayTeam();
            Assert.True(connect.listPlay.activeSelf);
            RunUntil(() => connect.Listbt.childCount == 1);
            Transform button = connect.Listbt.GetChild(0);
            Assert.Equal("phone2", button.name);
            // The scan indicator is off while the list is shown, and turns on once a device is
            // pressed.
            Assert.False(connect.waitscan.activeSelf);
            button.GetComponent<Button>().onClick.Invoke();
            RunUntil(() => host.Joined);
            RunUntil(() => connect.waitscan.activeSelf);
            // The scene changes between 1.5 and 2.3 seconds after the press, so the first check
            // still sees CS_ConnectBluetooth and the second sees the question screen.
            RunSeconds(1.5f);
            Assert.Equal("CS_ConnectBluetooth", Engine.ActiveScene);
            RunSeconds(0.8f);
            Assert.Equal("CS_SelectQuestionBluetoth", Engine.ActiveScene);
            // The phone that joins is player 2; the host is player 1.
            Assert.Equal(2, BluetoothController.playerNum);
        }
    }

    [Fact]
    public void HostIsFoundAndJoinedThenStopsListening()
    {
        connectBluetooth connect = StartBluetooth();
        connect.HomeTeam();
        Assert.False(connect.homebtn.activeSelf);
        // A scan of the port answers with the machine's name, the name the host is listed under.
        Assert.Equal(Environment.MachineName, OtherPhone.Scan(port));
        using (OtherPhone.Join(port))
        {
            RunUntil(() => Engine.ActiveScene == "CS_SelectQuestionBluetoth");
            Assert.Equal(1, BluetoothController.playerNum);
            // After one phone has joined, a scan fails, because the host no longer accepts others.
            Assert.Throws<SocketException>(() => OtherPhone.Scan(port));
        }
    }

    [Fact]
    public void HostGetsHomeAndAwayBackWhenItCannotBeDiscoverableOrNobodyJoinsInNinetySeconds()
    {
        connectBluetooth connect = StartBluetooth();
        // The busy phone already holds the port, so this phone cannot host and gets both buttons
        // back.
        using (OtherPhone.Host(port, "busy"))
        {
            connect.HomeTeam();
            RunUntil(() => connect.homebtn.activeSelf && connect.awaybtn.activeSelf);
        }
        connect.HomeTeam();
        // With the port free, hosting starts, and 89 seconds later the home button is still hidden
        // and the host is still waiting.
        RunSeconds(89);
        Assert.False(connect.homebtn.activeSelf);
        Assert.True(connect.waith.activeSelf);
        // Each one-second wait ends on the first frame after it, so the countdown runs a little over 90 s.
        RunSeconds(5);
        // By 94 seconds the wait has ended: both buttons are back and both waiting indicators are
        // off.
        Assert.True(connect.homebtn.activeSelf && connect.awaybtn.activeSelf);
        Assert.False(connect.waith.activeSelf);
        Assert.False(connect.waita.activeSelf);
    }

    [Fact]
    public void PairedDevicesAreListedOnceAfterASecondSearch()
    {
        using (OtherPhone.Host(port, "phone2"))
        {
            connectBluetooth connect = StartBluetooth();
            connect.searchPairedDevice();
            RunUntil(() => connect.Listbt.childCount == 1);
            Transform first = connect.Listbt.GetChild(0);
            connect.searchPairedDevice();
            // A second search replaces the button instead of adding one: the count stays 1, and
            // the child is a new object.
            RunUntil(() => connect.Listbt.childCount == 1 && connect.Listbt.GetChild(0) != first);
            Assert.Equal("phone2", connect.Listbt.GetChild(0).name);
        }
    }

    [Fact]
    public void BackToTheMenuStopsBeingDiscoverable()
    {
        connectBluetooth connect = StartBluetooth();
        connect.HomeTeam();
        connect.back2Menu();
        RunUntil(() => Engine.ActiveScene == "CS_MainMenu");
        // Leaving for the menu ends hosting, so a scan of the port fails.
        Assert.Throws<SocketException>(() => OtherPhone.Scan(port));
    }

    [Fact]
    public void HostSendsFiveUnseenIdsUntilConfirmedThenPaysAndStarts()
    {
        // With ids 1 and 3 already seen, the host is expected to offer 2, 4, 5, 6 and 7.
        GlobalDataScript.bluetoothAnswer = new[] { "1", "3" };
        Load("CS_Loading");
        RunSeconds(0.1f);
        Find<CoiGemScript>("CoiGem").saveUserDataGame();
        using (OtherPhone joiner = ConnectAsHost())
        {
            var coiGem = Find<CoiGemScript>("CoiGem");
            // Coins are read before the joiner confirms, so the drop below is the price of this
            // game.
            int coins = coiGem.CoiFun;
            Assert.Equal("idqs>2:4:5:6:7>4>", NextLine(joiner));
            Assert.Equal(5, BluetoothController.step);
            // Without an answer, the host sends the same line again.
            Assert.Equal("idqs>2:4:5:6:7>4>", NextLine(joiner));
            joiner.WriteLine("ok");
            RunUntil(() => Engine.ActiveScene == "CS_GamePlayBluetoth");
            Assert.True(BluetoothController.startGame);
            Assert.Equal(new[] { "2", "4", "5", "6", "7" }, BluetoothController.Questions);
            // The host pays 100 coins for the game; the joiner test below expects no change.
            Assert.Equal(coins - 100, coiGem.CoiFun);
        }
    }

    [Fact]
    public void WithFewerThanFiveUnseenTheHostReusesSeenQuestionsAndClearsTheHistory()
    {
        // With eleven ids seen, the host is expected to fall back to 1 to 5.
        GlobalDataScript.bluetoothAnswer = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11" };
        Load("CS_Loading");
        RunSeconds(0.1f);
        Find<CoiGemScript>("CoiGem").saveUserDataGame();
        using (OtherPhone joiner = ConnectAsHost())
        {
            Assert.Equal("idqs>1:2:3:4:5>4>", NextLine(joiner));
            Assert.Empty(GlobalDataScript.bluetoothAnswer);
            // The emptied history is also saved, so the data file no longer names the last seen
            // id.
            Assert.DoesNotContain("\"11\"", File.ReadAllText(Path.Combine(dataPath, ".[dufw6p^#9o=XZ=#%(_.dat")));
        }
    }

    [Fact]
    public void JoinerChecksTheVersionThenConfirmsAndStarts()
    {
        using (OtherPhone host = ConnectAsJoiner())
        {
            int coins = Find<CoiGemScript>("CoiGem").CoiFun;
            // The read is started before the lines are written, so any answer to either line lands
            // in this task.
            Task<string> reply = host.ReadLineAsync();
            host.WriteLine("idqs>2:4:5:6:7>3>");
            // A line whose last field is 3 gets no reply within a second, and the scene does not
            // change.
            RunSeconds(1);
            Assert.False(reply.IsCompleted);
            Assert.Equal("CS_SelectQuestionBluetoth", Engine.ActiveScene);
            host.WriteLine("idqs>2:4:5:6:7>4>");
            // The line ending in 4 is accepted and answered with "ok".
            Assert.Equal("ok", Await(reply));
            RunUntil(() => Engine.ActiveScene == "CS_GamePlayBluetoth");
            Assert.True(BluetoothController.startGame);
            Assert.Equal(new[] { "2", "4", "5", "6", "7" }, BluetoothController.Questions);
            Assert.Equal(coins, Find<CoiGemScript>("CoiGem").CoiFun);
        }
    }

    [Fact]
    public void QuestionScreenSettingsSaveTheSoundAndTheMenuButtonClosesTheLink()
    {
        using (OtherPhone host = ConnectAsJoiner())
        {
            var screen = Find<TriviaQuizGame.BluetoothQuestion>("BluetoothQuestion");
            GlobalDataScript.sound = true;
            // Option 0 flips the sound off, mutes SoundSource and saves the change in the data
            // file.
            screen.changeSettings(0);
            Assert.True(Find<AudioSource>("SoundSource").mute);
            Assert.Contains("\"sound\":false", File.ReadAllText(Path.Combine(dataPath, ".[dufv6p^#9o=XZ=#%(_.dat")));
            screen.changeSettings(5);
            // Option 5 closes the link: the other phone's read ends with null, and the game
            // returns to CS_MainMenu.
            Assert.Null(NextLine(host));
            RunUntil(() => Engine.ActiveScene == "CS_MainMenu");
        }
    }
}

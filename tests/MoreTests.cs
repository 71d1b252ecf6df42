/*
 * Drives the online menu scene through its public methods and the game loop, checking ranking
 * boards, news, backup and restore of offline data, the rate dialog, settings, countdown timers
 * and the return to the main menu. MoreTest adds two helpers to GameTest. Login fills the login
 * form and runs the loop until the profile shows the name. PrintedUntil captures the printed
 * output while an action runs. Other accounts are registered through Peer connections that are
 * mostly disposed at once, so each account exists on the server without holding a session. Tests
 * that check persisted state either reopen the scene with ComeBack or Engine.Reset, or read the
 * data files directly.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Ranks, news, backup, rate dialog, settings, timers and leaving: what they share.</summary>
public abstract class MoreTest : GameTest
{
    /// <summary>Logs in by the form an account a Peer registered; waits until the profile shows it.</summary>
    protected static void Login(MenuOnline menu, string name)
    {
        menu.Usernamelogtext.text = name;
        // This is the same password Peer.Registered registers with, so login succeeds for accounts
        // created that way.
        menu.Passwordlogtext.text = "secret1";
        menu.login();
        // Waits on both the static username and the first username label, because the label is
        // filled only once the login reply has been handled.
        RunUntil(() => OnlineGameControl.username == name && menu.allUsername[0].text == Fa.faConvert3(name));
    }

    /// <summary>What the game prints (toasts, intents, links) while the loop runs until the condition holds.</summary>
    protected static string PrintedUntil(Action action, Func<string, bool> condition)
    {
        // Capture starts before the action, so output the action prints at once is caught too;
        // disposing the capture ends it.
        using (var printed = new PrintedOutput())
        {
            action();
            RunUntil(() => condition(printed.Text));
            // Returns all captured text, which may hold more than the line the condition matched.
            return printed.Text;
        }
    }
}

public class RankTests : MoreTest
{
    /// <summary>
    /// Rows are named by username; a missing row throws with the name so the test fails clearly
    /// instead of on a null.
    /// </summary>
    static Transform Row(Transform list, string name)
    {
        for (int i = 0; i < list.childCount; i++)
            if (list.GetChild(i).name == name) return list.GetChild(i);
        throw new InvalidOperationException("no row " + name);
    }

    [Fact]
    public void CityBoardListsItsPlayersAndARowOpensTheirCard()
    {
        string other = NewName();
        using (var peer = new Peer(other))
        {
            // The other account is registered in state "19", city "3", the same ids set for the
            // player under test below, so both belong on one city board.
            peer.Emit("regusr", new { US = other, PW = "secret1", EM = "", OS = "19", CT = "3", CO = 0, GM = 0, LF = 0, CHK = "" });
            peer.Expect("OKRG");
        }
        MenuOnline menu = StartOnline();
        OnlineGameControl.IDState = "19";
        OnlineGameControl.IDCity = "3";
        string name = NewName();
        Register(menu, name);
        var ranks = Find<RankManager>("Main Camera");

        // Board 3 is the city board, as the guest test below shows by refusing it.
        menu.showRank(3);
        RunUntil(() => OnlineGameControl.cityRank.Count > 0);
        // A short extra run after the data arrives gives the rows time to be built from cityRank.
        RunSeconds(0.1f);
        Transform mine = Row(ranks.Listfri, name);
        Transform theirs = Row(ranks.Listfri, other);
        Assert.Equal(OnlineGameControl.cityRank.Count, ranks.Listfri.childCount);
        // The player's own row is marked by this blue on its first child.
        Assert.Equal(new Color(0.1613564f, 0.4037825f, 0.9245283f), mine.GetChild(0).GetComponent<Image>().color);
        // The sixth child of another player's row holds the city name that ShowStateCity gives for
        // state 19 and city 3.
        Assert.Equal(new ShowStateCity().getcity("19", "3"), theirs.GetChild(5).GetComponent<Text>().text);
        // The card is hidden first, so seeing it active proves the row's showUserInfo opened it.
        ranks.userInfo.SetActive(false);
        Program.Act(other + "/RankItem.showUserInfo");
        Assert.True(ranks.userInfo.activeSelf);
        Assert.Equal(other, ranks.userInfo.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text);

        // The daily board starts the countdown to the day's end.
        menu.showRank(1);
        // Eight characters is the length of an hh:mm:ss countdown, e.g. "۲۳:۵۹:۰۵".
        RunUntil(() => menu.timers[1].text.Length == 8);
        Assert.Matches("^[۰-۹]{2}:[۰-۵][۰-۹]:[۰-۵][۰-۹]$", menu.timers[1].text);
        Assert.True(ranks.dailyMenu[0].activeSelf);
        Assert.False(ranks.cityMenu.activeSelf);
    }

    [Fact]
    public void AGuestIsRefusedTheProvinceAndCityBoardsButGetsTheCountry()
    {
        MenuOnline menu = StartOnline();
        menu.registerGuest();
        RunUntil(() => OnlineGameControl.typeUser == 2);
        // Waiting for the wait panel to close keeps later showRank calls from overlapping the
        // guest registration.
        RunUntil(() => !menu.waitpanel.activeSelf);
        // Clearing the flag lets each showRank below show whether it started a request.
        MenuOnline.ShowWait = false;
        menu.showRank(2);
        // The province board (2) is refused before any request starts, so ShowWait stays false and
        // a message is shown instead.
        Assert.False(MenuOnline.ShowWait);
        Assert.Equal(Fa.faConvert3("شما هنوز استان و شهر خود را مشخص نکرده اید. برای این کار نیاز هست که ابتدا ثبت نام کنید."), menu.text_message.text);
        menu.showRank(3);
        Assert.False(MenuOnline.ShowWait);
        menu.showRank(4);
        // The country board (4) does start a request, so ShowWait turns true.
        Assert.True(MenuOnline.ShowWait);
        RunUntil(() => OnlineGameControl.countryRank.Count > 0);
        Assert.True(Find<RankManager>("Main Camera").countryMenu.activeSelf);
    }
}

public class NewsTests : MoreTest
{
    [Fact]
    public void UnseenNewsIsCountedReadAndNotCountedAtTheNextLogin()
    {
        string name = NewName();
        // The Peer disconnects right away, so the account is not held online when the menu logs
        // into it.
        using (Peer.Registered(name)) { }
        MenuOnline menu = StartOnline();
        Login(menu, name);
        // The badge counts 3 unseen news items for a new account.
        Assert.Equal("3", menu.newEventObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.True(menu.newEventObject.transform.GetChild(0).gameObject.activeSelf);

        var events = Find<EventManager>("Main Camera");
        // Hidden first, so the RunUntil below waits for go2events to reopen it.
        events.eventpanelEnds.SetActive(false);
        menu.go2events();
        RunUntil(() => events.eventpanelEnds.activeSelf);
        RunSeconds(0.1f);
        // After the list is shown, lastEvent holds 3, the id of the newest item, which is what
        // stops the badge at the next login.
        Assert.Equal(3, OnlineGameControl.lastEvent);
        Assert.Equal("3", events.Lists.GetChild(0).name);
        Assert.Equal(Fa.faConvert3("گردونه شانس"), events.Lists.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text);
        // Acts on go2url of the list item named "2" and waits until the url open is printed.
        string printed = PrintedUntil(() => Program.Act("2/EventItem.go2url"), p => p.Contains("open url"));
        Assert.Contains("open url: https://example.com/wheel", printed);

        menu = ComeBack(menu, name);
        // With lastEvent up to date, the count badge stays hidden while the news button itself
        // remains.
        Assert.False(menu.newEventObject.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(menu.newEventObject.activeSelf);
    }
}

public class BackupTests : MoreTest
{
    [Fact]
    public void BackupIsRestoredIntoTheOfflineGameAndSaved()
    {
        MenuOnline menu = SignedUp();
        var coiGem = Find<CoiGemScript>("CoiGem");
        // Distinct values for every field make a partial restore visible.
        coiGem.CoiFun = 321;
        coiGem.GemFun = 12;
        coiGem.LifFun = 4;
        GlobalDataScript.level = 6;
        GlobalDataScript.question5 = 2;
        GlobalDataScript.currentDay = "1403/05/02";
        GlobalDataScript.trueAnswer = new[] { "17", "42" };
        string printed = PrintedUntil(() => menu.backupOfflineData("ok"), p => p.Contains("toast"));
        Assert.Contains("toast: اطلاعات با موفقیت ذخیره شد!", printed);

        // Some fields are cleared after the backup, so the asserts below can only pass if restore
        // brings them back.
        coiGem.CoiFun = 0;
        GlobalDataScript.level = 1;
        GlobalDataScript.trueAnswer = new string[] { };
        menu.restoreOfflineData();
        RunUntil(() => menu.text_message.text == Fa.faConvert3("اطلاعات آفلاین با موفقیت بازیابی شد."));
        Assert.Equal(321, coiGem.CoiFun);
        Assert.Equal(12, coiGem.GemFun);
        Assert.Equal(4, coiGem.LifFun);
        Assert.Equal(6, GlobalDataScript.level);
        Assert.Equal(2, GlobalDataScript.question5);
        Assert.Equal("1403/05/02", GlobalDataScript.currentDay);
        Assert.Equal(new[] { "17", "42" }, GlobalDataScript.trueAnswer);
        // Restore also saves to disk: the coin count goes to the first data file and the level to
        // the second.
        Assert.Contains("\"coin\":321", File.ReadAllText(Path.Combine(dataPath, ".[dufv6p^#9o=XZ=#%(_.dat")));
        Assert.Contains("\"level\":6", File.ReadAllText(Path.Combine(dataPath, ".[dufw6p^#9o=XZ=#%(_.dat")));
    }

    [Fact]
    public void BackupWithoutALoginAndRestoreWithoutABackupAreRefused()
    {
        MenuOnline menu = StartOnline();
        // No one is logged in yet, so the backup is refused with an error toast.
        string printed = PrintedUntil(() => menu.backupOfflineData("ok"), p => p.Contains("toast"));
        Assert.Contains("toast: خطا! اطلاعات دخیره نشد.", printed);

        string name = NewName();
        using (Peer.Registered(name)) { }
        Login(menu, name);
        var coiGem = Find<CoiGemScript>("CoiGem");
        coiGem.CoiFun = 77;
        // The account has just been registered and has never saved a backup, so the restore is
        // refused.
        printed = PrintedUntil(() => menu.restoreOfflineData(), p => p.Contains("toast"));
        Assert.Contains("toast: خطا! اطلاعات بازیابی نشد.", printed);
        // A refused restore leaves the local coins untouched.
        Assert.Equal(77, coiGem.CoiFun);
    }
}

public class RateTests : MoreTest
{
    [Fact]
    public void RateDialogIsQueuedUntilTheUserAnswersIt()
    {
        string name = NewName();
        using (Peer.Registered(name)) { }
        MenuOnline menu = StartOnline();
        Login(menu, name);
        // Hidden first, so its activation below comes from checkShowMessageRate.
        menu.rateMessageObj.SetActive(false);
        menu.checkShowMessageRate();
        Assert.True(menu.rateMessageObj.activeSelf);
        // The user's answer is sent to the server and is not only stored locally, so it still
        // holds after the scene is reopened below.
        menu.rateChangeServer(1);
        Thread.Sleep(300); // RTCh has no reply: let it reach the server before the socket closes

        menu = ComeBack(menu, name);
        menu.rateMessageObj.SetActive(false);
        menu.checkShowMessageRate();
        Assert.False(menu.rateMessageObj.activeSelf);
    }
}

public class SettingsTests : MoreTest
{
    [Fact]
    public void SoundAndMusicOffAreSavedAndAppliedAtTheNextStart()
    {
        MenuOnline menu = StartOnline();
        // Hide then show, so the panel's state depends only on showSetting.
        menu.hideSetting();
        menu.showSetting();
        Assert.True(menu.setting_object.activeSelf);
        // Setting 0 turns sound off and setting 1 turns music off, as the next asserts check.
        menu.changeSettings(0);
        menu.changeSettings(1);
        Assert.True(Find<AudioSource>("SoundSource").mute);
        Assert.False(Find<AudioSource>("Music").isPlaying);
        menu.hideSetting();

        // A new run of the program: the statics start as declared, the saved file is read.
        Engine.Reset();
        // Both statics start as true, so false values after the restart can only come from the
        // saved file.
        GlobalDataScript.sound = true;
        GlobalDataScript.music = true;
        menu = StartOnline(() =>
        {
            // The main menu applies them as well.
            Assert.True(Find<AudioSource>("SoundSource").mute);
            Assert.False(Find<AudioSource>("Music").isPlaying);
        });
        Assert.False(GlobalDataScript.sound);
        Assert.False(GlobalDataScript.music);
        Assert.True(Find<AudioSource>("SoundSource").mute);
        Assert.False(Find<AudioSource>("Music").isPlaying);
        // While sound and music are off, their on-buttons are hidden.
        Assert.False(menu.button_sound_on.activeSelf);
        Assert.False(menu.button_music_on.activeSelf);

        // Setting 1 toggles, so a second call turns music back on and saves "music":true to the
        // first data file.
        menu.changeSettings(1);
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Assert.Contains("\"music\":true", File.ReadAllText(Path.Combine(dataPath, ".[dufv6p^#9o=XZ=#%(_.dat")));
    }

    [Fact]
    public void ShareAndRateOpenTheirIntentsAndExitQuits()
    {
        MenuOnline menu = StartOnline();
        // Setting 2 shares and setting 3 rates; the loop runs until the second intent has been
        // printed.
        string printed = PrintedUntil(() => { menu.changeSettings(2); menu.changeSettings(3); }, p => p.Contains("bazaar"));
        Assert.Contains("start activity: chooser \"به اشتراک گذاشتن بازی شکوفا\" for intent action=android.intent.action.SEND, type=text/plain", printed);
        Assert.Contains("start activity: intent action=android.intent.action.EDIT, data=bazaar://details?id=com.raldaza.games.shokofa, package=com.farsitel.bazaar", printed);
        // Setting 4 asks the engine to quit.
        menu.changeSettings(4);
        Assert.True(Engine.QuitRequested);
    }
}

public class TimerTests : MoreTest
{
    [Fact]
    public void OfferWheelAndVideoCountdownsShowTheTimeAndEnd()
    {
        // A separate server whose config sets both the wheel and the coin-video cooldowns to 3
        // seconds, so every countdown ends within the test.
        using (new OwnServer("{\"OFFCO\":\"a>b>c>3\",\"OFFCU\":\"t>1>0>2>d>4\",\"WHEEL_COOLDOWN_S\":3,\"COIN_VIDEO_COOLDOWN_S\":3}"))
        {
            string name = NewName();
            MenuOnline menu = SignedUp(name);
            RunUntil(() => menu.timers[2].text == Fa.faConvertnum("00:00:02"));
            Assert.Equal(Fa.faConvert3(name), menu.allUsername[0].text);
            // fixUIObject 2 and 5 stay visible only while their countdowns run; after 4.5 seconds
            // both are hidden.
            Assert.True(menu.fixUIObject[2].activeSelf);
            Assert.True(menu.fixUIObject[5].activeSelf);
            Assert.Equal(Fa.faConvertnum("00:00:03"), menu.timers[5].text);
            RunSeconds(4.5f);
            Assert.False(menu.fixUIObject[2].activeSelf);
            Assert.False(menu.fixUIObject[5].activeSelf);

            // Starts the 3-second wheel cooldown: the button stays disabled until it ends, and
            // then the timer shows its label again.
            menu.saveAwardHour(0);
            RunUntil(() => menu.timers[0].text == Fa.faConvertnum("00:00:02"));
            Assert.False(menu.awardButton.GetComponent<Button>().interactable);
            RunSeconds(3);
            Assert.True(menu.awardButton.GetComponent<Button>().interactable);
            Assert.Equal(Fa.faConvert("گردونه شانس"), menu.timers[0].text);

            var shop = menu.store_coin.GetComponent<CoinShop>();
            // Starts the 3-second coin-video cooldown; once it ends the button is enabled again
            // and shows "50".
            menu.showVideo(2);
            RunUntil(() => shop.btnVideoText.text == Fa.faConvertnum("00:00:02"));
            Assert.False(shop.btnVideo.GetComponent<Button>().interactable);
            RunSeconds(3);
            Assert.True(shop.btnVideo.GetComponent<Button>().interactable);
            Assert.Equal("50", shop.btnVideoText.text);
        }
    }
}

public class LeaveTests : MoreTest
{
    [Fact]
    public void GoingToTheMenuClosesTheSocketAndLoadsTheMainMenu()
    {
        string name = NewName();
        MenuOnline menu = SignedUp(name);
        // Leaving must also close the menu's socket; the Peer login below checks that the server
        // has released the account.
        menu.go2menu();
        RunSeconds(0.1f);
        Assert.Equal("CS_MainMenu", Engine.ActiveScene);
        Assert.NotNull(Find<Menu>("Main Camera"));
        Thread.Sleep(300); // the server sees the disconnect
        using (var same = new Peer(name))
        {
            // The account is no longer held online, so a login elsewhere is let in.
            same.Emit("logusr", new { US = name, PW = "secret1", CHK = "" });
            same.Expect("oklog");
        }
    }
}

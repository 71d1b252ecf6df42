/*
 * Runs the online menu's account flows end to end: registration, guest sign-up and its later
 * upgrade, login, reconnect, password change, email recovery, and the profile's province and city.
 * Tests set MenuOnline's input fields and call its button methods directly. They then run frames
 * with RunUntil or RunSeconds until OnlineGameControl's static fields, MenuOnline.ShowWait or a
 * label shows the server's answer. Peer objects act as other clients: some register an account
 * first and disconnect, and others emit socket events to see what the server holds. Statics such
 * as username and typeUser outlive scenes, so some tests set them first, which means a later wait
 * can only pass on a fresh change.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : GameTest
{
    [Fact]
    public void RegisterLogsInSavesTheAccountAndShowsTheProfile()
    {
        string name = NewName();
        MenuOnline menu = SignedUp(name);
        // The first username label shows the name only once the profile has come back, so the coin
        // check after it reads the new account's values.
        RunUntil(() => menu.allUsername[0].text == Fa.faConvert3(name));
        Assert.Equal("500", menu.allCoin[0].text);
        // The account is also kept on the device: the data file under dataPath holds the name.
        Assert.Contains(name, File.ReadAllText(Path.Combine(dataPath, ".]dxrW4#^PQ4=ZX=#%(_.dat")));
    }

    [Fact]
    public void RegisterRefusesATakenNameAndChecksTheFormFirst()
    {
        string name = NewName();
        // The empty using block registers the name and disposes the Peer at once. Only the account
        // remains, so the name is already taken when the game tries it.
        using (Peer.Registered(name)) { }
        MenuOnline menu = StartOnline();
        // ShowWait is cleared first, so the assert below can only see what this register call did.
        MenuOnline.ShowWait = false;
        menu.Usernametext.text = "short";
        // With the form left like this, register stops at its own checks. ShowWait stays false, so
        // it never waits on the server.
        menu.register();
        Assert.False(MenuOnline.ShowWait);
        // Once the form is complete, register gets as far as waiting for the server, which turns
        // ShowWait true. The refusal then arrives as the message text.
        SubmitRegistration(menu, name);
        Assert.True(MenuOnline.ShowWait);
        RunUntil(() => menu.text_message.text == Fa.faConvert3("این نام کاربری قبلاً استفاده شده است."));
        // The refused name never becomes the logged-in user.
        Assert.NotEqual(name, OnlineGameControl.username);
    }

    [Fact]
    public void GuestGetsAGeneratedNameAndAPasswordThatLogsIn()
    {
        MenuOnline menu = StartOnline();
        // typeUser is set to 1 first, so the wait for 2 can only pass once the guest sign-up has
        // set it.
        OnlineGameControl.typeUser = 1;
        menu.registerGuest();
        RunUntil(() => OnlineGameControl.typeUser == 2);
        var coiGem = Find<CoiGemScript>("CoiGem");
        // The guest's name, as CoiGem holds it, starts with "guest"; passwordFun is the password
        // the second client uses below.
        Assert.StartsWith("guest", coiGem.usernameFun);
        using (var other = new Peer("second"))
        {
            // The decrypted password is right: the server sees the account as online, not unknown.
            other.Emit("logusr", new { US = coiGem.usernameFun, PW = coiGem.passwordFun, CHK = "" });
            other.Expect("logbfr");
        }
    }

    [Fact]
    public void CompletingAGuestRegistrationRenamesItForItsFriends()
    {
        MenuOnline menu = StartOnline();
        menu.registerGuest();
        RunUntil(() => OnlineGameControl.typeUser == 2);
        string guest = OnlineGameControl.username;
        string name = NewName();
        using (Peer friend = Peer.Registered(NewName()))
        {
            // The friend sends ReqFr to the guest's name and waits for insrtReFr, so the server
            // ties this peer to the old name before it changes.
            friend.Emit("ReqFr", new { US = guest, CHK = "" });
            friend.Expect("insrtReFr");
            menu.Usernametext2.text = name;
            menu.Passwordtext2.text = "secret2";
            menu.rePasswordtext2.text = "secret2";
            // An empty email still lets register2 finish, as the wait for typeUser 1 shows.
            menu.Emailtext2.text = "";
            menu.register2();
            RunUntil(() => OnlineGameControl.typeUser == 1);
            Assert.Equal(name, OnlineGameControl.username);
            // The friend is told of the change by GUUS, with the old name in USG and the new one
            // in USN.
            var renamed = friend.Expect("GUUS");
            Assert.Equal(guest, renamed["USG"]);
            Assert.Equal(name, renamed["USN"]);
        }
    }

    [Fact]
    public void LoginLoadsTheAccountAndASecondDeviceIsRefused()
    {
        string name = NewName();
        using (Peer.Registered(name)) { }
        MenuOnline menu = StartOnline();
        menu.Usernamelogtext.text = name;
        menu.Passwordlogtext.text = "wrong12";
        menu.login();
        // After the wrong password, the wait indicator is gone and the register and login panel is
        // still up.
        RunUntil(() => !MenuOnline.ShowWait && menu.reglogPannel.activeSelf);
        Assert.NotEqual(name, OnlineGameControl.username);
        menu.Passwordlogtext.text = "secret1";
        menu.login();
        RunUntil(() => OnlineGameControl.username == name && menu.allUsername[0].text == Fa.faConvert3(name));
        using (var other = new Peer("second"))
        {
            // A second client giving the same name and password gets logbfr while this game holds
            // the session.
            other.Emit("logusr", new { US = name, PW = "secret1", CHK = "" });
            other.Expect("logbfr");
        }
    }

    [Fact]
    public void ALaterStartLogsInByItselfAndAReconnectLogsInAgain()
    {
        // The test has its own OwnServer, restarted below and disposed at the end of the block.
        using (var server = new OwnServer())
        {
            string name = NewName();
            MenuOnline menu = SignedUp(name);
            // ComeBack starts the game again for the same name and returns the new scene's menu.
            // The old reference is not used after it.
            menu = ComeBack(menu, name);

            // The server goes away and comes back; the socket reconnects and the game logs in again.
            server.Restart(menu, name);
            // After the reconnect, the game is back on CS_MainOnline.
            Assert.Equal("CS_MainOnline", Engine.ActiveScene);
        }
    }

    [Fact]
    public void ChangePasswordSavesTheNewOne()
    {
        string name = NewName();
        MenuOnline menu = SignedUp(name);
        menu.passOldtext.text = "secret1";
        menu.passNewtext.text = "secret9";
        menu.rePassNewtext.text = "secret9";
        menu.changePassword();
        RunUntil(() => menu.text_message.text == Fa.faConvert3("رمز عبور با موفیت تغییر کرد."));
        // CoiGem keeps the new password, which the next start reads back.
        Assert.Equal("secret9", Find<CoiGemScript>("CoiGem").passwordFun);

        // A new run of the program logs in with the saved new password.
        Engine.Reset();
        // Engine.Reset drops the scenes, and username is cleared so the wait below can only pass
        // on a fresh login with the saved password.
        OnlineGameControl.username = "";
        StartOnline();
        RunUntil(() => OnlineGameControl.username == name);
    }

    [Fact]
    public void RecoveryByEmailFindsTheAccountOrSaysThereIsNone()
    {
        string name = NewName();
        using (Peer peer = new Peer(name))
        {
            // The account is registered over the socket with an email in EM, so recovery has an
            // address to find.
            peer.Emit("regusr", new { US = name, PW = "secret1", EM = name + "@example.com", OS = "31", CT = "0", CO = 0, GM = 0, LF = 0, CHK = "" });
            peer.Expect("OKRG");
        }
        MenuOnline menu = StartOnline();
        menu.Emailrecoverytext.text = name + "@example.com";
        menu.recoveryEmail();
        RunUntil(() => menu.text_message.text == Fa.faConvert3("نام کاربری و رمز عبور به ایمیل وارد شده ارسال شد."));
        // The "nobody" prefix gives an address that no account has, so the second call takes the
        // not-found branch.
        menu.Emailrecoverytext.text = "nobody" + name + "@example.com";
        menu.recoveryEmail();
        RunUntil(() => menu.text_message.text == Fa.faConvert3("کاربری با این ایمیل یافت نشد."));
    }

    [Fact]
    public void ProfilePlaceIsPickedFromTheListsAndSaved()
    {
        // This email belongs to another account registered just below, so the first save of the
        // profile must be refused.
        string taken = NewName() + "@example.com";
        using (Peer peer = new Peer("other"))
        {
            peer.Emit("regusr", new { US = NewName(), PW = "secret1", EM = taken, OS = "31", CT = "0", CO = 0, GM = 0, LF = 0, CHK = "" });
            peer.Expect("OKRG");
        }
        string name = NewName();
        MenuOnline menu = SignedUp(name);
        menu.defaultOstanCity();
        var places = Find<ShowStateCity>("Main Camera");
        places.ShowListState();
        // A tenth of a second of frames lets the list buttons be built before one is pressed.
        RunSeconds(0.1f);
        // Pressing the fifth button only sets IDStateTemp. IDState changes only once
        // updateStateCity succeeds below.
        places.Listbt.GetChild(4).GetComponent<Button>().onClick.Invoke();
        string state = OnlineGameControl.IDStateTemp;
        Assert.NotEqual("31", state);
        RunSeconds(0.1f);
        places.ShowListCity();
        RunSeconds(0.1f);
        // The last city button of the list built for the picked province sets IDCityTemp.
        places.Listbt.GetChild(places.Listbt.childCount - 1).GetComponent<Button>().onClick.Invoke();
        Assert.NotEqual("0", OnlineGameControl.IDCityTemp);

        menu.EmailProfile.text = taken;
        menu.updateStateCity();
        // With the taken email, the save is refused with a message, and IDState is not yet the
        // picked state.
        RunUntil(() => menu.text_message.text == Fa.faConvert3("این ایمیل قبلاً استفاده شده است."));
        menu.EmailProfile.text = "";
        menu.updateStateCity();
        // With the email emptied, the save goes through and the picked province becomes IDState.
        RunUntil(() => OnlineGameControl.IDState == state);
        // The profile's labels show the names that getstate and getcity give for the saved ids.
        RunUntil(() => menu.allOstan[0].text == places.getstate(state));
        Assert.Equal(places.getcity(state, OnlineGameControl.IDCityTemp), menu.allCity[0].text);

        // The next visit's form starts from the saved province and city.
        string city = places.getcity(state, OnlineGameControl.IDCity);
        ComeBack(menu, name);
        // TextUi[3] on the new scene's ShowStateCity starts from that saved city.
        Assert.Equal(city, Find<ShowStateCity>("Main Camera").TextUi[3].text);
    }
}

/*
 * Drives the game's economy from test code: the online menu, the avatar and coin stores, paid
 * purchases, rewarded videos, ad placements and both prize wheels. Each fact then checks balances,
 * which objects are shown and the text printed while it ran. Most facts start from
 * StartRegistered, so every balance below is a difference from 500 coins and 10 gems. The helpers
 * capture printed output around an action, take the developer payload from the printed purchase
 * line, and wait for a request's wait panel to rise and fall. Game state is read from static
 * fields of OnlineGameControl and MenuOnline, so some facts reset a field before the step they
 * observe.
 */
using System;
using System.Linq;
using BazaarPlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : GameTest
{
    /// <summary>A new account registered through the form (500 coins, 10 gems), its home screen drawn.</summary>
    static MenuOnline StartRegistered()
    {
        MenuOnline menu = StartOnline();
        string name = NewName();
        SubmitRegistration(menu, name);
        // Waiting for the coin label as well as the username means the home screen text, which
        // later assertions compare, is already drawn with the starting 500.
        RunUntil(() => OnlineGameControl.username == name && menu.allCoin[0].text == "500");
        return menu;
    }

    /// <summary>What the stand-ins print while the action runs and a few frames after it.</summary>
    static string Printed(Action action, float seconds = 0.2f)
    {
        // The capture is disposed when the block ends, and Text is read before that, so only what
        // the action and the following seconds printed is returned.
        using (var printed = new PrintedOutput())
        {
            action();
            RunSeconds(seconds);
            return printed.Text;
        }
    }

    /// <summary>The developer payload the game hands the store for that product.</summary>
    static string PayloadOfPurchase(MenuOnline menu, string sku)
    {
        // A zero wait keeps only the lines that go2Shop printed. Single throws when the product's
        // purchase line appears no times or more than once.
        string printed = Printed(() => menu.go2Shop(sku), 0);
        string line = printed.Split('\n').Single(l => l.StartsWith("bazaar: purchaseProduct " + sku + " "));
        // The payload is the last word of the line: in "bazaar: purchaseProduct gem1 " followed by
        // 32 hex digits, it is the hex string, which a fact then reports back as the paid
        // purchase's payload.
        return line.Trim().Split(' ').Last();
    }

    /// <summary>Runs until the request's wait panel has come and gone: its reply was handled.
    /// A quick reply can raise and drop the panel in one frame, so the request's flag counts as raised.</summary>
    static void RunUntilAnswered(MenuOnline menu, int timeoutMs = 10000)
    {
        // First phase: the request is under way, seen through the static flag or through the panel
        // itself.
        RunUntil(() => MenuOnline.ShowWait || menu.waitpanel.activeSelf, timeoutMs);
        // Second phase: the flag and the panel are both down again, which is taken as the reply
        // having been handled.
        RunUntil(() => !MenuOnline.ShowWait && !menu.waitpanel.activeSelf);
    }

    static Transform Tile(AvatarStoreManager store, string id)
    {
        // Tiles are matched by object name, which the facts use as the avatar id. Throwing instead
        // of returning null makes a missing tile fail with its id.
        for (int i = 0; i < store.Listfri.childCount; i++)
            if (store.Listfri.GetChild(i).name == id) return store.Listfri.GetChild(i);
        throw new InvalidOperationException("no tile " + id);
    }

    [Fact]
    public void AvatarStoreLoadsFiltersBuysAndSetsTheNewAvatar()
    {
        MenuOnline menu = StartRegistered();
        var store = Find<AvatarStoreManager>("Main Camera");
        menu.showAvatarStore();
        // Twelve tiles mean the avatar list has arrived and been drawn.
        RunUntil(() => menu.store_avatar.activeSelf && store.Listfri.childCount == 12);
        // Child 1 of a tile is the price part. Avatar 1 shows none, and avatar 5 costs 200, the
        // amount the purchase below takes from 500.
        Assert.False(Tile(store, "1").GetChild(1).gameObject.activeSelf);
        Assert.Equal("200", Tile(store, "5").GetChild(1).GetChild(0).GetComponent<Text>().text);

        // Gender 2 hides tile 4 and keeps tiles 5 and 6. Filtered tiles are only deactivated and
        // stay children of the list, which is why Tile still finds tile 4.
        store.ReadAvatarsGender(2);
        Assert.False(Tile(store, "4").gameObject.activeSelf);
        Assert.True(Tile(store, "5").gameObject.activeSelf);
        Assert.True(Tile(store, "6").gameObject.activeSelf);

        // Clicks avatar 5's buy button through its object path. 500 − 200 = 300 is the balance the
        // wait watches for.
        Program.Act("5/AvatarItem.buyAvatar");
        RunUntil(() => OnlineGameControl.coin == 300);
        Assert.Contains("5", OnlineGameControl.allAvatar);
        // Once the avatar is owned, its price part is hidden, as on avatar 1.
        Assert.False(Tile(store, "5").GetChild(1).gameObject.activeSelf);
        Assert.Equal("300", menu.allCoin[0].text);

        // Setting the avatar is a separate server round trip. The sprite name "Avatar/5" shows
        // that the picture was loaded for the chosen id.
        menu.setAvatarServer();
        RunUntil(() => OnlineGameControl.IDAvatar == "5");
        Assert.Equal("Avatar/5", menu.avatarsPic[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AnAvatarBeyondTheCoinsOpensTheCoinShopAndTheServerHasTheLastWord()
    {
        MenuOnline menu = StartRegistered();
        menu.showAvatarStore();
        // Waits on the avatar data rather than the tiles, since this fact works only with ids.
        RunUntil(() => OnlineGameControl.Avatars.Count == 12);
        // ShowWait is cleared so the next assertion proves that no request started for an avatar
        // the 500 coins cannot pay for.
        MenuOnline.ShowWait = false;
        menu.buyAvatar("12");
        Assert.False(MenuOnline.ShowWait);
        Assert.True(menu.store_coin.activeSelf);
        Assert.False(menu.store_avatar.activeSelf);

        // A balance the server no longer agrees with: it refuses and sends the real one.
        OnlineGameControl.coin = 5000;
        // Raising the local balance to 5000 lets the client send the purchase. The server's
        // refusal resets coins to 500 and closes the avatar store, and avatar 12 stays unowned.
        menu.showAvatarStore();
        menu.buyAvatar("12");
        RunUntil(() => OnlineGameControl.coin == 500);
        Assert.False(menu.store_avatar.activeSelf);
        Assert.DoesNotContain("12", OnlineGameControl.allAvatar);
    }

    [Fact]
    public void UnpaidPurchaseCreditsNothing()
    {
        MenuOnline menu = StartRegistered();
        menu.showObjectManage(1);
        // Index 1 opens the coin shop: the first offer's label and price, and a video reward of
        // 50.
        Assert.Equal(Fa.faConvert3(" 1000 سکه "), menu.buytxtGui[0].text);
        Assert.Equal(Fa.faConvert3(" 5000 تومان "), menu.buytxtGui[1].text);
        Assert.Equal("50", menu.store_coin.GetComponent<CoinShop>().btnVideoText.text);

        // The main menu started billing, so the store is asked and answers unpaid.
        foreach (string sku in new[] { "coin1", "gem2" })
        {
            // One second of output holds both the purchase line, with its 32-hex-digit payload,
            // and the store's unpaid answer.
            string printed = Printed(() => menu.go2Shop(sku), 1);
            Assert.Matches("bazaar: purchaseProduct " + sku + " [0-9a-f]{32}", printed);
            Assert.Contains("bazaar: purchase failed: not paid", printed);
        }
        // After both products no wait panel is left up, and balances stay at the starting 500
        // coins and 10 gems.
        Assert.False(menu.waitpanel.activeSelf);
        Assert.Equal(500, OnlineGameControl.coin);
        Assert.Equal("500", menu.allCoin[0].text);
        Assert.Equal(10, OnlineGameControl.gem);
    }

    [Fact]
    public void PaidPurchaseReportedByTheTestHookIsCredited()
    {
        MenuOnline menu = StartRegistered();
        menu.showObjectManage(2);
        string payload = PayloadOfPurchase(menu, "gem1");
        // A short run lets the purchase start settle before the hook reports it paid with that
        // payload and a new 32-hex-digit token.
        RunSeconds(0.1f);
        BazaarTestHook.ReportPaidPurchase("gem1", payload, Guid.NewGuid().ToString("N"));
        // gem1 adds 10 gems: the starting 10 become 20, and the label and the success message
        // follow.
        RunUntil(() => OnlineGameControl.gem == 20);
        Assert.Equal("20", menu.allGem[0].text);
        Assert.Equal(Fa.faConvert3("خرید شما با موفقیت ثبت شد."), menu.text_message.text);
    }

    [Fact]
    public void VipPurchaseHidesTheAdsAndAVipLoginShowsNone()
    {
        MenuOnline menu = StartRegistered();
        // Kept to check that the later sign-in is the same account.
        string name = OnlineGameControl.username;
        string payload = PayloadOfPurchase(menu, "vip1");
        // The payment is reported inside Printed so that the banner hide call made when VIP is
        // granted is captured.
        string printed = Printed(() =>
        {
            BazaarTestHook.ReportPaidPurchase("vip1", payload, Guid.NewGuid().ToString("N"));
            RunUntil(() => OnlineGameControl.haveVip);
        });
        Assert.Contains("tapsell: HideStandardBannerAd", printed);
        Assert.False(menu.allAdsObjects[0].activeSelf);
        Assert.True(menu.vipObjects[0].activeSelf);
        // Only checks that this info line got some text once VIP was on.
        Assert.NotEqual("", menu.gamesInfo[4].text);

        // Leaves the online scene and comes back through the main menu, so the VIP state checked
        // next is the one restored at sign-in.
        menu.go2menu();
        RunSeconds(0.1f);
        printed = Printed(() =>
        {
            Find<Menu>("Main Camera").go2online();
            Engine.Frame();
            // The scene was loaded again, so the MenuOnline found earlier is replaced with the new
            // one.
            menu = Find<MenuOnline>("Main Camera");
            RunUntil(() => OnlineGameControl.username == name && menu.allUsername[0].text == Fa.faConvert3(name));
            // The native slot is forced off and the banner and native calls are made directly.
            // With VIP on, neither request is printed and the slot stays off.
            menu.GetComponent<AdsOnline>().nativeBeforGameplay.SetActive(false);
            menu.GetComponent<AdsOnline>().showBannerStandard();
            menu.GetComponent<AdsOnline>().showNativeGamePlay();
        }, 0.5f);
        Assert.True(OnlineGameControl.haveVip);
        Assert.False(menu.allAdsObjects[0].activeSelf);
        Assert.DoesNotContain("RequestStandardBannerAd", printed);
        Assert.DoesNotContain("NativeAd.LoadAd", printed);
        Assert.False(menu.GetComponent<AdsOnline>().nativeBeforGameplay.activeSelf);
    }

    [Fact]
    public void ThePurchaseCheckRefusesAForeignPayloadAndTheServerCreditsATokenOnce()
    {
        MenuOnline menu = StartRegistered();

        // A payload built for another product does not pass, nor does a token with a dot.
        string payload = PayloadOfPurchase(menu, "coin1");
        // Neither report credits anything: one second later no wait panel is up and coins are
        // still 500.
        BazaarTestHook.ReportPaidPurchase("coin2", payload, Guid.NewGuid().ToString("N"));
        BazaarTestHook.ReportPaidPurchase("coin1", payload, "GPA." + Guid.NewGuid().ToString("N"));
        RunSeconds(1);
        Assert.False(menu.waitpanel.activeSelf);
        Assert.Equal(500, OnlineGameControl.coin);

        // A valid new token for coin1 adds 1000, so 500 becomes 1500.
        string token = Guid.NewGuid().ToString("N");
        BazaarTestHook.ReportPaidPurchase("coin1", payload, token);
        RunUntil(() => OnlineGameControl.coin == 1500);

        // The same purchase reported again is answered as bought before (BuBf), with no new coins.
        BazaarTestHook.ReportPaidPurchase("coin1", PayloadOfPurchase(menu, "coin1"), token);
        // A fresh payload lets the client check pass, so the repeated token reaches the server.
        // The balance is read only after its reply has been handled.
        RunUntilAnswered(menu);
        Assert.Equal(1500, OnlineGameControl.coin);

        // A product the server does not sell is refused (ErBuy).
        BazaarTestHook.ReportPaidPurchase("coin9", PayloadOfPurchase(menu, "coin9"), Guid.NewGuid().ToString("N"));
        RunUntilAnswered(menu);
        Assert.Equal(1500, OnlineGameControl.coin);
    }

    [Fact]
    public void VideoGivesGemsOrCoinsThenWaitsForTheCooldown()
    {
        MenuOnline menu = StartRegistered();
        menu.showObjectManage(2);
        var gemShop = menu.store_gem.GetComponent<GemShop>();
        // The gem shop's video reward shows as 5.
        Assert.Equal("5", gemShop.btnVideoText.text);

        // videoAds selects the network for the rewarded video: setting 1 prints Tapsell's show
        // call here, and setting 2 prints Adivery's below.
        OnlineGameControl.videoAds = 1;
        string printed = Printed(() =>
        {
            menu.showVideo(1);
            // Five gems for the video: 10 becomes 15.
            RunUntil(() => OnlineGameControl.gem == 15);
        }, 1.1f);
        Assert.Contains("tapsell: ShowRewardedVideoAd", printed);
        Assert.False(gemShop.btnVideo.GetComponent<Button>().interactable);
        Assert.StartsWith(Fa.faConvertnum("00:59:"), gemShop.btnVideoText.text);

        // After the scene is loaded again, only its own component hears the ad close.
        menu = ComeBack(menu, OnlineGameControl.username);
        OnlineGameControl.videoAds = 2;
        printed = Printed(() =>
        {
            menu.showVideo(2);
            // 50 coins for the coin video: the starting 500 becomes 550.
            RunUntil(() => OnlineGameControl.coin == 550);
        });
        Assert.Contains("adivery: Show YOUR_ADIVERY_REWARDED_PLACEMENT_ID", printed);
        Assert.DoesNotContain("exception", printed);

        // The gem video again, while its cooldown runs: the server refuses (ERVD).
        OnlineGameControl.videoAds = 1;
        // The gem video is requested again during its cooldown. After the reply, gems are still
        // 15.
        menu.showVideo(1);
        RunUntilAnswered(menu);
        Assert.Equal(15, OnlineGameControl.gem);
    }

    [Fact]
    public void AdsGoToTheNetworksEachSettingNamesAndTheNativeSlotsShow()
    {
        // No account is registered, since only printed ad calls and slot objects are checked.
        MenuOnline menu = StartOnline();
        var ads = menu.GetComponent<AdsOnline>();
        // Hidden as the scene has them until an ad fills them.
        ads.NativeObj.SetActive(false);
        ads.nativeBeforGameplay.SetActive(false);

        // Indexed by the standardBanner setting, with entry 0 unused. Setting 1 hides Adivery's
        // banner, 2 hides Tapsell's, and 3 shows Adivery's.
        string[] banner = { "", "adivery: BannerAd.Hide", "tapsell: HideStandardBannerAd", "adivery: BannerAd.Show" };
        for (int sad = 1; sad <= 3; sad++)
        {
            OnlineGameControl.standardBanner = sad;
            string printed = Printed(ads.showBannerStandard);
            Assert.Contains(banner[sad], printed);
            // Tapsell's banner is displayed for settings 1 and 3 and Adivery's for 2 and 3, so
            // setting 3 prints both.
            Assert.Equal(sad != 2, printed.Contains("tapsell: DisplayStandardBannerAd"));
            Assert.Equal(sad != 1, printed.Contains("adivery: BannerAd.Show"));
        }
        // Shown again, the banner shown before is hidden before its place is taken.
        OnlineGameControl.standardBanner = 2;
        // Setting 2 after setting 3: the Adivery hide must come first. InRange checks that its
        // index lies between 0 and the index of the new banner, and a missing hide (−1) fails.
        string again = Printed(ads.showBannerStandard);
        Assert.InRange(again.IndexOf("adivery: BannerAd.Hide"), 0, again.IndexOf("adivery: new BannerAd"));

        OnlineGameControl.fullBanner = 1;
        Assert.Contains("tapsell: ShowInterstitialAd", Printed(ads.showfullBanner));
        OnlineGameControl.fullBanner = 2;
        Assert.Contains("adivery: Show YOUR_ADIVERY_INTERSTITIAL_PLACEMENT_ID", Printed(ads.showfullBanner));
        OnlineGameControl.fullBanner = 3;
        // Setting 3 is shown twice, and only the two outputs together must contain both networks.
        string both = Printed(ads.showfullBanner) + Printed(ads.showfullBanner);
        Assert.Contains("tapsell: ShowInterstitialAd", both);
        Assert.Contains("adivery: Show YOUR_ADIVERY_INTERSTITIAL_PLACEMENT_ID", both);

        // Which slots each setting loads: Tapsell, Adivery slot 1, Adivery slot 2.
        bool[][] slots = { null, new[] { true, false, false }, new[] { false, true, false }, new[] { false, true, true },
            new[] { true, true, false }, new[] { true, true, true } };
        // All three extra Adivery native flags are turned on. Entry 0 of the table is null because
        // settings start at 1: setting 3, for example, loads both Adivery slots but not Tapsell,
        // and setting 5 loads all three.
        OnlineGameControl.native3adivery = OnlineGameControl.native4adivery = OnlineGameControl.native5adivery = true;
        for (int nad = 1; nad <= 5; nad++)
        {
            // A click on a shown ad lets the next call load a new one.
            ads.nativeTapsellClicked();
            ads.nativeAdiveryClicked();
            ads.nativeAdiveryClicked2();
            OnlineGameControl.nativeAds = nad;
            string printed = Printed(ads.nativeShow);
            Assert.Equal(slots[nad][0], printed.Contains("tapsell: ShowNativeBannerAd"));
            Assert.Equal(slots[nad][1], printed.Contains("NativeAd.LoadAd YOUR_ADIVERY_NATIVE_PLACEMENT_ID_1"));
            Assert.Equal(slots[nad][2], printed.Contains("NativeAd.LoadAd YOUR_ADIVERY_NATIVE_PLACEMENT_ID_2"));
        }
        // These checks see the state the last setting, 5, left behind.
        Assert.True(ads.NativeObj.activeSelf);
        foreach (GameObject slot in new[] { ads.tapsellNativeObj, ads.adiveryNativeObj, ads.adiveryNativeObj2, ads.adiveryNativeObj3, ads.adiveryNativeObj4 })
            Assert.True(slot.activeSelf, slot.name);
        Assert.Equal("", ads.nativeTapsellText.text);
        Assert.NotNull(ads.adiImage3.texture);

        // nativeBeforGameplay was turned off at the start, and showNativeGamePlay turns it on
        // here, unlike after the VIP sign-in.
        ads.showNativeGamePlay();
        Assert.True(ads.nativeBeforGameplay.activeSelf);
    }

    [Fact]
    public void OnlineWheelPaysThePrizeThenStaysLockedWithItsCountdown()
    {
        MenuOnline menu = StartRegistered();
        var wheel = Find<SpiningManager>("Wheel");
        wheel.startRotateOnline();
        // The award button turning non-interactable marks the end of the spin.
        RunUntil(() => !menu.awardButton.GetComponent<Button>().interactable, 20000);
        int prize = int.Parse(wheel.winText2.text);
        // The prize comes as coins or gems, so it equals the gain over 500 coins plus the gain
        // over 10 gems.
        Assert.Equal(prize, OnlineGameControl.coin - 500 + OnlineGameControl.gem - 10);
        RunSeconds(2.5f);
        // 2.5 seconds later the hour timer counts down from 02:59 in Persian digits.
        Assert.StartsWith(Fa.faConvertnum("02:59:"), menu.timers[0].text);

        // Spun again before its time: the server says wait (WtAwH), nothing is paid.
        int coin = OnlineGameControl.coin, gem = OnlineGameControl.gem;
        // The balances saved just before prove that the refused spin pays nothing.
        wheel.startRotateOnline();
        RunUntilAnswered(menu, 20000);
        Assert.Equal(coin, OnlineGameControl.coin);
        Assert.Equal(gem, OnlineGameControl.gem);
        Assert.False(menu.awardButton.GetComponent<Button>().interactable);
        menu.hideAwardHour();
        Assert.False(menu.award_obj.activeSelf);
    }

    [Fact]
    public void MainMenuWheelAddsThePrizeSavesItAndAVideoGivesAnotherSpin()
    {
        // The main menu wheel is reached from the loading scene, which gets 2.6 seconds to move
        // on.
        Load("CS_Loading");
        RunSeconds(2.6f);
        var coiGem = Find<CoiGemScript>("CoiGem");
        var menu = Find<Menu>("Main Camera");
        var wheel = Find<SpiningManager>("Wheel");
        wheel.startRotate();
        RunUntil(() => !wheel.waitText.activeSelf, 20000);
        int prize = int.Parse(wheel.winText.text);
        // The fact expects the three counters to sum to the prize, so they hold nothing else at
        // this point.
        Assert.Equal(prize, coiGem.CoiFun + coiGem.GemFun + coiGem.LifFun);
        // The icon the wheel shows selects which menu animation must be playing.
        GameObject shown = wheel.coinIcon.activeSelf ? menu.coinAnimobj : wheel.gemIcon.activeSelf ? menu.gemAnimobj : menu.lifeAnimobj;
        Assert.True(shown.GetComponent<Animation>().IsPlaying("menuAnimation"));
        // A new CoiGemScript reads its values after a frame. Reaching the same sum is how the fact
        // checks that the prize was saved.
        var saved = new GameObject("Saved").AddComponent<CoiGemScript>();
        RunSeconds(0.1f);
        Assert.Equal(prize, saved.CoiFun + saved.GemFun + saved.LifFun);

        // The video grants another spin: the start button comes back and the award info is hidden.
        wheel.adsShow();
        RunUntil(() => wheel.buttonStart.activeSelf);
        Assert.False(wheel.awardInfo.activeSelf);
        wheel.startRotate();
        RunUntil(() => !wheel.waitText.activeSelf, 20000);
        // The second spin shows awardInfo_notads instead, and its prize is added to the first.
        Assert.True(wheel.awardInfo_notads.activeSelf);
        Assert.Equal(prize + int.Parse(wheel.winText2.text), coiGem.CoiFun + coiGem.GemFun + coiGem.LifFun);
    }
}

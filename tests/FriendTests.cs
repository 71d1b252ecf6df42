/*
 * Tests the friends system against a running server. The game's player and Peer clients exchange
 * requests, acceptances, refusals, removals and blocks, and each fact checks the dictionaries in
 * OnlineGameControl, the drawn rows and the events the peers receive. Peers send with Emit and
 * wait for server events with Expect, while the game side is driven through MenuOnline and
 * FriendsManager calls or clicks on row buttons. Rows are found by object name, which is the
 * player's username, and the one active child from 12 to 16 tells which relation a row is drawn
 * for.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FriendTests : GameTest
{
    static FriendsManager Friends() { return Find<FriendsManager>("Main Camera"); }

    /// <summary>One of the lists (0 friends, 1 incoming, 2 outgoing, 3 blocked) drawn.</summary>
    static FriendsManager ShowList(int list)
    {
        FriendsManager fm = Friends();
        // ReadFriends redraws the list. The frame lets Unity remove the replaced rows, whose
        // destruction waits for the end of the frame, before Row searches.
        fm.ReadFriends(list);
        Engine.Frame();
        return fm;
    }

    /// <summary>The incoming friend requests, opened as their button does (the badge cleared) and drawn.</summary>
    static FriendsManager ShowIncoming(MenuOnline menu)
    {
        menu.go2newRequestFreind();
        Engine.Frame();
        return Friends();
    }

    /// <summary>The search box's text, searched.</summary>
    static void Search(MenuOnline menu, string text)
    {
        // searchUserForFreind is given the input field itself, so its text is set first.
        menu.MesInput.text = text;
        menu.searchUserForFreind(menu.MesInput);
    }

    /// <summary>The row of that player in a list, once the frame has removed the rows it replaced.</summary>
    static Transform Row(Transform list, string name)
    {
        // Returns null when there is no row, so facts can assert that a row is gone.
        foreach (Transform row in list)
            if (row.name == name) return row;
        return null;
    }

    /// <summary>The one action button a row shows: 12 friend, 13 incoming, 14 outgoing, 15 blocked, 16 none.</summary>
    static int Shown(Transform row)
    {
        // The assert inside the loop fails if a second button is active, so the result is the
        // single active index, or −1 when none is. A friend row, for example, gives 12.
        int shown = -1;
        for (int i = 12; i <= 16; i++)
            if (row.GetChild(i).gameObject.activeSelf)
            {
                Assert.Equal(-1, shown);
                shown = i;
            }
        return shown;
    }

    static void Click(Transform row, int action)
    {
        // The number is the button index given to actionButton. In these facts, 0 sends a request
        // from a search row; 1 blocks, 2 accepts and 3 refuses an incoming one; 8 cancels my
        // request; 6 removes, 4 blocks and 5 unblocks a friend.
        Program.Act(row.name + "/FreindRequestItem.actionButton " + action);
    }

    /// <summary>A friend request from the peer to that player, stored by the server.</summary>
    static void SendRequest(Peer peer, string to)
    {
        peer.Emit("ReqFr", new { US = to, CHK = "" });
        // Waiting for insrtReFr means the server has stored the request before the caller goes on.
        peer.Expect("insrtReFr");
    }

    /// <summary>A peer's friend request to the game's player, arrived as FrRqInc.</summary>
    static void RequestFrom(Peer peer, string me)
    {
        SendRequest(peer, me);
        // The game side counts as done once its incoming dictionary holds the peer's name.
        RunUntil(() => OnlineGameControl.reqFreinds.ContainsKey(peer.username));
    }

    /// <summary>The game's player and the peer become friends: the peer asks, the game accepts.</summary>
    static void BecomeFriends(MenuOnline menu, Peer peer)
    {
        RequestFrom(peer, OnlineGameControl.username);
        // Reply 1 accepts. The game then lists the peer as a friend, and the peer receives RpPkFr.
        menu.replayRquestFreind(peer.username, 1);
        RunUntil(() => OnlineGameControl.Freinds.ContainsKey(peer.username));
        peer.Expect("RpPkFr");
    }

    [Fact]
    public void SearchShowsOneRowPerPlayerWithTheButtonOfTheRelation()
    {
        // Every player shares the prefix, including the game's player (prefix + "me").
        string prefix = NewName();
        using (Peer stranger = Peer.Registered(prefix + "s"))
        using (Peer asking = Peer.Registered(prefix + "a"))
        {
            MenuOnline menu = SignedUp(prefix + "me");
            RequestFrom(asking, prefix + "me");
            FriendsManager fm = Friends();
            fm.showSearch();
            Search(menu, prefix);
            // The wait expects two rows although three names share the prefix, so the searching
            // player is left out of the results.
            RunUntil(() => fm.ListfriSearch.childCount == 2 && Row(fm.ListfriSearch, stranger.username) != null);
            // 16 means no relation, and 13 an incoming request. Child 3 holds the name text.
            Assert.Equal(16, Shown(Row(fm.ListfriSearch, stranger.username)));
            Transform row = Row(fm.ListfriSearch, asking.username);
            Assert.Equal(13, Shown(row));
            Assert.Equal(asking.username, row.GetChild(3).GetComponent<Text>().text);
            Assert.False(menu.waitpanel.activeSelf);
        }
    }

    [Fact]
    public void SearchNeedsThreeLettersAndAnEmptyResultClearsTheRows()
    {
        string prefix = NewName();
        using (Peer.Registered(prefix + "s"))
        {
            MenuOnline menu = SignedUp();
            FriendsManager fm = Friends();
            fm.showSearch();
            Search(menu, prefix);
            // With only one peer under the prefix, the first search draws one row.
            RunUntil(() => fm.ListfriSearch.childCount == 1);
            // Clearing ShowWait proves that a two-letter search sends nothing.
            MenuOnline.ShowWait = false;
            Search(menu, "fr");
            Assert.False(MenuOnline.ShowWait);
            // A name nobody has returns an empty result: the rows drop to none and WaitPanelOff
            // ends false.
            Search(menu, "nobody" + prefix);
            RunUntil(() => fm.ListfriSearch.childCount == 0 && !MenuOnline.WaitPanelOff);
        }
    }

    [Fact]
    public void ARequestFromASearchRowReachesTheTargetAndAnIncomingOneShowsTheBadge()
    {
        string prefix = NewName();
        using (Peer target = Peer.Registered(prefix + "t"))
        using (Peer asking = Peer.Registered(NewName()))
        {
            MenuOnline menu = SignedUp(prefix + "me");
            FriendsManager fm = Friends();
            fm.showSearch();
            Search(menu, prefix + "t");
            RunUntil(() => Row(fm.ListfriSearch, target.username) != null);
            Transform row = Row(fm.ListfriSearch, target.username);
            // Button 0 sends the request. The row then switches to the outgoing button 14, and the
            // target's FrRqInc names me.
            Click(row, 0);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(target.username));
            Assert.Equal(14, Shown(row));
            var incoming = target.Expect("FrRqInc");
            Assert.Equal(prefix + "me", incoming["US"]);

            // The badge is hidden first, so when it reappears below it is because of the asking
            // peer's request.
            menu.newRequestfr[0].SetActive(false);
            asking.Emit("ReqFr", new { US = prefix + "me", CHK = "" });
            asking.Expect("insrtReFr");
            // Asked back before the game has heard of it: the server says a request is there, and the wait screen goes.
            using (var printed = new PrintedOutput())
            {
                // The toast is matched in the printed text, and a frame passes before the wait
                // panel is checked.
                menu.sendRequestFreind(asking.username);
                RunUntil(() => printed.Text.Contains("toast: شما قبلاً درخواست ارسال کرده اید."));
                Engine.Frame();
                Assert.False(menu.waitpanel.activeSelf);
            }
            RunUntil(() => OnlineGameControl.reqFreinds.ContainsKey(asking.username));
            // The badge counts the one incoming request. Opening the incoming list through its
            // button hides it, and the row shows button 13.
            Assert.True(menu.newRequestfr[0].activeSelf);
            Assert.Equal("1", menu.newRequestfr[0].transform.GetChild(0).GetComponent<Text>().text);
            ShowIncoming(menu);
            Assert.False(menu.newRequestfr[0].activeSelf);
            Assert.Equal(13, Shown(Row(fm.Listfri, asking.username)));
        }
    }

    [Fact]
    public void FromTheProfileCardAndFromAMatchTheRequestGoesAsReqFr2()
    {
        using (Peer seen = Peer.Registered(NewName()))
        using (Peer opponent = Peer.Registered(NewName()))
        {
            MenuOnline menu = SignedUp();
            // getProfileUser fills usernameInfo, and sendRequestFreind2 then sends to that player.
            menu.getProfileUser(seen.username);
            RunUntil(() => OnlineGameControl.usernameInfo == seen.username);
            menu.sendRequestFreind2();
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(seen.username));
            seen.Expect("FrRqInc");

            // A friend challenge accepted puts the opponent on the match screen.
            AcceptChallenge(menu, opponent);
            // sendRequestFreind3 sends to the match opponent.
            menu.sendRequestFreind3();
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(opponent.username));
            opponent.Expect("FrRqInc");
        }
    }

    [Fact]
    public void ARequestToAPlayerWhoBlockedMeIsRefusedWithADialog()
    {
        using (Peer blocking = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            blocking.Emit("BlckFrid", new { US = me, CHK = "" });
            // The block is confirmed with blFrOk before the game asks.
            blocking.Expect("blFrOk");
            menu.sendRequestFreind(blocking.username);
            // The dialog names the blocker, and no outgoing entry is added.
            RunUntil(() => menu.text_message.text == Fa.faConvert3(blocking.username + " شما را مسدود کرده است و نمی توانید درخواست ارسال کنید."));
            Assert.False(menu.waitpanel.activeSelf);
            Assert.False(OnlineGameControl.myreqFreinds.ContainsKey(blocking.username));
        }
    }

    [Fact]
    public void PastTheLimitARequestWaitsForTheVideoAndThenGoes()
    {
        string me = NewName();
        MenuOnline menu = SignedUp(me);
        using (Peer target = Peer.Registered(NewName()))
        using (Peer many = new Peer("many"))
        {
            // The loop runs from 0 through the limit, so limit + 1 newly registered players each
            // send a request, and the incoming count passes the limit.
            for (int i = 0; i <= OnlineGameControl.limitReqFreind; i++)
            {
                many.Emit("regusr", new { US = NewName(), PW = "secret1", EM = "", OS = "31", CT = "0", CO = 0, GM = 0, LF = 0, CHK = "" });
                many.Expect("OKRG");
                SendRequest(many, me);
            }
            RunUntil(() => OnlineGameControl.reqFreinds.Count > OnlineGameControl.limitReqFreind);
            // ShowWait staying false after sendRequestFreind shows that only limitMessageFreind
            // appeared and nothing was sent.
            MenuOnline.ShowWait = false;
            menu.limitMessageFreind.SetActive(false);
            menu.sendRequestFreind(target.username);
            Assert.True(menu.limitMessageFreind.activeSelf);
            Assert.False(MenuOnline.ShowWait);

            // Video 3 lets the held request go, and the target then receives FrRqInc.
            menu.showVideo(3);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(target.username));
            target.Expect("FrRqInc");
        }
    }

    [Fact]
    public void AcceptingARequestMakesFriendsOnBothSides()
    {
        using (Peer asking = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            RequestFrom(asking, me);
            FriendsManager fm = ShowIncoming(menu);
            // Button 2 accepts: the peer moves from incoming to friends, its row goes, and its
            // RpPkFr names me.
            Click(Row(fm.Listfri, asking.username), 2);
            RunUntil(() => OnlineGameControl.Freinds.ContainsKey(asking.username) && !menu.waitpanel.activeSelf);
            Assert.False(OnlineGameControl.reqFreinds.ContainsKey(asking.username));
            Assert.Null(Row(fm.Listfri, asking.username));
            Assert.Equal(me, asking.Expect("RpPkFr")["US"]);
        }
    }

    [Fact]
    public void TheOtherCardButtonsRefuseAndBlockAndTheRequesterIsTold()
    {
        using (Peer refused = Peer.Registered(NewName()))
        using (Peer blocked = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            RequestFrom(refused, me);
            RequestFrom(blocked, me);
            FriendsManager fm = ShowIncoming(menu);
            // Button 3 refuses: the request goes without a friend or block entry, and the peer
            // gets denFrRq.
            Click(Row(fm.Listfri, refused.username), 3);
            RunUntil(() => !OnlineGameControl.reqFreinds.ContainsKey(refused.username) && !menu.waitpanel.activeSelf);
            Assert.False(OnlineGameControl.Freinds.ContainsKey(refused.username));
            Assert.False(OnlineGameControl.blockFreinds.ContainsKey(refused.username));
            Assert.Equal(me, refused.Expect("denFrRq")["US"]);

            // Button 1 blocks: the asker moves to the block list and also gets denFrRq, and a
            // later request from it is answered with FreReqBlc.
            Click(Row(fm.Listfri, blocked.username), 1);
            RunUntil(() => OnlineGameControl.blockFreinds.ContainsKey(blocked.username));
            Assert.False(OnlineGameControl.reqFreinds.ContainsKey(blocked.username));
            Assert.Equal(me, blocked.Expect("denFrRq")["US"]);
            blocked.Emit("ReqFr", new { US = me, CHK = "" });
            blocked.Expect("FreReqBlc");
        }
    }

    [Fact]
    public void MyRequestAcceptedOrRefusedUpdatesMyLists()
    {
        using (Peer accepting = Peer.Registered(NewName()))
        using (Peer refusing = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            menu.sendRequestFreind(accepting.username);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(accepting.username) && !menu.waitpanel.activeSelf);
            menu.sendRequestFreind(refusing.username);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(refusing.username));
            // ST 1 accepts and ST 2 refuses. Both empty my outgoing list, and only the accepting
            // player becomes a friend.
            accepting.Emit("ReqFrAcN", new { US = me, ST = 1, CHK = "" });
            refusing.Emit("ReqFrAcN", new { US = me, ST = 2, CHK = "" });
            RunUntil(() => OnlineGameControl.myreqFreinds.Count == 0);
            Assert.True(OnlineGameControl.Freinds.ContainsKey(accepting.username));
            Assert.False(OnlineGameControl.Freinds.ContainsKey(refusing.username));
        }
    }

    [Fact]
    public void CancellingMyRequestRemovesItOnBothSides()
    {
        using (Peer target = Peer.Registered(NewName()))
        using (Peer changing = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            menu.sendRequestFreind(target.username);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(target.username) && !menu.waitpanel.activeSelf);
            target.Expect("FrRqInc");
            // List 2 is my outgoing requests. Button 8 cancels one, and the target then gets
            // ReRqINC.
            FriendsManager fm = ShowList(2);
            Click(Row(fm.Listfri, target.username), 8);
            RunUntil(() => !OnlineGameControl.myreqFreinds.ContainsKey(target.username) && !menu.waitpanel.activeSelf);
            Assert.Null(Row(fm.Listfri, target.username));
            Assert.Equal(me, target.Expect("ReRqINC")["US"]);

            RequestFrom(changing, me);
            // DelReqFr from the asker removes its request from my incoming list.
            changing.Emit("DelReqFr", new { US = me, CHK = "" });
            RunUntil(() => !OnlineGameControl.reqFreinds.ContainsKey(changing.username));
        }
    }

    [Fact]
    public void RemovingAFriendRemovesItOnBothSides()
    {
        using (Peer friend = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            BecomeFriends(menu, friend);
            FriendsManager fm = ShowList(0);
            Assert.Equal(12, Shown(Row(fm.Listfri, friend.username)));
            // Button 6 removes the friend, who gets dlFrIn naming me.
            Click(Row(fm.Listfri, friend.username), 6);
            RunUntil(() => !OnlineGameControl.Freinds.ContainsKey(friend.username) && !menu.waitpanel.activeSelf);
            Assert.Null(Row(fm.Listfri, friend.username));
            Assert.Equal(me, friend.Expect("dlFrIn")["US"]);
        }
    }

    [Fact]
    public void AFriendWhoRemovesMeLeavesMyFriendList()
    {
        using (Peer friend = Peer.Registered(NewName()))
        {
            MenuOnline menu = SignedUp();
            BecomeFriends(menu, friend);
            friend.Emit("DelFrid", new { US = OnlineGameControl.username, CHK = "" });
            friend.Expect("dlFrOk");
            RunUntil(() => !OnlineGameControl.Freinds.ContainsKey(friend.username));
            // After the removal, a new request from me goes into my outgoing list, so no relation
            // remains.
            menu.sendRequestFreind(friend.username);
            RunUntil(() => OnlineGameControl.myreqFreinds.ContainsKey(friend.username));
        }
    }

    [Fact]
    public void BlockingAFriendMovesItToTheBlockListAndUnblockingClearsIt()
    {
        using (Peer friend = Peer.Registered(NewName()))
        {
            string me = NewName();
            MenuOnline menu = SignedUp(me);
            BecomeFriends(menu, friend);
            FriendsManager fm = ShowList(0);
            // Button 4 blocks a friend, and the friend gets blFrIn.
            Click(Row(fm.Listfri, friend.username), 4);
            RunUntil(() => OnlineGameControl.blockFreinds.ContainsKey(friend.username) && !menu.waitpanel.activeSelf);
            Assert.False(OnlineGameControl.Freinds.ContainsKey(friend.username));
            Assert.Equal(me, friend.Expect("blFrIn")["US"]);

            ShowList(3);
            Assert.Equal(15, Shown(Row(fm.Listfri, friend.username)));
            // Button 5 unblocks. Afterwards SendRequest succeeds only if the server stores the
            // former friend's request.
            Click(Row(fm.Listfri, friend.username), 5);
            RunUntil(() => !OnlineGameControl.blockFreinds.ContainsKey(friend.username) && !menu.waitpanel.activeSelf);
            Assert.Null(Row(fm.Listfri, friend.username));
            SendRequest(friend, me);
        }
    }

    [Fact]
    public void AFriendWhoBlocksMeLeavesMyFriendList()
    {
        using (Peer friend = Peer.Registered(NewName()))
        {
            MenuOnline menu = SignedUp();
            BecomeFriends(menu, friend);
            friend.Emit("BlckFrid", new { US = OnlineGameControl.username, CHK = "" });
            friend.Expect("blFrOk");
            RunUntil(() => !OnlineGameControl.Freinds.ContainsKey(friend.username));
        }
    }

    [Fact]
    public void AProfileShowsTheCardWithTheButtonsThatFit()
    {
        using (Peer seen = Peer.Registered(NewName()))
        {
            MenuOnline menu = SignedUp();
            var ranks = Find<RankManager>("Main Camera");
            // userInfo is hidden first, so its showing proves that the profile reply was drawn.
            ranks.userInfo.SetActive(false);
            menu.getProfileUser(seen.username);
            RunUntil(() => ranks.userInfo.activeSelf && !menu.waitpanel.activeSelf);
            // On the card, child 2's second child holds the name, child 3's nested text shows 0,
            // and child 4 is the request button, interactable while there is no relation.
            Transform card = ranks.userInfo.transform.GetChild(0);
            Assert.Equal(seen.username, card.GetChild(2).GetChild(1).GetComponent<Text>().text);
            Assert.Equal("0", card.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text);
            Assert.True(card.GetChild(4).GetComponent<Button>().interactable);

            // After the peer asks me, the same card's request button is disabled.
            RequestFrom(seen, OnlineGameControl.username);
            menu.getProfileUser(seen.username);
            RunUntil(() => !card.GetChild(4).GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void AnUnknownProfileOnlyTakesTheWaitAway()
    {
        MenuOnline menu = SignedUp();
        var ranks = Find<RankManager>("Main Camera");
        ranks.userInfo.SetActive(false);
        // The frame lets the request start before the wait ends with WaitPanelOff false and the
        // panel off, while the card stays hidden.
        menu.getProfileUser("nobody" + NewName());
        Engine.Frame();
        RunUntil(() => !MenuOnline.WaitPanelOff && !menu.waitpanel.activeSelf);
        Assert.False(ranks.userInfo.activeSelf);
    }

    [Fact]
    public void AfterALoginTheListsShowWhatTheServerHolds()
    {
        string me = NewName();
        using (Peer friend = Peer.Registered(NewName()))
        using (Peer asking = Peer.Registered(NewName()))
        using (Peer asked = Peer.Registered(NewName()))
        using (Peer blocked = Peer.Registered(NewName()))
        {
            // A peer registered under my name sets up, on the server, one friend, one incoming
            // request, one outgoing request and one blocked player before the game signs in with
            // that name.
            using (Peer self = Peer.Registered(me))
            {
                SendRequest(friend, me);
                self.Emit("ReqFrAcN", new { US = friend.username, ST = 1, CHK = "" });
                self.Expect("OKInFr");
                SendRequest(asking, me);
                SendRequest(self, asked.username);
                self.Emit("BlckFrid", new { US = blocked.username, CHK = "" });
                self.Expect("blFrOk");
            }
            MenuOnline menu = StartOnline();
            menu.Usernamelogtext.text = me;
            menu.Passwordlogtext.text = "secret1";
            menu.login();
            RunUntil(() => OnlineGameControl.username == me && !menu.wait_object.activeSelf);
            // The badge counts the one incoming request.
            Assert.Equal("1", menu.newRequestfr[0].transform.GetChild(0).GetComponent<Text>().text);

            FriendsManager fm = Friends();
            string[] expected = { friend.username, asking.username, asked.username, blocked.username };
            GameObject[] menus = { fm.friendMenu, fm.requestMenu, fm.myrequestMenu, fm.blockMenu };
            // List i shows exactly one row, with button 12 + i, and only menus[i] is active. List
            // 2, for example, shows the asked player with button 14.
            for (int list = 0; list < 4; list++)
            {
                ShowList(list);
                Assert.Equal(1, fm.Listfri.childCount);
                Transform row = Row(fm.Listfri, expected[list]);
                Assert.Equal(12 + list, Shown(row));
                Assert.Equal(expected[list], row.GetChild(3).GetComponent<Text>().text);
                for (int m = 0; m < 4; m++) Assert.Equal(m == list, menus[m].activeSelf);
            }
        }
    }
}

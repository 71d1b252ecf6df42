/*
 * Tests the chat of an online match with a Peer playing the opponent. StartSearch clears the
 * random queue, signs up a new account and starts a random match. StartMatch then has the Peer
 * take that match, so both sides share OnlineGameControl.curMatch. The Peer sends messages with
 * SnCht, each answered with OkInMs and the server's date. The tests read the results from three
 * places: curMatch's messages and counters, the bubbles under chatshow_obj, and the badge on the
 * match's row in MatchManager.ListNotEnds. A match left waiting in the queue would be found by the
 * next test's search, so such a match is taken before its test ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : GameTest
{
    /// <summary>
    /// The peer asks for a random match with RandMtch and waits for the server's OKRnMtc reply.
    /// </summary>
    static Dictionary<string, string> Search(Peer peer)
    {
        peer.Emit("RandMtch", new { CHK = "" });
        return peer.Expect("OKRnMtc");
    }

    /// <summary>A new account starts a random match and waits on its match screen; returns the menu.</summary>
    static MenuOnline StartSearch()
    {
        // The queue is emptied first, so the game's search does not pair with a match another test
        // left waiting.
        EmptyRandomQueue();
        MenuOnline menu = SignedUp();
        menu.startGameSearch();
        // idm is filled once the server has made the match, before any opponent is known.
        RunUntil(() => OnlineGameControl.curMatch.idm != null);
        // The search panel stays five seconds before the match screen opens.
        RunSeconds(5.1f);
        return menu;
    }

    /// <summary>The game's random match, joined by the Peer; the game is on the match screen.</summary>
    static MenuOnline StartMatch(Peer peer)
    {
        MenuOnline menu = StartSearch();
        Search(peer);
        // StartMatch waits until curMatch names the peer as the second player, which shows the
        // game has seen the join.
        RunUntil(() => OnlineGameControl.curMatch.usernameP2 == peer.username);
        return menu;
    }

    static List<ChatListObject> Bubbles(MenuOnline menu)
    {
        var list = new List<ChatListObject>();
        // The bubbles are the children of the first child's first child of chatshow_obj, in the
        // order they are shown.
        foreach (Transform t in menu.chatshow_obj.transform.GetChild(0).GetChild(0)) list.Add(t.GetComponent<ChatListObject>());
        return list;
    }

    static Transform Row(string idm)
    {
        // The match's row is the child of ListNotEnds named after the match id. Single throws when
        // there is none or more than one.
        return Find<MatchManager>("Main Camera").ListNotEnds.Cast<Transform>().Single(t => t.name == idm);
    }

    [Fact]
    public void OpeningTheChatLoadsTheHistoryAndDrawsItFromTheOpponentsSide()
    {
        using (Peer peer = Peer.Registered(NewName()))
        {
            MenuOnline menu = StartMatch(peer);
            string idm = OnlineGameControl.curMatch.idm;
            peer.Emit("SnCht", new { IDM = idm, MS = "salam", NUM = 1 });
            // OkInMs carries DT, the date the server gave the message, which the bubble's time is
            // later checked against.
            long first = long.Parse(peer.Expect("OkInMs")["DT"]);
            peer.Emit("SnCht", new { IDM = idm, MS = "khubi", NUM = 2 });
            long second = long.Parse(peer.Expect("OkInMs")["DT"]);
            RunUntil(() => OnlineGameControl.curMatch.newMessage == 2);
            // The unread count also shows on the match screen under gamesObjects[1].
            Assert.Equal("2", menu.gamesObjects[1].GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text);

            menu.go2chat();
            RunUntil(() => Bubbles(menu).Count == 2);
            var chat = menu.chatshow_obj.GetComponent<chatManager>();
            List<ChatListObject> bubbles = Bubbles(menu);
            // Each bubble's text ends with an added newline.
            Assert.Equal("salam\n", bubbles[0].childText.text);
            Assert.Equal("khubi\n", bubbles[1].childText.text);
            Assert.Equal(chat.dateShow(first), bubbles[0].childTextTime.text);
            Assert.Equal(chat.dateShow(second), bubbles[1].childTextTime.text);
            // The opponent's messages use user2ChatBarSprite; the game's own use
            // user1ChatBarSprite.
            Assert.Equal(chat.user2ChatBarSprite, bubbles[0].chatbarImage.sprite);
            // The avatar sprite is named by its load path, "Avatar/" plus avatarP2, since the
            // Resources stub names each asset after its path.
            Assert.Equal("Avatar/" + OnlineGameControl.curMatch.avatarP2, bubbles[0].userImage.sprite.name);
            // dtlastMessage holds the date of the newest message, here the second one.
            Assert.Equal(second, OnlineGameControl.curMatch.dtlastMessage);
            // Read: the unread badge of the match's row in the list goes.
            Assert.Equal(0, OnlineGameControl.curMatch.newMessage);
            Assert.False(Row(idm).GetChild(4).gameObject.activeSelf);
        }
    }

    [Fact]
    public void ComingBackLaterAddsOnlyTheMessagesNotYetRead()
    {
        using (Peer peer = Peer.Registered(NewName()))
        {
            MenuOnline menu = StartMatch(peer);
            string name = OnlineGameControl.username;
            string idm = OnlineGameControl.curMatch.idm;
            peer.Emit("SnCht", new { IDM = idm, MS = "salam", NUM = 1 });
            peer.Expect("OkInMs");
            RunUntil(() => OnlineGameControl.curMatch.newMessage == 1);
            menu.go2chat();
            RunUntil(() => Bubbles(menu).Count == 1);
            menu.MesInput.text = "salam";
            menu.sendMessage(menu.MesInput);
            // The game's own message joins the list, making two.
            RunUntil(() => OnlineGameControl.curMatch.messages.Length == 2);

            // The action runs while the game is away, so the peer's third message arrives unread.
            menu = ComeBack(menu, name, () =>
            {
                peer.Emit("SnCht", new { IDM = idm, MS = "kojayi", NUM = 2 });
                peer.Expect("OkInMs");
            });
            // What was shown is marked read: only the message sent while away is unread.
            Assert.Equal(1, OnlineGameControl.Matches[idm].newMessage);

            // showMatch on the row opens the match again before the chat is opened.
            Row(idm).GetComponent<MatchListItem>().showMatch();
            menu.go2chat();
            RunUntil(() => Bubbles(menu).Count == 3);
            // Merged by date: the two messages already here are not added again.
            Assert.Equal(new[] { peer.username, name, peer.username }, OnlineGameControl.Matches[idm].messages.Select(m => m.username));
            Assert.Equal("kojayi", OnlineGameControl.Matches[idm].messages[2].message);
        }
    }

    [Fact]
    public void TheChatOfAMatchWithNoOpponentYetDoesNotOpen()
    {
        MenuOnline menu = StartSearch();
        // avatarP2 is "0" while the match has no opponent.
        Assert.Equal("0", OnlineGameControl.curMatch.avatarP2);
        menu.go2chat();
        // The refusal is shown at once, without waiting on the server.
        Assert.Equal(Fa.faConvert3("هنوز حریف شما مشخص نشده است."), menu.text_message.text);
        // Someone takes the waiting match, so no other test meets it.
        using (Peer peer = Peer.Registered(NewName())) Search(peer);
    }

    [Fact]
    public void ASentMessageTakesTheServersTimeAndTheOpponentsAppearsInTheOpenChatOrAsABadge()
    {
        using (Peer peer = Peer.Registered(NewName()))
        {
            MenuOnline menu = StartMatch(peer);
            string idm = OnlineGameControl.curMatch.idm;
            var chat = menu.chatshow_obj.GetComponent<chatManager>();
            menu.go2chat();
            menu.MesInput.text = " hi <there> ";
            // sendMessage is posted into a frame, so it runs as a click would.
            Engine.Post(() => menu.sendMessage(menu.MesInput));
            Engine.Frame(); // the frame of the click, which finishes the bubble
            Assert.Equal("", menu.MesInput.text);
            Dictionary<string, string> received = peer.Expect("InInMs");
            // The server receives the text trimmed and without the angle brackets.
            Assert.Equal("hi there", received["MS"]);
            long date = long.Parse(received["DT"]);
            RunUntil(() => OnlineGameControl.curMatch.messages.Length == 1);
            // The stored message takes the date from the server's InInMs, not from the device's
            // clock.
            Assert.Equal(date, OnlineGameControl.curMatch.messages[0].date);
            ChatListObject mine = Bubbles(menu).Single();
            Assert.Equal("hi there\n", mine.childText.text);
            Assert.Equal(chat.dateShow(date), mine.childTextTime.text);
            Assert.Equal(chat.user1ChatBarSprite, mine.chatbarImage.sprite);

            peer.Emit("SnCht", new { IDM = idm, MS = "salam", NUM = 1 });
            RunUntil(() => Bubbles(menu).Count == 2);
            Assert.Equal("salam\n", Bubbles(menu)[1].childText.text);
            Assert.Equal(chat.user2ChatBarSprite, Bubbles(menu)[1].chatbarImage.sprite);

            // With the match screen hidden, the peer's next message goes to the row's badge
            // instead of a new bubble.
            menu.hideMatch();
            peer.Emit("SnCht", new { IDM = idm, MS = "kojayi", NUM = 2 });
            Transform row = Row(idm);
            RunUntil(() => row.GetChild(4).gameObject.activeSelf);
            // The badge counts one message: only the one sent after the match was hidden.
            Assert.Equal("1", row.GetChild(4).GetChild(0).GetComponent<Text>().text);
            Assert.Equal(2, Bubbles(menu).Count);
        }
    }

    [Fact]
    public void AMessageToAnOpponentWhoBlockedMeIsRefused()
    {
        using (Peer peer = Peer.Registered(NewName()))
        {
            MenuOnline menu = StartMatch(peer);
            menu.go2chat();
            // The peer blocks the game's user with BlckFrid, which the server confirms with
            // blFrOk.
            peer.Emit("BlckFrid", new { US = OnlineGameControl.username, CHK = "" });
            peer.Expect("blFrOk");
            menu.MesInput.text = "salam";
            menu.sendMessage(menu.MesInput);
            RunUntil(() => menu.text_message.text == Fa.faConvert3("امکان گفت و گو در حال حاضر وجود ندارد. لطفاً در زمان دیگری انجام دهید."));
            // The refused message is not added to the match.
            Assert.Empty(OnlineGameControl.curMatch.messages);
        }
    }

    [Fact]
    public void AChatIsReportedOnceAndOnlyWhenItHasMessages()
    {
        using (Peer peer = Peer.Registered(NewName()))
        {
            MenuOnline menu = StartMatch(peer);
            menu.repoerChat();
            // With no messages, the report is refused at once, without waiting on the server.
            Assert.Equal(Fa.faConvert3("گفت و گویی برای گزارش وجود ندارد"), menu.text_message.text);
            peer.Emit("SnCht", new { IDM = OnlineGameControl.curMatch.idm, MS = "salam", NUM = 1 });
            RunUntil(() => OnlineGameControl.curMatch.newMessage == 1);
            menu.go2chat();
            RunUntil(() => OnlineGameControl.curMatch.messages.Length == 1);
            menu.repoerChat();
            RunUntil(() => menu.text_message.text == Fa.faConvert3("گزارش شما ارسال شد و در سریعترین زمان ممکن بررسی و رسیدگی خواهد شد. با تشکر از همکاری شما کاربر عزیز"));
            menu.repoerChat();
            // A second report of the same chat is refused.
            RunUntil(() => menu.text_message.text == Fa.faConvert3("قبلاً این گفت و گو رو گزارش کردید"));
        }
    }
}

/*
 * End-to-end tests of online matches: each test signs a new account up through the online menu,
 * drives the game frame by frame, and plays the other side with Peer connections to the server,
 * checking both OnlineGameControl's static state and the texts and objects on screen. The helpers
 * build on each other: AcceptedChallenge waits for an accepted challenge's five questions, Submit
 * sends the opponent's answers, and Play opens gameplay and answers all five on the buttons.
 * Console output is captured for the whole test so that Toasted can look for the game's toasts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TriviaQuizGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
    /// <summary>
    /// A field initializer runs before the base constructor, so the capture already covers the
    /// scene setup done in GameTest's constructor.
    /// </summary>
    readonly PrintedOutput printed = new PrintedOutput();

    public override void Dispose()
    {
        // The console is restored before the base class resets the engine and deletes the data
        // folder.
        printed.Dispose();
        base.Dispose();
    }

    /// <summary>Whether the game has shown that toast.</summary>
    bool Toasted(string text)
    {
        // This is a substring search over everything printed since the test began, so a matching
        // toast from earlier in the same test also counts.
        return printed.Text.Contains("toast: " + text);
    }

    /// <summary>
    /// Reads the UI Text on that transform; a transform without a Text component makes this throw.
    /// </summary>
    static string Shown(Transform t) { return t.GetComponent<Text>().text; }

    /// <summary>
    /// The five questions in play order, which is the order Play answers them and the order the
    /// per-question assertions index.
    /// </summary>
    static questionAnswer[] Questions(Match m) { return new[] { m.question1, m.question2, m.question3, m.question4, m.question5 }; }

    /// <summary>
    /// A question whose loaded id is still "--" counts as not loaded, so this holds only once all
    /// five have real questions.
    /// </summary>
    static bool Loaded(Match m) { return Questions(m).All(q => q.q.idQ != "--"); }

    /// <summary>A challenge from the opponent, accepted by the game: the match is on screen with its questions loaded.</summary>
    static Match AcceptedChallenge(MenuOnline menu, Peer opponent)
    {
        Match m = AcceptChallenge(menu, opponent);
        // Accepting only starts the match; the questions arrive afterwards, and Play and the
        // question assertions need them.
        RunUntil(() => Loaded(m));
        return m;
    }

    static TQGGameControllerOnline Gameplay(MenuOnline menu)
    {
        // The gameplay controller sits on the first child of gameplay_obj, not on the object
        // itself.
        return menu.gameplay_obj.transform.GetChild(0).GetComponent<TQGGameControllerOnline>();
    }

    static int AnswerIndex(questionAnswer q, bool right)
    {
        // Index of the first answer whose isCorrect equals right; with answers [false, true,
        // false, false] this gives 1 for right and 0 for wrong, and -1 if no answer matches.
        return Array.FindIndex(q.q.answers, a => a.isCorrect == right);
    }

    /// <summary>The play button, then every question answered on the answer buttons, right or wrong.</summary>
    static void Play(MenuOnline menu, Match m, bool right)
    {
        menu.go2gameplay();
        // Gameplay is answered only once the match reports done == 3, the state the tests see
        // while play is possible.
        RunUntil(() => m.done == 3);
        foreach (questionAnswer q in Questions(m))
        {
            // Half a second before each answer gives every question a measurable answer time; Play
            // returns without waiting for gameplay to close.
            RunSeconds(0.5f);
            Gameplay(menu).answer(AnswerIndex(q, right));
        }
    }

    static void Submit(Peer opponent, Match m, string answer)
    {
        // All five questions get the same "answer:time" string: "0:9" comes back as answerP2 0
        // with timeP2 9, "1:3" as answerP2 1. The password is the one the registration form uses.
        opponent.Emit("SvMt", new { Q1 = answer, Q2 = answer, Q3 = answer, Q4 = answer, Q5 = answer,
            US = opponent.username, PW = "secret1", IDM = m.idm, CHK = "" });
    }

    /// <summary>A challenge from the game to the peer, listed among the game's outgoing ones.</summary>
    static void Challenge(MenuOnline menu, Peer target)
    {
        menu.requestMatchSend(target.username);
        // The request counts as sent only once the server's reply has put the target into
        // myreqMatch.
        RunUntil(() => OnlineGameControl.myreqMatch.ContainsKey(target.username));
    }

    /// <summary>The incoming challenges, opened as their button does (the badge cleared) and drawn; returns their list.</summary>
    static Transform ShowRequests(MenuOnline menu)
    {
        menu.go2RequestMatch();
        // A tenth of a second of frames lets the request rows be built before the list is
        // returned.
        RunSeconds(0.1f);
        return Find<ReqMatchManager>("Main Camera").Listfri;
    }

    static Transform Row(Transform list, string idm)
    {
        // Single throws on no row or on two rows with that match id, so callers also check that
        // each match is listed once.
        return list.Cast<Transform>().Single(t => t.name == idm);
    }

    // ---- 1. random match ----

    [Fact]
    public void RandomMatchWaitsForAnOpponentWhoThenJoins()
    {
        MenuOnline menu = SignedUp();
        // Without this, the search could join a random match some earlier test left waiting
        // instead of creating a new one.
        EmptyRandomQueue();
        menu.startGameSearch();
        Assert.True(menu.searchGame.activeSelf);
        // Searching creates a match at once, before any opponent, under a fixed placeholder name
        // and avatar "0".
        RunUntil(() => OnlineGameControl.Matches.Count == 1);
        Match m = OnlineGameControl.curMatch;
        Assert.Equal("حریف شانسی", m.usernameP2);
        Assert.Equal("0", m.avatarP2);
        // The account starts with 500 coins, so a random match costs 100 here.
        Assert.Equal(400, OnlineGameControl.coin);
        RunUntil(() => !menu.searchGame.activeSelf);
        Assert.Equal(Fa.faConvert3("حریف شانسی"), Shown(menu.gamesObjects[0].GetChild(3)));

        using (Peer opponent = Peer.Registered(NewName()))
        {
            opponent.Emit("RandMtch", new { CHK = "" });
            // The opponent's own search joins the waiting match: the server hands it the same
            // match id.
            Assert.Equal(m.idm, opponent.Expect("OKRnMtc")["IDM"]);
            RunUntil(() => m.usernameP2 == opponent.username);
            Assert.Equal("1", m.avatarP2);
            Assert.Equal(Fa.faConvert3(opponent.username), Shown(menu.gamesObjects[0].GetChild(3)));
        }
    }

    [Fact]
    public void RandomMatchWithoutCoinsOpensTheCoinShopOnTheClientOrOnTheServersWord()
    {
        string name = NewName();
        using (Peer peer = Peer.Registered(name))
        {
            // Buying this avatar spends the whole balance, as the returned coin count "0"
            // confirms.
            peer.Emit("BuAv", new { IDA = "9", CHK = "" });
            Assert.Equal("0", peer.Expect("OKBuA")["CO"]);
        }
        MenuOnline menu = StartOnline();
        menu.Usernamelogtext.text = name;
        menu.Passwordlogtext.text = "secret1";
        menu.login();
        RunUntil(() => OnlineGameControl.username == name);
        // Both panels are reset first so that the asserts show what this startGameSearch call did:
        // with no coins the shop opens and no search starts.
        menu.store_coin.SetActive(false);
        menu.searchGame.SetActive(false);
        menu.startGameSearch();
        Assert.True(menu.store_coin.activeSelf);
        Assert.False(menu.searchGame.activeSelf);

        // A balance the client still believes in: the server has the last word.
        menu.store_coin.SetActive(false);
        // The client now believes it has 100 coins, so it starts the search; the server's refusal
        // sets the balance back to 0, opens the shop and leaves no match.
        OnlineGameControl.coin = 100;
        menu.startGameSearch();
        Assert.True(menu.searchGame.activeSelf);
        RunUntil(() => OnlineGameControl.coin == 0);
        Assert.True(menu.store_coin.activeSelf);
        Assert.True(Toasted("خطا! سکه نداری."));
        Assert.Empty(OnlineGameControl.Matches);
    }

    // ---- 2. challenges ----

    [Fact]
    public void ChallengesFromAFriendRowAndAProfileCardReachTheirTargetsAndAnIncomingOneIsListed()
    {
        MenuOnline menu = SignedUp();
        using (Peer friend = Peer.Registered(NewName()))
        using (Peer other = Peer.Registered(NewName()))
        using (Peer challenger = Peer.Registered(NewName()))
        {
            Challenge(menu, friend);
            // The target is told of the request along with the challenger's name.
            Assert.Equal(OnlineGameControl.username, friend.Expect("MtRqInc")["US"]);

            menu.getProfileUser(other.username);
            // The profile card's challenge button works on the loaded profile, so the profile must
            // arrive before requestMatchSend2.
            RunUntil(() => OnlineGameControl.usernameInfo == other.username);
            menu.requestMatchSend2();
            RunUntil(() => OnlineGameControl.myreqMatch.ContainsKey(other.username));
            Assert.Equal(OnlineGameControl.username, other.Expect("MtRqInc")["US"]);

            ChallengeFrom(challenger);
            // The badge counts one incoming request; the two outgoing ones sent above are not
            // counted or listed.
            Assert.Equal("1", Shown(menu.newRequestmtch.transform.GetChild(0)));
            Transform list = ShowRequests(menu);
            Assert.Equal(challenger.username, Shown(list.GetChild(0).GetChild(3)));
            Assert.Equal(1, list.childCount);
        }
    }

    [Fact]
    public void ChallengeIsRefusedWhenTheOtherAlreadyAskedAndPastTheLimitAVideoSendsIt()
    {
        MenuOnline menu = SignedUp();
        var challengers = new List<Peer>();
        try
        {
            // The loop stops at limitReqMatch + 1 challengers, one past the limit; with a limit of
            // 5 it registers six peers.
            while (challengers.Count <= OnlineGameControl.limitReqMatch)
            {
                Peer p = Peer.Registered(NewName());
                challengers.Add(p);
                p.Emit("ReqMt", new { US = OnlineGameControl.username, CHK = "" });
                // Waiting for the server's confirmation keeps the requests in order before the
                // next peer is made.
                p.Expect("insrtReMt");
                if (challengers.Count == 1)
                {
                    // The friend row's button does not look at incoming requests; the server does.
                    RunUntil(() => OnlineGameControl.requestMatch.ContainsKey(p.username));
                    menu.requestMatchSend(p.username);
                    RunUntil(() => Toasted("خطا! قبلاً درخواست ارسال کردی."));
                    Assert.False(OnlineGameControl.myreqMatch.ContainsKey(p.username));
                }
            }
            // All incoming requests, one past the limit, must be listed before the limited send is
            // tried.
            RunUntil(() => OnlineGameControl.requestMatch.Count == challengers.Count);

            using (Peer target = Peer.Registered(NewName()))
            {
                menu.limitMessageMatch.SetActive(false);
                menu.requestMatchSend(target.username);
                // Past the limit the send only shows the limit message; after 0.2 s of frames
                // nothing has gone out.
                Assert.True(menu.limitMessageMatch.activeSelf);
                RunSeconds(0.2f);
                Assert.False(OnlineGameControl.myreqMatch.ContainsKey(target.username));
                menu.showVideo(6);
                // After showVideo with that argument the held request is sent and the target
                // receives it.
                RunUntil(() => OnlineGameControl.myreqMatch.ContainsKey(target.username));
                target.Expect("MtRqInc");
            }
        }
        finally
        {
            // Every peer made so far is disposed, even when an assertion above failed mid-loop.
            foreach (Peer p in challengers) p.Dispose();
        }
    }

    [Fact]
    public void RematchFromAFinishedMatchIsSentAndShownOnItsButtons()
    {
        MenuOnline menu = SignedUp();
        using (Peer opponent = Peer.Registered(NewName()))
        {
            Match m = AcceptedChallenge(menu, opponent);
            // The opponent plays first with wrong answers, so the game's right answers finish the
            // match in its favour.
            Submit(opponent, m, "0:9");
            Play(menu, m, true);
            RunUntil(() => m.done == 1);
            // The rematch button works on the current, finished match, sending a new challenge to
            // its opponent.
            menu.requestMatchSend3();
            RunUntil(() => OnlineGameControl.myreqMatch.ContainsKey(opponent.username));
            Assert.Equal(OnlineGameControl.username, opponent.Expect("MtRqInc")["US"]);
            // After sending, the match screen shows the button at child 3 and hides the one at
            // child 1.
            Assert.True(menu.gamesObjects[1].GetChild(6).GetChild(3).gameObject.activeSelf);
            Assert.False(menu.gamesObjects[1].GetChild(6).GetChild(1).gameObject.activeSelf);
        }
    }

    // ---- 3. answering a challenge ----

    [Fact]
    public void AcceptingAChallengeStartsTheMatchOnBothSides()
    {
        MenuOnline menu = SignedUp();
        using (Peer challenger = Peer.Registered(NewName()))
        using (Peer target = Peer.Registered(NewName()))
        {
            ChallengeFrom(challenger);
            ShowRequests(menu);
            // Presses the action button on the challenger's request row, found by the challenger's
            // name; with 21 the challenge is accepted.
            Program.Act(challenger.username + "/FreindRequestItem.actionButton 21");
            RunUntil(() => OnlineGameControl.Matches.Values.Any(x => x.usernameP2 == challenger.username));
            Assert.False(OnlineGameControl.requestMatch.ContainsKey(challenger.username));
            // Starting the match took 100 of the 500 starting coins.
            Assert.Equal(400, OnlineGameControl.coin);
            var pushed = challenger.Expect("OKRqMtc");
            Assert.Equal(OnlineGameControl.username, pushed["US"]);
            // The challenger is pushed the new match's id, and the game holds a match under that
            // id.
            Assert.True(OnlineGameControl.Matches.ContainsKey(pushed["IDM"]));

            // The game as the challenger.
            Challenge(menu, target);
            // The target answers the game's own challenge with ST 1, which starts a match; the
            // game is charged another 100 coins and shows a toast.
            target.Emit("stReqMt", new { US = OnlineGameControl.username, ST = 1, CHK = "" });
            target.Expect("OKRnMtc");
            RunUntil(() => OnlineGameControl.Matches.Values.Any(x => x.usernameP2 == target.username));
            Assert.False(OnlineGameControl.myreqMatch.ContainsKey(target.username));
            Assert.Equal(300, OnlineGameControl.coin);
            Assert.True(Toasted("بازی جدید. کاربر " + target.username + " درخواست بازی شما را قبول کرد."));
        }
    }

    [Fact]
    public void RefusingOrCancellingAChallengeRemovesItOnBothSides()
    {
        MenuOnline menu = SignedUp();
        using (Peer challenger = Peer.Registered(NewName()))
        using (Peer target = Peer.Registered(NewName()))
        using (Peer refuser = Peer.Registered(NewName()))
        {
            ChallengeFrom(challenger);
            ShowRequests(menu);
            // With 22 on the same row the challenger is told of the refusal and the request leaves
            // the game's list.
            Program.Act(challenger.username + "/FreindRequestItem.actionButton 22");
            Assert.Equal(OnlineGameControl.username, challenger.Expect("DenRqMt")["US"]);
            RunUntil(() => !OnlineGameControl.requestMatch.ContainsKey(challenger.username));

            Challenge(menu, target);
            var requests = Find<ReqMatchManager>("Main Camera");
            // The outgoing requests are drawn so that the target's row exists for the button press
            // that follows.
            requests.ReadRequests(1);
            RunSeconds(0.1f);
            // With 23 the game withdraws its own request; the target is told and the request
            // leaves myreqMatch.
            Program.Act(target.username + "/FreindRequestItem.actionButton 23");
            Assert.Equal(OnlineGameControl.username, target.Expect("DlRqMt")["US"]);
            RunUntil(() => !OnlineGameControl.myreqMatch.ContainsKey(target.username));

            Challenge(menu, refuser);
            // A reply with ST 2 makes the server send DELRqMt; the request goes and no match is
            // made.
            refuser.Emit("stReqMt", new { US = OnlineGameControl.username, ST = 2, CHK = "" });
            refuser.Expect("DELRqMt");
            RunUntil(() => !OnlineGameControl.myreqMatch.ContainsKey(refuser.username));
            Assert.Empty(OnlineGameControl.Matches);
        }
    }

    [Fact]
    public void AcceptingFailsWhenAMatchIsUnfinishedOrTheChallengerHasNoCoins()
    {
        MenuOnline menu = SignedUp();
        using (Peer poor = Peer.Registered(NewName()))
        using (Peer rival = Peer.Registered(NewName()))
        {
            poor.Emit("ReqMt", new { US = OnlineGameControl.username, CHK = "" });
            poor.Expect("insrtReMt");
            // The challenger spends its coins after asking, so it has none when the game accepts.
            poor.Emit("BuAv", new { IDA = "9", CHK = "" });
            poor.Expect("OKBuA");
            RunUntil(() => OnlineGameControl.requestMatch.ContainsKey(poor.username));
            menu.requestMatchAck(poor.username, 1);
            // The refused acceptance also removes the request, and a toast names the challenger.
            RunUntil(() => !OnlineGameControl.requestMatch.ContainsKey(poor.username));
            Assert.True(Toasted("کاربر " + poor.username + "سکه کافی برای بازی ندارد!"));

            // The rival asked before a match between them started.
            rival.Emit("ReqMt", new { US = OnlineGameControl.username, CHK = "" });
            rival.Expect("insrtReMt");
            // The rival's request stays stored while a random match between the two starts: the
            // game's search creates it and the rival's search joins it.
            EmptyRandomQueue();
            menu.startGameSearch();
            RunUntil(() => OnlineGameControl.Matches.Count == 1);
            rival.Emit("RandMtch", new { CHK = "" });
            RunUntil(() => OnlineGameControl.curMatch.usernameP2 == rival.username);
            menu.requestMatchAck(rival.username, 1);
            RunUntil(() => Toasted("شما بازی ناتمام با " + rival.username + " دارید!"));
            // Accepting the older request is refused because a match with the rival is still open,
            // so no second match is made.
            Assert.Single(OnlineGameControl.Matches);
        }
    }

    // ---- 4. questions ----

    [Fact]
    public void QuestionsMissingFromTheFileAreFetchedFromTheServer()
    {
        var file = new XmlDocument();
        file.Load(Path.Combine(AppContext.BaseDirectory, "Data", "questions.xml"));
        // The ids of the questions shipped with the game, read from the questions file next to the
        // test binaries.
        var fileIds = file.GetElementsByTagName("IDQ").Cast<XmlNode>().Select(n => n.InnerText).ToList();
        MenuOnline menu = SignedUp();
        using (Peer opponent = Peer.Registered(NewName()))
        {
            Match m = AcceptedChallenge(menu, opponent);
            var fromServer = Questions(m).Where(q => !fileIds.Contains(q.idQ)).ToList();
            // A match mixes questions the file has with others that had to come from the server;
            // both groups must be non-empty.
            Assert.NotEmpty(fromServer);
            Assert.NotEmpty(Questions(m).Where(q => fileIds.Contains(q.idQ)));
            foreach (questionAnswer q in fromServer)
            {
                Assert.Equal(q.idQ, q.q.idQ);
                Assert.NotEmpty(q.q.question);
                // Each fetched question gets its id, text, a bonus of 50 and exactly one correct
                // answer.
                Assert.Equal(50, q.q.bonus);
                Assert.Single(q.q.answers, a => a.isCorrect);
            }
            Assert.False(menu.gamesObjects[4].gameObject.activeSelf);
            // The match in the Matches dictionary carries the same loaded questions as the current
            // match.
            Assert.Equal(m.question1.q.question, OnlineGameControl.Matches[m.idm].question1.q.question);
        }
    }

    // ---- 5. playing ----

    [Fact]
    public void PlayingShowsEachQuestionTakesTheAnswersAndSavesThem()
    {
        MenuOnline menu = SignedUp();
        using (Peer opponent = Peer.Registered(NewName()))
        {
            Match m = AcceptedChallenge(menu, opponent);
            questionAnswer[] q = Questions(m);
            menu.go2gameplay();
            RunUntil(() => m.done == 3);
            TQGGameControllerOnline game = Gameplay(menu);
            Assert.Equal(Fa.faConvert3(q[0].q.question), game.questionText.text);
            Assert.Equal(Fa.faConvert3(q[0].q.answers[2].answer), game.answerTexts[2].text);
            RunSeconds(2.5f);
            // The timer counts down in whole seconds: with a time of 10, 2.5 s after showing it
            // reads 8, in converted digits.
            Assert.Equal(Fa.faConvertnum(((int)q[0].q.time - 2).ToString()), game.timerText.text);
            game.answer(AnswerIndex(q[0], true));
            Assert.Equal(Fa.faConvert3(q[1].q.question), game.questionText.text);
            game.answer(AnswerIndex(q[1], false));
            // Letting the third question run out moves on to the fourth without an answer.
            RunSeconds(q[2].q.time + 0.5f); // out of time
            Assert.Equal(Fa.faConvert3(q[3].q.question), game.questionText.text);
            game.answer(AnswerIndex(q[3], true));
            game.answer(AnswerIndex(q[4], false));

            // Only right answers score 1 and earn the question's bonus; the wrong and timed-out
            // ones score 0 and earn nothing.
            Assert.Equal(new[] { 1, 0, 0, 1, 0 }, q.Select(x => x.answerP1));
            Assert.Equal(new[] { q[0].q.bonus, 0, 0, q[3].q.bonus, 0 }, q.Select(x => x.coinP1));
            Assert.InRange(q[0].timeP1, 2.4f, 2.6f);
            // A timed-out question records its full time.
            Assert.Equal(q[2].q.time, q[2].timeP1);
            RunUntil(() => !menu.gameplay_obj.activeSelf);
            // Having played first, the match stays at done == 3 after gameplay closes, and its row
            // shows the waiting text.
            Assert.Equal(3, m.done);
            Assert.Equal(Fa.faConvert3("منتظر حریف"), Shown(Row(Find<MatchManager>("Main Camera").ListNotEnds, m.idm).GetChild(3)));
            Assert.True(menu.gamesObjects[1].GetChild(6).GetChild(2).gameObject.activeSelf);
        }
    }

    // ---- 6. results ----

    [Fact]
    public void PlayingSecondEndsTheMatchWithTheResultOnBothSides()
    {
        MenuOnline menu = SignedUp();
        using (Peer opponent = Peer.Registered(NewName()))
        {
            Match m = AcceptedChallenge(menu, opponent);
            Submit(opponent, m, "0:9");
            // The server's reply confirms the opponent's result was stored before the game plays.
            opponent.Expect("UpROK");
            Play(menu, m, true);
            RunUntil(() => m.done == 1);
            Assert.Equal(OnlineGameControl.username, m.winner);
            // Winning this match is worth 30 cups, added to a new account's total of 0.
            Assert.Equal(30, m.cupCalc);
            Assert.Equal(30, OnlineGameControl.cup);
            Assert.Equal(1, OnlineGameControl.gameWin);
            Assert.Equal(0, m.question3.answerP2);
            Assert.Equal(9f, m.question3.timeP2);
            Assert.Equal(Fa.faConvert3("بردی"), Shown(menu.gamesObjects[1].GetChild(7).GetChild(0).GetChild(0)));
            Assert.Equal("30", Shown(menu.gamesObjects[1].GetChild(7).GetChild(0).GetChild(6)));
            // The opponent's 9 seconds on a question show as "00:09".
            Assert.Equal("00:09", Shown(menu.gamesObjects[1].GetChild(5).GetChild(2).GetChild(0).GetChild(0)));
            Assert.Equal(Fa.faConvert3("بردی"), Shown(Row(Find<MatchManager>("Main Camera").ListEnds, m.idm).GetChild(3)));
            var theirs = opponent.Expect("UpRP2");
            // The opponent is sent the final result, starting with the game player's name and "@".
            Assert.StartsWith(OnlineGameControl.username + "@", theirs["RES"]);
            Assert.Equal("1", theirs["GL"]);
        }
    }

    [Fact]
    public void PlayingFirstWaitsThenTheOpponentsTurnShowsTheResultAndAResendGetsItAgain()
    {
        MenuOnline menu = SignedUp();
        using (Peer opponent = Peer.Registered(NewName()))
        {
            Match m = AcceptedChallenge(menu, opponent);
            Play(menu, m, false);
            RunUntil(() => !menu.gameplay_obj.activeSelf);
            Assert.Equal(3, m.done);
            Submit(opponent, m, "1:3");
            // The opponent's answers come second, so its result ends the match, which the game
            // then picks up as a loss.
            opponent.Expect("UpREN");
            RunUntil(() => m.done == 1);
            Assert.Equal(opponent.username, m.winner);
            Assert.Equal(1, OnlineGameControl.gameLoose);
            Assert.Equal(Fa.faConvert3("باختی"), Shown(menu.gamesObjects[1].GetChild(7).GetChild(0).GetChild(0)));
            Assert.Equal(1, m.question1.answerP2);

            // The same result sent again: the server answers with the finished match.
            menu.saveResultGame();
            // Sending again hides the result panel at once; it returns when the server answers
            // with the finished match.
            Assert.False(menu.gamesObjects[1].GetChild(7).GetChild(0).gameObject.activeSelf);
            RunUntil(() => menu.gamesObjects[1].GetChild(7).GetChild(0).gameObject.activeSelf);
            Assert.Equal(1, m.done);
            Assert.Equal(opponent.username, m.winner);
        }
    }

    [Fact]
    public void PlayingAMatchTheServerNoLongerHasRemovesIt()
    {
        // A server of this test's own, so restarting it loses no other test's data.
        using (var server = new OwnServer())
        {
            MenuOnline menu = SignedUp();
            string name = OnlineGameControl.username;
            Match m;
            using (Peer opponent = Peer.Registered(NewName()))
                m = AcceptedChallenge(menu, opponent);

            // The restarted server knows only this account, so the match the game holds no longer
            // exists there.
            server.Restart(menu, name);

            menu.go2gameplay();
            // Opening gameplay on a match the server lacks removes it from the game's list with a
            // toast and leaves gameplay closed.
            RunUntil(() => !OnlineGameControl.Matches.ContainsKey(m.idm));
            Assert.True(Toasted("مسابقه یافت نشد!"));
            Assert.False(menu.gameplay_obj.activeSelf);
        }
    }

    // ---- 7. the match list ----

    [Fact]
    public void MatchListRowsOpenTheirMatchAndTheOpponentsProfile()
    {
        MenuOnline menu = SignedUp();
        var list = Find<MatchManager>("Main Camera");
        using (Peer first = Peer.Registered(NewName()))
        using (Peer second = Peer.Registered(NewName()))
        {
            Match finished = AcceptedChallenge(menu, first);
            Submit(first, finished, "0:9");
            Play(menu, finished, true);
            RunUntil(() => finished.done == 1);
            // The match view is closed between the matches so the second acceptance starts from
            // the menu.
            menu.hideMatch();
            Match open = AcceptedChallenge(menu, second);
            menu.hideMatch();

            Transform finishedRow = Row(list.ListEnds, finished.idm);
            Transform openRow = Row(list.ListNotEnds, open.idm);
            Assert.Equal(Fa.faConvert3(first.username), Shown(finishedRow.GetChild(1)));
            Assert.Equal(Fa.faConvert3("نوبت شما"), Shown(openRow.GetChild(3)));

            // Acts on the finished match's row, found by its match id; the same Match object
            // becomes current and its result panel shows.
            Program.Act(finished.idm + "/MatchListItem.showMatch");
            Assert.Same(finished, OnlineGameControl.curMatch);
            Assert.Equal(Fa.faConvert3(first.username), Shown(menu.gamesObjects[0].GetChild(3)));
            Assert.True(menu.gamesObjects[1].GetChild(7).GetChild(0).gameObject.activeSelf);
            menu.hideMatch();

            openRow.GetComponent<MatchListItem>().showUserProfile();
            // The row's profile button loads the opponent's profile.
            RunUntil(() => OnlineGameControl.usernameInfo == second.username);
        }
    }

    // ---- 8. gems ----

    [Fact]
    public void GemsLeftAfterPlayAreSavedOnTheServer()
    {
        MenuOnline menu = SignedUp();
        // A fresh account starts with 10 gems.
        Assert.Equal(10, OnlineGameControl.gem);
        menu.updateGem(7);
        RunUntil(() => menu.allGem[0].text == "7");
        // The new count shows both in the menu's gem text and in the CoiGem object.
        Assert.Equal(7, Find<CoiGemScript>("CoiGem").GemOnFun);
        menu.updateGem(0);
        RunUntil(() => Find<CoiGemScript>("CoiGem").GemOnFun == 0);
        // Setting 0 also zeroes the game's stored gem count, which the server's answer confirms.
        Assert.Equal(0, OnlineGameControl.gem);
    }
}

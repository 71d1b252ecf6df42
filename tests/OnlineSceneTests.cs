/*
 * Tests the online scene in two ways. The first starts it through StartOnline and checks the first
 * menu and the daily rank value. The second loads the loading scene, then the online scene
 * directly, seeds OnlineGameControl with one unfinished and one finished match, and checks that
 * MatchManager.ReadMatch puts them into separate lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineSceneTests : GameTest
{
    [Fact]
    public void OnlineSceneConnectsAndShowsTheFirstMenu()
    {
        MenuOnline menu = StartOnline();
        Assert.True(menu.firstmenuObj.activeSelf);
        Assert.True(menu.reglogPannel.activeSelf);
        Assert.Equal(500, OnlineGameControl.dailyRank1);
    }

    [Fact]
    public void ReadMatchListsUnfinishedAndFinishedMatchesApart()
    {
        Load("CS_Loading");
        RunSeconds(0.1f);
        // The online scene is loaded at once and given one frame, without the login StartOnline
        // goes through.
        Engine.LoadSceneNow("CS_MainOnline");
        Engine.Frame();
        OnlineGameControl.username = "player1";
        OnlineGameControl.Matches = new Dictionary<string, Match>
        {
            { "m1", new Match { idm = "m1", done = 0, usernameP2 = "rival" } },
            { "m2", new Match { idm = "m2", done = 1, usernameP2 = "rival", winner = "player1" } }
        };
        var matches = Find<MatchManager>("Main Camera");
        matches.ReadMatch();
        Assert.Equal("m1", matches.ListNotEnds.GetChild(0).name);
        Assert.Equal(1, matches.ListNotEnds.childCount);
        Assert.Equal("m2", matches.ListEnds.GetChild(0).name);
        Assert.Equal(1, matches.ListEnds.childCount);
        // The finished match was won by player1, so its fourth child shows the win text.
        Assert.Equal(Fa.faConvert3("بردی"), matches.ListEnds.GetChild(0).GetChild(3).GetComponent<Text>().text);
    }
}

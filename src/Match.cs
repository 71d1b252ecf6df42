/*
 * Serializable records for one online match: the id, the opponent's name, avatar and VIP flag,
 * both sides' coin and cup results, five question slots holding both players' answers, times and
 * coins, and the chat messages. Field initializers create the nested objects, so a new Match
 * starts with five empty question slots and no messages.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Match
{
    public string idm;
    public string usernameP2 = "حریف شانسی";
    /// <summary>
    /// MatchListItem opens no opponent profile while this is still "0".
    /// </summary>
    public string avatarP2 = "0";
    public int coinCalc;
    public int cupCalc;
    public int done;
    public long dtstartP1;
    public string winner = "";
    public int type;
    public int coinCalcP2;
    public int cupCalcP2;
    public bool vipP2;
    public int newMessage;
    public int newMessageD;
    public long dtlastMessage;
    public questionAnswer question1 = new questionAnswer();
    public questionAnswer question2 = new questionAnswer();
    public questionAnswer question3 = new questionAnswer();
    public questionAnswer question4 = new questionAnswer();
    public questionAnswer question5 = new questionAnswer();

    public messageMatch[] messages = new messageMatch[0];
    public Match()
    {

    }
}
[System.Serializable]
public class questionAnswer
{
    public string idQ = "";
    public TriviaQuizGame.Types.Question2 q = new TriviaQuizGame.Types.Question2();
    public int answerP1;
    public float timeP1;
    public int coinP1;
    public int answerP2;
    public float timeP2;
    public int coinP2;
}
[System.Serializable]
public class messageMatch
{
    public long date;
    public string message;
    public string username;
    public messageMatch()
    {
    }
}

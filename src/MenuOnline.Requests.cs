/*
 * Builds and emits the socket requests behind the online quiz menu, covering match saving, gem
 * updates, friend and match requests and user search, and redraws the match summary panel from
 * OnlineGameControl.curMatch. Most requests follow one pattern: build a JSONObject, add a CHK
 * field from encrypt over a fixed prefix, the payload fields, the local username and a fixed
 * suffix, emit it on socket under a short event name, then set ShowWait and zero timewait. Gating
 * checks read the shared static collections in OnlineGameControl (friends, pending requests,
 * blocks, matches) and the VIP flag. When a non-VIP user is over a request limit, videoSelect
 * records which entry point was hit and a limit panel opens instead of sending. Overloads taking
 * videoPlay skip only that limit check. sendRequestFreind and requestMatchSend store the target in
 * OnlineGameControl.usernameInfo, which the "2" variants read back later.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using SocketIO;

public partial class MenuOnline : MonoBehaviour
{
    /// <summary>
    /// Redraws the opponent header and the five-question result rows of the current match. The
    /// whole child-index layout below is positional, so reordering children in the prefab hierarchy
    /// silently rewires which object each line toggles.
    /// </summary>
    void showMatchUpdate ()
    {
        // Nothing is drawn until the match has an id, so a match that has not been created on the
        // server leaves the panel as it was.
        if (OnlineGameControl.curMatch.idm != null) {
            showMatchch = 1;
            // Panel 1 replaces panel 2 only while chat is closed, so an open chat stays in front
            // when the match data refreshes.
            if (!chatActive) {
                gamesObjects[1].gameObject.SetActive (true);
                gamesObjects[2].gameObject.SetActive (false);
            }

            gameChat_obj.SetActive(true);
            gamesObjects[4].gameObject.SetActive(true);
            // The avatar sprite is loaded by the string avatarP2 under Resources/Avatar, so a
            // value with no matching sprite gives a null sprite.
            gamesObjects[0].GetChild (2).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Avatar/" + OnlineGameControl.curMatch.avatarP2);
            gamesObjects[0].GetChild (3).GetComponent<Text> ().text = Fa.faConvert3 (OnlineGameControl.curMatch.usernameP2);
            if (OnlineGameControl.curMatch.vipP2) {
                gamesObjects[0].GetChild (4).gameObject.SetActive (true);
            } else
                gamesObjects[0].GetChild (4).gameObject.SetActive (false);

            // avatarP2 of "0" is the same value sendRequestFreind3 refuses to send a request for;
            // here it hides both gamesObjects[3] and the unread-message badge.
            if (OnlineGameControl.curMatch.avatarP2 == "0") {
                gamesObjects[3].gameObject.SetActive (false);
                gamesObjects[1].GetChild (1).GetChild (1).gameObject.SetActive (false);
            } else {
                if (OnlineGameControl.Freinds.ContainsKey (OnlineGameControl.curMatch.usernameP2) ||
                    OnlineGameControl.myreqFreinds.ContainsKey (OnlineGameControl.curMatch.usernameP2))
                    gamesObjects[3].gameObject.SetActive (false);
                else
                    gamesObjects[3].gameObject.SetActive (true);

                // The badge shows only for a positive count; zero or a negative value hides it.
                if (OnlineGameControl.curMatch.newMessage > 0
                    ) {
                    gamesObjects[1].GetChild (1).GetChild (1).gameObject.SetActive (true);
                    gamesObjects[1].GetChild (1).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.newMessage.ToString ();
                } else
                    gamesObjects[1].GetChild (1).GetChild (1).gameObject.SetActive (false);
            }

            // Resets all five rows before filling them: under child 4 each row shows its first
            // child and hides its second, under child 5 the reverse.
            for (int i = 0; i < 5; i++) {
                gamesObjects[1].GetChild (4).GetChild (i).GetChild (1).gameObject.SetActive (false);
                gamesObjects[1].GetChild (4).GetChild (i).GetChild (0).gameObject.SetActive (true);
                gamesObjects[1].GetChild (5).GetChild (i).GetChild (0).gameObject.SetActive (false);
                gamesObjects[1].GetChild (5).GetChild (i).GetChild (1).gameObject.SetActive (true);
            }

            // Each row gets player 1's time formatted by getTimeString and the coins earned for
            // that question.
            gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = getTimeString (OnlineGameControl.curMatch.question1.timeP1);
            gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (2).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.question1.coinP1.ToString ();

            // answerP1 of exactly 1 shows child 2, which holds the coin text set above; any other
            // value, such as 0 or 2, shows child 3 instead.
            if (OnlineGameControl.curMatch.question1.answerP1 == 1) {
                gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (3).gameObject.SetActive (false);
            } else {
                gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (3).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (0).GetChild (0).GetChild (2).gameObject.SetActive (false);
            }

            gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (0).GetComponent<Text> ().text = getTimeString (OnlineGameControl.curMatch.question2.timeP1);
            gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (2).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.question2.coinP1.ToString ();

            if (OnlineGameControl.curMatch.question2.answerP1 == 1) {
                gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (2).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (3).gameObject.SetActive (false);
            } else {
                gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (3).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (1).GetChild (0).GetChild (2).gameObject.SetActive (false);
            }
            gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (0).GetComponent<Text> ().text = getTimeString (OnlineGameControl.curMatch.question3.timeP1);
            gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (2).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.question3.coinP1.ToString ();

            if (OnlineGameControl.curMatch.question3.answerP1 == 1) {
                gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (2).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (3).gameObject.SetActive (false);
            } else {
                gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (3).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (2).GetChild (0).GetChild (2).gameObject.SetActive (false);
            }

            gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (0).GetComponent<Text> ().text = getTimeString (OnlineGameControl.curMatch.question4.timeP1);
            gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (2).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.question4.coinP1.ToString ();

            if (OnlineGameControl.curMatch.question4.answerP1 == 1) {
                gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (2).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (3).gameObject.SetActive (false);
            } else {
                gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (3).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (3).GetChild (0).GetChild (2).gameObject.SetActive (false);
            }
            gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (0).GetComponent<Text> ().text = getTimeString (OnlineGameControl.curMatch.question5.timeP1);
            gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (2).GetChild (1).GetChild (0).GetComponent<Text> ().text = OnlineGameControl.curMatch.question5.coinP1.ToString ();

            if (OnlineGameControl.curMatch.question5.answerP1 == 1) {
                gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (2).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (3).gameObject.SetActive (false);
            } else {
                gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (3).gameObject.SetActive (true);
                gamesObjects[1].GetChild (4).GetChild (4).GetChild (0).GetChild (2).gameObject.SetActive (false);
            }


            // Footer children 7 and 6 are set to a fixed state: in group 6 only child 2 of the
            // five stays visible.
            gamesObjects[1].GetChild (7).GetChild (0).gameObject.SetActive (false);
            gamesObjects[1].GetChild (7).GetChild (1).gameObject.SetActive (true);

            gamesObjects[1].GetChild (6).GetChild (0).gameObject.SetActive (false);
            gamesObjects[1].GetChild (6).GetChild (1).gameObject.SetActive (false);
            gamesObjects[1].GetChild (6).GetChild (2).gameObject.SetActive (true);
            gamesObjects[1].GetChild (6).GetChild (3).gameObject.SetActive (false);
            gamesObjects[1].GetChild (6).GetChild (4).gameObject.SetActive (false);
        }
    }
    /// <summary>
    /// Order matters: the wait state is raised and the panel redrawn from curMatch before the
    /// result of that same match is handed to saveQuestionResult.
    /// </summary>
    public void saveResultGame ()
    {
        ShowWait = true;
        timewait = 0;
        showMatchUpdate ();
        saveQuestionResult (OnlineGameControl.curMatch);
    }
    /// <summary>
    /// Proceeds only when none of the five questions still has the id "--"; otherwise the call
    /// returns without any message.
    /// </summary>
    public void go2gameplay ()
    {
        if (OnlineGameControl.curMatch.question1.q.idQ != "--"
            && OnlineGameControl.curMatch.question2.q.idQ != "--"
            && OnlineGameControl.curMatch.question3.q.idQ != "--"
            && OnlineGameControl.curMatch.question4.q.idQ != "--"
            && OnlineGameControl.curMatch.question5.q.idQ != "--") {
            // The gem value is copied into OnlineGameControl before the save request is sent.
            OnlineGameControl.gem = coiGem.GemOnFun;
            ShowWait = true;
            timewait = 0;
            startGameSave (OnlineGameControl.curMatch.idm);
        }
    }
    //*****************************************************************Online-Save-Game
    public void startGameSave (string idm)
    {
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("IDM", idm);
        js.AddField ("CHK", encrypt ("V3<y" + idm + OnlineGameControl.username + "7O0e"));
        socket.Emit ("DtSvGm", js);
    }
    //*************************************************************Online_Gem
    public void updateGem (int gem)
    {
        UpdateGui (10);
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("GM", gem);
        js.AddField ("CHK", encrypt ("Bs6a" + gem.ToString () + OnlineGameControl.username + "x<6Q"));
        socket.Emit ("UpGmM", js);
    }
    //*************************************************************Online
    string getTimeString (float t)
    {
        string str = "";
        string str2;

        // Under a minute the minutes part is always "00", and the seconds are zero-padded when
        // below 10.
        if (t < 60) {
            str2 = "";
            if (t - (int) t > 0) {
                str2 = string.Format ("{0:0.##}", t);
            } else {
                str2 = ((int) t).ToString ();
            }

            if (t < 10)
                str = "0" + str2;
            else
                str = str2;
            return "00:" + str;

        }
        //Calculate value minute and second 
        int minutes = (int) (t / 60);
        // seconds is truncated from the remainder; the fraction is added back below only when t is
        // not a whole number.
        int seconds = (int) (t % 60);
        string str3 = "";
        if (t - (int) t > 0) {
            str3 = string.Format ("{0:0.##}", (t - (int) t) + seconds);
        } else {
            str3 = seconds.ToString ();
        }

        if (seconds < 10)
            str = "0" + str3;
        else
            str = str3;
        // Minutes are padded to two digits only below 10, so 600 seconds or more gives "10:00" and
        // up with no cap.
        if (minutes < 10)
            return "0" + minutes.ToString () + ":" + str;
        else
            return minutes.ToString () + ":" + str;
    }
    /// <summary>
    /// Must be started with StartCoroutine. After 30 seconds, if startConnect is still set, it
    /// clears checkError and checkRelod; it does not stop or retry anything itself.
    /// </summary>
    IEnumerator connectTimeout ()
    {
        yield return new WaitForSeconds (30);
        if (startConnect) {
            checkError = false;
            checkRelod = 0;
        }
    }
    /// <summary>
    /// Sends my answer ST to a friend request from username2. state is part of both the payload and
    /// CHK, so both must use the same number.
    /// </summary>
    public void replayRquestFreind (string username2, int state)
    {
        // The guard skips the click sound when fewer than three sounds are assigned.
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("US", username2);
        js.AddField ("ST", state);
        js.AddField ("CHK", encrypt
                ("9u<d" + username2 + state.ToString () + OnlineGameControl.username + "x5qp"));
        socket.Emit ("ReqFrAcN", js);
        ShowWait = true;
        timewait = 0;
    }
    /// <summary>
    /// usernameInfo is stored before any check, so it is set even when nothing is sent, and
    /// sendRequestFreind2 reads it later.
    /// </summary>
    public void sendRequestFreind (string username2)
    {
        OnlineGameControl.usernameInfo = username2;
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        // Nothing is sent, and no message is shown, if username2 is already a friend, has a
        // pending request in either direction, or is blocked.
        if (!(OnlineGameControl.Freinds.ContainsKey (username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey (username2))) {
            // The limit uses ">", so the combined count of incoming and outgoing requests may
            // reach limitReqFreind and still send. For example, with a limit of 10, 6 incoming
            // plus 5 outgoing makes 11, which is blocked. VIP users bypass the limit.
            if (!OnlineGameControl.haveVip && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind) {
                // videoSelect records which entry point hit the limit: 3 here, 4 for
                // sendRequestFreind2 and 5 for sendRequestFreind3.
                videoSelect = 3;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit("ReqFr", js);
        }
    }

    /// <summary>
    /// Same as the single-argument version, except that videoPlay true skips the request limit
    /// while all relation checks still apply.
    /// </summary>
    public void sendRequestFreind(string username2, bool videoPlay)
    {
        OnlineGameControl.usernameInfo = username2;
        if (allSounds.Length > 2)
            allSounds[2].Play();
        if (!(OnlineGameControl.Freinds.ContainsKey(username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey(username2)))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind)
            {
                videoSelect = 3;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit("ReqFr", js);
        }
    }

    /// <summary>
    /// Sends to the user saved in usernameInfo and emits ReqFr2 instead of ReqFr, so usernameInfo
    /// must be set before this runs.
    /// </summary>
    public void sendRequestFreind2 ()
    {
        string username2 = OnlineGameControl.usernameInfo;
        if (!(OnlineGameControl.Freinds.ContainsKey (username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey (username2))) {
            if (!OnlineGameControl.haveVip && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind) {
                videoSelect = 4;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit ("ReqFr2", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// videoPlay true skips only the request limit; the other checks and the ReqFr2 event are
    /// unchanged.
    /// </summary>
    public void sendRequestFreind2(bool videoPlay)
    {
        string username2 = OnlineGameControl.usernameInfo;
        if (!(OnlineGameControl.Freinds.ContainsKey(username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey(username2)))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind)
            {
                videoSelect = 4;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit("ReqFr2", js);
            ShowWait = true;
            timewait = 0;
        }
    }

    /// <summary>
    /// Targets the current match opponent. It also refuses when avatarP2 is "0", and emits ReqFr2
    /// with the same CHK layout as the other friend-request senders.
    /// </summary>
    public void sendRequestFreind3 ()
    {
        string username2 = OnlineGameControl.curMatch.usernameP2;
        if (OnlineGameControl.curMatch.avatarP2 != "0"
            && !(OnlineGameControl.Freinds.ContainsKey (username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey (username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey (username2))) {
            if (!OnlineGameControl.haveVip && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind) {
                videoSelect = 5;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit ("ReqFr2", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// Opponent variant in which videoPlay true lifts only the request limit.
    /// </summary>
    public void sendRequestFreind3(bool videoPlay)
    {
        string username2 = OnlineGameControl.curMatch.usernameP2;
        if (OnlineGameControl.curMatch.avatarP2 != "0"
            && !(OnlineGameControl.Freinds.ContainsKey(username2))
            && !(OnlineGameControl.reqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.myreqFreinds.ContainsKey(username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey(username2)))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.reqFreinds.Count + OnlineGameControl.myreqFreinds.Count > OnlineGameControl.limitReqFreind)
            {
                videoSelect = 5;
                limitMessageFreind.SetActive(true);
                return;
            }
            timewait = 0;
            ShowWait = true;
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt
                    ("T4>g" + username2 + OnlineGameControl.username + "N6s2"));
            socket.Emit("ReqFr2", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// Emits DelReqFr for username2 without checking the local request dictionaries first.
    /// </summary>
    public void removeRequestFreind (string username2)
    {
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("US", username2);
        js.AddField ("CHK", encrypt ("H>6p" + username2 + OnlineGameControl.username + "5Ali"));
        socket.Emit ("DelReqFr", js);
        ShowWait = true;
        timewait = 0;
    }
    /// <summary>
    /// Emits DelFrid for username2, with no local check that username2 is a friend.
    /// </summary>
    public void removeFreind (string username2)
    {
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("US", username2);
        js.AddField ("CHK", encrypt ("Wv<9" + username2 + OnlineGameControl.username + "8<Iz"));
        socket.Emit ("DelFrid", js);
        ShowWait = true;
        timewait = 0;
    }
    /// <summary>
    /// Emits BlckFrid; the local blockFreinds dictionary is not changed here.
    /// </summary>
    public void blockFreind (string username2)
    {
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("US", username2);
        js.AddField ("CHK", encrypt ("mJ36" + username2 + OnlineGameControl.username + "h>T6"));
        socket.Emit ("BlckFrid", js);
        ShowWait = true;
        timewait = 0;
    }
    /// <summary>
    /// Emits unBlck for username2 with its own CHK prefix and suffix.
    /// </summary>
    public void unblockFreind (string username2)
    {
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
        js.AddField ("US", username2);
        js.AddField ("CHK", encrypt ("S8<f" + username2 + OnlineGameControl.username + "Py3s"));
        socket.Emit ("unBlck", js);
        ShowWait = true;
        timewait = 0;
    }
    /// <summary>
    /// Returns true if any match in OnlineGameControl.Matches has done other than 1 and username2
    /// as player 2. An empty dictionary gives false.
    /// </summary>
    bool checkGameRunning (string username2)
    {
        bool k = false;
        foreach (KeyValuePair<string, Match> match in OnlineGameControl.Matches) {
            Match m = OnlineGameControl.Matches[match.Key];
            if (m.done != 1) {
                if (m.usernameP2 == username2) {
                    k = true;
                    break;
                }

            }
        }
        return k;
    }
    public void requestMatchSend (string username2)
    {
        OnlineGameControl.usernameInfo = username2;
        if (allSounds.Length > 2)
            allSounds[2].Play ();

        if (checkGameRunning (username2)){
            jo.Call ("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
        }
        if (!OnlineGameControl.myreqMatch.ContainsKey (username2)) {
            // Same ">" limit rule as friend requests, applied to incoming plus outgoing match
            // requests against limitReqMatch; videoSelect 6 marks this entry point.
            if (!OnlineGameControl.haveVip && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch) {
                videoSelect = 6;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
            js.AddField ("US", username2);
            js.AddField ("CHK", encrypt ("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit ("ReqMt", js);
            ShowWait = true;
            timewait = 0;
        }else
        jo.Call("makeToast","خطا! قبلا! درخواست بازی دادی.");
    }

    /// <summary>
    /// Same as requestMatchSend except that videoPlay true skips only the match request limit.
    /// </summary>
    public void requestMatchSend(string username2,bool videoPlay)
    {
        OnlineGameControl.usernameInfo = username2;
        if (allSounds.Length > 2)
            allSounds[2].Play();

        if (checkGameRunning(username2))
        {
            jo.Call("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
        }
        if (!OnlineGameControl.myreqMatch.ContainsKey(username2))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch)
            {
                videoSelect = 6;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit("ReqMt", js);
            ShowWait = true;
            timewait = 0;
        }
        else
            jo.Call("makeToast", "خطا! قبلا! درخواست بازی دادی.");
    }

    /// <summary>
    /// Reads the target from usernameInfo and emits ReqMt2. Here a pending request in either
    /// direction, or a block, silently skips sending, with no toast.
    /// </summary>
    public void requestMatchSend2 ()
    {
        string username2 = OnlineGameControl.usernameInfo;
        if (checkGameRunning (username2)){
            jo.Call ("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
        }
        if (!(OnlineGameControl.myreqMatch.ContainsKey (username2))
            && !(OnlineGameControl.requestMatch.ContainsKey (username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey (username2))) {
            if (!OnlineGameControl.haveVip && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch) {
                videoSelect = 7;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
            js.AddField ("US", username2);
            js.AddField ("CHK", encrypt ("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit ("ReqMt2", js);
            ShowWait = true;
            timewait = 0;
        }
    }

    /// <summary>
    /// videoPlay true skips only the limit; videoSelect 7 marks this entry point.
    /// </summary>
    public void requestMatchSend2(bool videoPlay)
    {
        string username2 = OnlineGameControl.usernameInfo;
        if (checkGameRunning(username2))
        {
            jo.Call("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
        }
        if (!(OnlineGameControl.myreqMatch.ContainsKey(username2))
            && !(OnlineGameControl.requestMatch.ContainsKey(username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey(username2)))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch)
            {
                videoSelect = 7;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit("ReqMt2", js);
            ShowWait = true;
            timewait = 0;
        }
    }

    /// <summary>
    /// Targets the current match opponent and emits ReqMt3; videoSelect 8 marks the limit case.
    /// </summary>
    public void requestMatchSend3 ()
    {
        string username2 = OnlineGameControl.curMatch.usernameP2;
        if (checkGameRunning (username2)){
            jo.Call ("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
	}
        if (!(OnlineGameControl.myreqMatch.ContainsKey (username2))
            && !(OnlineGameControl.requestMatch.ContainsKey (username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey (username2))) {
            if (!OnlineGameControl.haveVip && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch) {
                videoSelect = 8;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
            js.AddField ("US", username2);
            js.AddField ("CHK", encrypt ("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit ("ReqMt3", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// Opponent variant; videoPlay true skips only the request limit.
    /// </summary>
    public void requestMatchSend3(bool videoPlay)
    {
        string username2 = OnlineGameControl.curMatch.usernameP2;
        if (checkGameRunning(username2))
        {
            jo.Call("makeToast", "خطا! بازی ناتمام با" + username2 + " داری");
            return;
        }
        if (!(OnlineGameControl.myreqMatch.ContainsKey(username2))
            && !(OnlineGameControl.requestMatch.ContainsKey(username2))
            && !(OnlineGameControl.blockFreinds.ContainsKey(username2)))
        {
            if (!OnlineGameControl.haveVip && !videoPlay && OnlineGameControl.requestMatch.Count + OnlineGameControl.myreqMatch.Count > OnlineGameControl.limitReqMatch)
            {
                videoSelect = 8;
                limitMessageMatch.SetActive(true);
                return;
            }
            JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
            js.AddField("US", username2);
            js.AddField("CHK", encrypt("B<5y" + username2 + OnlineGameControl.username + "U7vS"));
            socket.Emit("ReqMt3", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// s of 2 removes the opponent from the incoming requestMatch and s of 3 from my outgoing
    /// myreqMatch, refreshing through actionMatch only if an entry was removed. The reply is sent
    /// for every s, even when no entry existed.
    /// </summary>
    public void requestAckFromMatch (int s)
    {
        string username2 = OnlineGameControl.curMatch.usernameP2;
        if (s == 2) {
            if (OnlineGameControl.requestMatch.ContainsKey (username2)) {
                OnlineGameControl.requestMatch.Remove (username2);
                actionMatch ();
            }
        } else if (s == 3) {
            if (OnlineGameControl.myreqMatch.ContainsKey (username2)) {
                OnlineGameControl.myreqMatch.Remove (username2);
                actionMatch ();
            }
        }
        requestMatchAck (username2, s);

    }
    /// <summary>
    /// Accepting (s of 1) needs at least 100 coins: 99 coins is refused with a toast, and the
    /// free-coin video panel opens when its timer is at or below zero. Any other s is sent
    /// regardless of coins.
    /// </summary>
    public void requestMatchAck (string username2, int s)
    {
        if (allSounds.Length > 2)
            allSounds[2].Play ();
        if (s == 1 && OnlineGameControl.coin < 100) {
            jo.Call ("makeToast", "سکه نداری!");
            if (OnlineGameControl.timecoinVideo <= 0) // Free-Coin-Timer-Video
                coinFreeVideo.SetActive (true);

            return;
        } else {
            JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
            js.AddField ("US", username2);
            js.AddField ("ST", s);
            js.AddField ("CHK", encrypt ("8Kh3" + username2 + s.ToString () + OnlineGameControl.username + ">6vO"));
            socket.Emit ("stReqMt", js);
            ShowWait = true;
            timewait = 0;
        }
    }
    /// <summary>
    /// Requires at least 3 characters, counted as UTF-16 chars of the raw input; shorter text only
    /// shows a toast and nothing is emitted.
    /// </summary>
    public void searchUserForFreind (InputField userSS)
    {
        if (userSS.text.Length >= 3) {
            JSONObject js = new JSONObject (JSONObject.Type.OBJECT);
            js.AddField ("US", userSS.text);
            js.AddField ("CHK", encrypt ("Y<5e" + userSS.text + OnlineGameControl.username + "Nt25"));
            socket.Emit ("SrchUsFr", js);
            ShowWait = true;
            timewait = 0;
        } else
            jo.Call ("makeToast", "نام کاربری وارد شده باید حداقل 3 حرف داشته باشد.");
    }
    //*********************************************************************************GUi
    public void go2newRequestFreind ()
    {
        if (newReq > 0) {
            OnlineGameControl.lastRequestfr = lastnewReq;
            coiGem.saveUserDataOnline ();
        }
        newReq = 0;
        UpdateGui (6);
        gameObject.GetComponent<FriendsManager> ().ReadFriends (1);
    }
    /// <summary>
    /// Mirrors go2newRequestFreind for match requests: it saves lastnewmtchReq when there are new
    /// ones, opens GUI state 8 and reads the requests through ReqMatchManager on the same
    /// GameObject.
    /// </summary>
    public void go2RequestMatch ()
    {
        if (newReqmatch > 0) {
            OnlineGameControl.lastRequestmtch = lastnewmtchReq;
            coiGem.saveUserDataOnline ();
        }
        newReqmatch = 0;
        UpdateGui (8);
        gameObject.GetComponent<ReqMatchManager> ().ReadRequests (0);

    }

    /// <summary>
    /// Decrypts a Base64 string with AES-CBC, using the ASCII bytes of keyString and ivString.
    /// Invalid Base64 throws FormatException, and a wrong key, IV or padding throws
    /// CryptographicException.
    /// </summary>
    static string decrypt (string toDecrypt)
    {
        Byte[] key = Encoding.ASCII.GetBytes (keyString);
        Byte[] iv = Encoding.ASCII.GetBytes (ivString);
        var rijndaelManaged =
            new RijndaelManaged {
                Key = key,
                IV = iv,
                Mode = CipherMode.CBC
            };
        using (rijndaelManaged) {
            // Setting BlockSize and KeySize resets the IV and Key properties. The decryptor below
            // is built from key and iv passed directly, so those bytes are what it uses.
            rijndaelManaged.BlockSize = 128;
            rijndaelManaged.KeySize = 256;

            using (var memoryStream = new MemoryStream (Convert.FromBase64String (toDecrypt))) {
                using (var cryptoStream = new CryptoStream (memoryStream, rijndaelManaged.CreateDecryptor (key,
                        iv),
                        CryptoStreamMode.Read)) {
                    // StreamReader decodes the plaintext as UTF-8 unless a byte-order mark says
                    // otherwise.
                    return new StreamReader (cryptoStream).ReadToEnd ();
                }
            }
        }
    }
}

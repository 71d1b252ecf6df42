/*
 * Dispatches one SocketIOEvent on the text of its "log" field and turns each kind of reply into
 * changes to the static OnlineGameControl session state, the coiGem saved fields and the menu's UI
 * objects. Most cases read named string fields from e.data and parse them with int, long or float
 * parsing; lists arrive packed into one string, with records split by '<', '@', '#' or '[' and
 * fields by '>', ':' or '^'. The "connected" case comes first in a session: it stores server
 * settings and then either shows the first menu, sends a "logusr" login, or reconnects. The login
 * replies (OKRG, OKRG2, OKRGUs, oklog) set oneConnected and load the profile, and oklog also
 * rebuilds matches, friends and requests. Later cases keep those same dictionaries and the current
 * match in step, and most of them persist through coiGem.saveUserDataOnline and redraw through
 * UpdateGui, showMatch or the FriendsManager, MatchManager and RankManager components.
 */
using UnityEngine;
using SocketIO;
using System;
using UnityEngine.SceneManagement;
using TriviaQuizGame;
using TriviaQuizGame.Types;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Runtime.InteropServices;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Firebase.Analytics;
/// <summary>
/// menuOnline class.
/// </summary>
public partial class MenuOnline : MonoBehaviour { 

    /// <summary>
    /// Handles every "log" reply in one switch with no default branch, so an unknown log value
    /// changes nothing. Fields are parsed with int.Parse, long.Parse and float.Parse, which throw
    /// on text that is not a number; outside the try block in the oklog case such an exception
    /// leaves this method and stops the rest of that case, so every step after the failing field is
    /// skipped. Many cases first set ShowWaitno to true, then update state, then save, then redraw.
    /// </summary>
    private void OnLogServer(SocketIOEvent e)
    {
        // Scratch list for one dictionary row at a time. Every case that stores a row assigns a
        // fresh list before filling it or right after storing it, so each stored row is its own
        // List and a later Add never lands in a row that is already inside a dictionary.
        List<string> arrMy = new List<string>();
        // The value of "log" picks the case below; the payload fields each case reads differ from
        // case to case, so a field name used in one case says nothing about another.
        String log = e.data["log"].str;
        switch (log)
        {
            // First reply after the socket opens. Server settings, daily rank rewards and server
            // time are stored before the version check, so they are in place even when the update
            // prompt stops the flow further down.
            case "connected":
                startConnect = false;
                // NT3, NT4 and NT5 are read the same way: a parsed value of exactly 1 sets the
                // matching native flag to true, and any other number sets it to false.
                if ( int.Parse(e.data["NT3"].str)==1)
                {
                    OnlineGameControl.native3adivery = true;
                }
                else
                {
                    OnlineGameControl.native3adivery = false;
                }
                if (int.Parse(e.data["NT4"].str) == 1)
                {
                    OnlineGameControl.native4adivery = true;
                }
                else
                {
                    OnlineGameControl.native4adivery = false;
                }
                if (int.Parse(e.data["NT5"].str) == 1)
                {
                    OnlineGameControl.native5adivery = true;
                }
                else
                {
                    OnlineGameControl.native5adivery = false;
                }
                // Server-side version number; it is compared with the local ver field below to
                // decide whether this build may continue.
                int version = int.Parse(e.data["VR"].str);
                OnlineGameControl.dailyRank1 = int.Parse(e.data["R1"].str);
                OnlineGameControl.dailyRank2 = int.Parse(e.data["R2"].str);
                OnlineGameControl.dailyRank3 = int.Parse(e.data["R3"].str);
                // Server time as a long; oklog and the friend and request lists compare VIP expiry
                // values against it, so it has to be set here before those replies arrive.
                OnlineGameControl.timeServer = long.Parse(e.data["TS"].str);
                // Six labels take three values: slots 0 to 2 and slots 3 to 5 both show R1, R2 and
                // R3 in that order, so the two groups always display the same amounts.
                dailyAwardCoin[0].text = e.data["R1"].str;
                dailyAwardCoin[1].text = e.data["R2"].str;
                dailyAwardCoin[2].text = e.data["R3"].str;
                dailyAwardCoin[3].text = e.data["R1"].str;
                dailyAwardCoin[4].text = e.data["R2"].str;
                dailyAwardCoin[5].text = e.data["R3"].str;

                // Resets the running clock that OKVD adds video wait times to, so wait deadlines
                // set later in this session are measured from this point.
                OnlineGameControl.timeRunning = 0f;
                // When the local ver is lower than the server's VR the update object is shown and
                // the method returns at once, so neither the SV check nor any login is attempted.
                // Example: ver 12 and VR "13" gives the update prompt; ver 13 and VR "13" goes on.
                if (ver < version)
                {
                    must_update_object.SetActive(true);
                
                    return;
                }

                // An SV value of 0 turns off reconnecting, shows a toast and starts the
                // refreshScene coroutine instead of logging in; every other value goes on to the
                // login branch.
                if (int.Parse(e.data["SV"].str) == 0)
                {

                    allowReconnect = false;
                    jo.Call("makeToast", "سرور در حال بروز رسانی! لطفاً منتظر بمانید.");
                    StartCoroutine(this.refreshScene());
                }
                else
                {
      
                    // If either of these two files in persistentDataPath is missing, no automatic
                    // login is tried: the wait object is hidden and the first menu is shown so the
                    // user can sign in by hand.
                    if (!File.Exists(Application.persistentDataPath + "/.[dufv6p^#9o=XZ=#%(_.dat") || !File.Exists(Application.persistentDataPath + "/.[dufw6p^#9o=XZ=#%(_.dat"))
                    {
                        wait_object.SetActive(false);
                        firstmenuObj.SetActive(true);
                    }
                    else
                    {
                     
                        // oneConnected is set true by every successful login case in this method,
                        // so once a login has succeeded in this run a later "connected" goes
                        // through reConnectServer instead of sending a new login.
                        if (oneConnected)
                        {
                            this.reConnectServer();
                        }
                        else
                        {
                            // Credentials come from the values kept in coiGem; the successful
                            // login cases write the same values back, so they persist from one run
                            // to the next.
                            username = coiGem.usernameFun;
                            password = coiGem.passwordFun;
                            JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);

                            jsonObject.AddField("US", username);
                            jsonObject.AddField("PW", password);

                            // CHK carries the result of encrypt applied to the username and
                            // password with fixed text added before and after, sent beside the
                            // plain US and PW fields in the "logusr" event.
                            jsonObject.AddField("CHK", encrypt("r3M<" + username + password + "YO0t"));
                            socket.Emit("logusr",jsonObject);
                        }
                    }
                    }
                break;
            
         
            
            // repU and repE report a rejected registration and show message 13 or 14; message 14
            // is also used by ntUOSEM further down.
            case "repU":
                ShowWaitno = true;
                showMessage(13);
                break;
            case "repE":
                ShowWaitno = true;
                showMessage(14);
                break;
            case "erReg":
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! لطفاً دوباره تلاش کنید.");
                break;
            // Closes the socket after showing the multi-login panel, so no further events arrive
            // on this connection until a new one is opened.
            case "logbfr":
                ShowWaitno = true;
                multiloginMessageObj.SetActive(true);
                socket.Close();
                break;

            case "logban":
                ShowWaitno = true;
                bannedMessageObj.SetActive(true);
                break;
            // Registration success. username and password are the fields filled before the
            // registration request, and they are now copied into OnlineGameControl and coiGem so
            // the next "connected" can log in with them.
            case "OKRG":

                //userreg
                ShowWaitno = true;
                // Marks the session as logged in and clears the error state; OKRG2, OKRGUs and
                // oklog reset the same three fields.
                oneConnected = true;
                typeError = 0;
                checkError = false;
                OnlineGameControl.username = username;
                coiGem.usernameFun = username;
                coiGem.passwordFun = password;

                // Friend and match request limits and the four ad settings are all parsed as int;
                // OKRGUs and oklog read the same field names.
                OnlineGameControl.limitReqFreind = int.Parse(e.data["LMF"].str);
                OnlineGameControl.limitReqMatch = int.Parse(e.data["LMM"].str);
                OnlineGameControl.videoAds = int.Parse(e.data["VAD"].str);
                OnlineGameControl.nativeAds = int.Parse(e.data["NAD"].str);
                OnlineGameControl.fullBanner = int.Parse(e.data["FAD"].str);
                OnlineGameControl.standardBanner = int.Parse(e.data["SAD"].str);

                OnlineGameControl.gemVideo = int.Parse(e.data["GMV"].str);
                OnlineGameControl.coinVideo = int.Parse(e.data["COV"].str);
                // The VIP prices are kept as raw strings and are not parsed.
                OnlineGameControl.vipGem = e.data["GVP"].str;
                OnlineGameControl.vipCoin = e.data["CVP"].str;

                // The online gem count is mirrored into coiGem.GemOnFun so the saved copy matches;
                // coin is stored only in OnlineGameControl here.
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                //buy
                foreach (string strSelected in e.data["BU"].str.Split(new char[] { '<' }))
                {

                    // BU is a '<'-separated list of "id>count>money" entries. Example:
                    // "p1>2>500<p2>0>0" gives two buyItem records, p1 with count 2 and money 500,
                    // and p2 with zeros. An id already in allBuy is overwritten and a new one is
                    // added; ids missing from BU stay as they were.
                    string[] nameBuyArr = strSelected.Split(new char[] { '>' });
                    buyItem nameBuy = new buyItem();
                    nameBuy.idBuy = nameBuyArr[0];
                    nameBuy.countBuy = int.Parse(nameBuyArr[1]);
                    nameBuy.mony = int.Parse(nameBuyArr[2]);

                    if (OnlineGameControl.allBuy.ContainsKey(nameBuyArr[0]))
                    {
                        OnlineGameControl.allBuy[nameBuyArr[0]] = nameBuy;
                    }
                    else
                    {

                        OnlineGameControl.allBuy.Add(nameBuyArr[0], nameBuy);
                    }
                }
                //offer
                if (e.data["OFFCO"].str != "none")
                {
                    // OFFCO is either "none" or four '>' fields: the first three are run through
                    // faConvert3 into offer labels 0 to 2, and the fourth is the offer time.
                    // Example: "a>b>c>3600" sets coinOfferTime to 3600. coinOffer is only ever set
                    // true in this method, never cleared.
                    string[] strSelected = e.data["OFFCO"].str.Split(new char[] { '>' });
                    coinOffer = true;
                    coinOfferTime = float.Parse(strSelected[3]);
                    offerText[0].text = strSelected[0].faConvert3();
                    offerText[1].text = strSelected[1].faConvert3();
                    offerText[2].text = strSelected[2].faConvert3();

                }
                if (e.data["OFFG"].str != "none")
                {
                    // Gem offer, same four-field layout as the coin offer, shown in labels 3 to 5.
                    string[] strSelected = e.data["OFFG"].str.Split(new char[] { '>' });
                    gemOffer = true;
                    gemOfferTime = float.Parse(strSelected[3]);
                    offerText[3].text = strSelected[0].faConvert3();
                    offerText[4].text = strSelected[1].faConvert3();
                    offerText[5].text = strSelected[2].faConvert3();
                }
                if (e.data["OFFV"].str != "none")
                {
                    // VIP offer, same four-field layout, shown in labels 6 to 8.
                    string[] strSelected = e.data["OFFV"].str.Split(new char[] { '>' });
                    vipOffer = true;
                    vipOfferTime = float.Parse(strSelected[3]);
                    offerText[6].text = strSelected[0].faConvert3();
                    offerText[7].text = strSelected[1].faConvert3();
                    offerText[8].text = strSelected[2].faConvert3();
                }
                if (e.data["OFFCU"].str != "none")
                {
                    // Custom offer with six '>' fields: fields 0 to 4 go into labels 9 to 13 and
                    // field 5 is the offer time. Fields 1, 2 and 3, when not "0", switch on
                    // children 1, 2 and 0 of the last child of fixUIObject[5]; note the
                    // field-to-child order. Children are only switched on here, never off.
                    string[] strSelected = e.data["OFFCU"].str.Split(new char[] { '>' });
                    customOffer = true;
                    customTime = float.Parse(strSelected[5]);
                    offerText[9].text = strSelected[0].faConvert3();
                    offerText[10].text = strSelected[1].faConvert3();
                    if (strSelected[1] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(1).gameObject.SetActive(true);
                    }
                    offerText[11].text = strSelected[2].faConvert3();
                    if (strSelected[2] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(2).gameObject.SetActive(true);
                    }

                    offerText[12].text = strSelected[3].faConvert3();
                    if (strSelected[3] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(0).gameObject.SetActive(true);
                    }

                    offerText[13].text = strSelected[4].faConvert3();
                }



                // Hides the entry panels, saves the online data, redraws with UpdateGui(0), sends
                // an offline backup with "no", then shows the standard banner and native ads. This
                // case does not check haveVip before showing ads.
                reglogPannel.SetActive(false);
                firstmenuObj.SetActive(false);
                waitDisconnect.SetActive(false);
                coiGem.saveUserDataOnline();
                UpdateGui(0);
                //backUp
                backupOfflineData("no");

                this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                this.gameObject.GetComponent<AdsOnline>().nativeShow();
                break;

            // Second-step registration. typeUser becomes 1 and the email comes from the email
            // field filled before the request, not from the payload. No limits, balances,
            // purchases or offers are read and no ads are shown; the redraw uses UpdateGui(13).
            case "OKRG2":
                //userreg
                ShowWaitno = true;
                oneConnected = true;
                typeError = 0;
                checkError = false;
                OnlineGameControl.typeUser = 1;
                OnlineGameControl.email = email;
                OnlineGameControl.username = username;
                coiGem.usernameFun = username;
                coiGem.passwordFun = password;
                reg2Pannel.SetActive(false);
                firstmenuObj.SetActive(false);
                waitDisconnect.SetActive(false);
                coiGem.saveUserDataOnline();
                UpdateGui(13);

                break;
            // Login to an existing account reached through the registration path. typeUser becomes
            // 2, and the username and password are taken from the payload, the password passed
            // through decrypt, instead of from the local fields.
            case "OKRGUs":
                //userExist
                ShowWaitno = true;
                oneConnected = true;
                typeError = 0;
                checkError = false;
                OnlineGameControl.typeUser = 2;

                username = e.data["US"].str;
                // The stored password is the decrypted text; it is written into coiGem.passwordFun
                // next, which "connected" reads on a later start.
                password = decrypt( e.data["PW"].str);
                OnlineGameControl.username = username;
                coiGem.usernameFun = username;
                coiGem.passwordFun = password;
                OnlineGameControl.limitReqFreind = int.Parse(e.data["LMF"].str);
                OnlineGameControl.limitReqMatch = int.Parse(e.data["LMM"].str);
                OnlineGameControl.videoAds = int.Parse(e.data["VAD"].str);
                OnlineGameControl.nativeAds = int.Parse(e.data["NAD"].str);
                OnlineGameControl.fullBanner = int.Parse(e.data["FAD"].str);
                OnlineGameControl.standardBanner = int.Parse(e.data["SAD"].str);
                OnlineGameControl.gemVideo = int.Parse(e.data["GMV"].str);
                OnlineGameControl.coinVideo = int.Parse(e.data["COV"].str);
                OnlineGameControl.vipGem = e.data["GVP"].str;
                OnlineGameControl.vipCoin = e.data["CVP"].str;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                //buy
                foreach (string strSelected in e.data["BU"].str.Split(new char[] { '<' }))
                {

                    string[] nameBuyArr = strSelected.Split(new char[] { '>' });
                    buyItem nameBuy = new buyItem();
                    nameBuy.idBuy = nameBuyArr[0];
                    nameBuy.countBuy = int.Parse(nameBuyArr[1]);
                    nameBuy.mony = int.Parse(nameBuyArr[2]);

                    if (OnlineGameControl.allBuy.ContainsKey(nameBuyArr[0]))
                    {
                        OnlineGameControl.allBuy[nameBuyArr[0]] = nameBuy;
                    }
                    else
                    {

                        OnlineGameControl.allBuy.Add(nameBuyArr[0], nameBuy);
                    }
                }
                //offer
                if (e.data["OFFCO"].str != "none")
                {
                    // The four offer blocks below match those of OKRG field for field and label
                    // for label.
                    string[] strSelected = e.data["OFFCO"].str.Split(new char[] { '>' });
                    coinOffer = true;
                    coinOfferTime = float.Parse(strSelected[3]);
                    offerText[0].text = strSelected[0].faConvert3();
                    offerText[1].text = strSelected[1].faConvert3();
                    offerText[2].text = strSelected[2].faConvert3();

                }
                if (e.data["OFFG"].str != "none")
                {
                    string[] strSelected = e.data["OFFG"].str.Split(new char[] { '>' });
                    gemOffer = true;
                    gemOfferTime = float.Parse(strSelected[3]);
                    offerText[3].text = strSelected[0].faConvert3();
                    offerText[4].text = strSelected[1].faConvert3();
                    offerText[5].text = strSelected[2].faConvert3();
                }
                if (e.data["OFFV"].str != "none")
                {
                    string[] strSelected = e.data["OFFV"].str.Split(new char[] { '>' });
                    vipOffer = true;
                    vipOfferTime = float.Parse(strSelected[3]);
                    offerText[6].text = strSelected[0].faConvert3();
                    offerText[7].text = strSelected[1].faConvert3();
                    offerText[8].text = strSelected[2].faConvert3();
                }
                if (e.data["OFFCU"].str != "none")
                {
                    string[] strSelected = e.data["OFFCU"].str.Split(new char[] { '>' });
                    customOffer = true;
                    customTime = float.Parse(strSelected[5]);
                    offerText[9].text = strSelected[0].faConvert3();
                    offerText[10].text = strSelected[1].faConvert3();
                    if (strSelected[1] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(1).gameObject.SetActive(true);
                    }
                    offerText[11].text = strSelected[2].faConvert3();
                    if (strSelected[2] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(2).gameObject.SetActive(true);
                    }

                    offerText[12].text = strSelected[3].faConvert3();
                    if (strSelected[3] != "0")
                    {
                        fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(0).gameObject.SetActive(true);
                    }

                    offerText[13].text = strSelected[4].faConvert3();
                }



                // Same closing steps as OKRG: panels hidden, data saved, UpdateGui(0), an offline
                // backup with "no", then ads shown without a VIP check.
                firstmenuObj.SetActive(false);
                reglogPannel.SetActive(false);
                waitDisconnect.SetActive(false);
                coiGem.saveUserDataOnline();
                UpdateGui(0);
                //backUp
                backupOfflineData("no");

                this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                this.gameObject.GetComponent<AdsOnline>().nativeShow();
                break;
            // Login credentials not found: the wait object is hidden and the register/login panel
            // is shown again so the user can retry.
            case "nfusr":
                ShowWaitno = true;
                //not find user
                wait_object.SetActive(false);

                reglogPannel.SetActive(true);

                jo.Call("makeToast", "کاربری با این مشخصات پیدا نشد!");
                break;
            case "erChP":

                ShowWaitno = true;
                jo.Call("makeToast", "خطا! رمز تغییر نکرد.");
                break;
            // Password change accepted. password holds the new value set before the request, and
            // saving it keeps the stored login in step with the server.
            case "okChP":
                //okchangePass

                ShowWaitno = true;
                coiGem.passwordFun = password;
                coiGem.saveUserDataOnline();
                changepass_obj.SetActive(false); 
                showMessage(4);
                break;
            // Full login. Profile, balances, stats, avatars, ad settings and purchases are read
            // first; then VIP state and the award timer; then, inside a try block, offers,
            // matches, friends and requests. Only if that block finishes are the panels hidden and
            // the data saved.
            case "oklog":
                //userlogin
                ShowWaitno = true;
                waitDisconnect.SetActive(false);
                oneConnected = true;
                typeError = 0;
                checkError = false;
                coiGem.usernameFun = username;
                coiGem.passwordFun = password;

                OnlineGameControl.username = username;
                // TYU carries the account type as a number; OKRG2 and OKRGUs set the same field to
                // 1 and 2.
                OnlineGameControl.typeUser = int.Parse(e.data["TYU"].str);
                OnlineGameControl.email = e.data["EML"].str;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                // VIP expiry as a long, compared with timeServer further down: a value greater
                // than the server time means VIP is active.
                OnlineGameControl.vip = long.Parse(e.data["VIP"].str);
                OnlineGameControl.gameWin = int.Parse(e.data["GW"].str);
                OnlineGameControl.gameLoose = int.Parse(e.data["GL"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                // allavater
                OnlineGameControl.allAvatar = e.data["AAV"].str.Split(new char[] {':'});
                OnlineGameControl.vipGem = e.data["GVP"].str;
                OnlineGameControl.vipCoin = e.data["CVP"].str;
                OnlineGameControl.gemVideo = int.Parse(e.data["GMV"].str);
                OnlineGameControl.coinVideo = int.Parse(e.data["COV"].str);
                // Remaining wait before the next gem and coin reward videos; NCRnMtc and NCBuA
                // only offer free coins once timecoinVideo is at or below 0.
                OnlineGameControl.timegemVideo = float.Parse(e.data["GMVW"].str);
                OnlineGameControl.timecoinVideo = float.Parse(e.data["COVW"].str);
                OnlineGameControl.videoAds = int.Parse(e.data["VAD"].str);
                OnlineGameControl.nativeAds = int.Parse(e.data["NAD"].str);
                OnlineGameControl.fullBanner = int.Parse(e.data["FAD"].str);
                OnlineGameControl.standardBanner = int.Parse(e.data["SAD"].str);
                OnlineGameControl.trueQuestion = int.Parse(e.data["TQ"].str);
                OnlineGameControl.falseQuestion = int.Parse(e.data["FQ"].str);

                OnlineGameControl.limitReqFreind = int.Parse(e.data["LMF"].str);
                OnlineGameControl.limitReqMatch = int.Parse(e.data["LMM"].str);

                // Flags the rate prompt when the server-side RTE is below the local version.
                // Example: RTE "10" with ver 12 sets rateMessShow; RTE "12" leaves it unchanged,
                // since it is never cleared here.
                if(int.Parse(e.data["RTE"].str) < ver)
                {
                    rateMessShow = true;
                }

                // lastEvent is the highest event id seen so far; OKEV raises it and calls
                // updateLastEvent when newer ids arrive.
                OnlineGameControl.lastEvent = int.Parse(e.data["EV"].str);
                eventNew = int.Parse(e.data["EVN"].str);
                //buy
                foreach (string strSelected in e.data["BU"].str.Split(new char[] { '<' }))
                {

                    // Same BU layout and upsert into allBuy as in OKRG.
                    string[] nameBuyArr = strSelected.Split(new char[] { '>' });
                    buyItem nameBuy = new buyItem();
                    nameBuy.idBuy = nameBuyArr[0];
                    nameBuy.countBuy = int.Parse(nameBuyArr[1]);
                    nameBuy.mony = int.Parse(nameBuyArr[2]);

                    if (OnlineGameControl.allBuy.ContainsKey(nameBuyArr[0]))
                    {
                        OnlineGameControl.allBuy[nameBuyArr[0]] = nameBuy;
                    }
                    else
                    {

                        OnlineGameControl.allBuy.Add(nameBuyArr[0], nameBuy);
                    }
                }
                
                // With VIP active, haveVip is set, a VIP reward is shown if either CVIP or GVIP is
                // above 0, and every object in allAdsObjects is hidden. Without VIP, banner and
                // native ads are shown instead; haveVip is not set false here.
                if (OnlineGameControl.vip > OnlineGameControl.timeServer)
                {
                    OnlineGameControl.haveVip = true;

                    if((int.Parse(e.data["CVIP"].str) >0) || (int.Parse(e.data["GVIP"].str) > 0))
                    {
                        showVipReward(e.data["CVIP"].str, e.data["GVIP"].str);
                    }

                    for (int i = 0; i < allAdsObjects.Length; i++)
                    {
                        allAdsObjects[i].SetActive(false);
                    }
                }
                else
                {
                    this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                    this.gameObject.GetComponent<AdsOnline>().nativeShow();
                }

                // Avatar, state and city ids are stored as strings; okUOS and okUOSE replace state
                // and city later from their staged values.
                OnlineGameControl.IDAvatar = e.data["AV"].str;

                OnlineGameControl.IDState = e.data["OS"].str;
                OnlineGameControl.IDCity = e.data["CT"].str;

                // AWS is the remaining wait before the next award. getAwardid is reset to -1, and
                // the award button is disabled with the timer running while the wait is above 0,
                // or enabled otherwise. Example: "0" enables the button; "120" disables it and
                // sets timerAward.
                timeAward = float.Parse(e.data["AWS"].str);
                getAwardid = -1;
                if (timeAward > 0)
                {
                    awardButton.GetComponent<Button>().interactable=false;
                    timerAward = true;
                }
                else
                {
                    awardButton.GetComponent<Button>().interactable = true;
                }
                // Any exception in this block is caught and ignored, so a bad field stops the rest
                // of the block silently: later lists are not read, Matches may not be replaced,
                // and the wait object, the panels, the save and UpdateGui(0) at its end are all
                // skipped.
                try
                {
                    //offer
                    if (e.data["OFFCO"].str != "none")
                    {
                        // Same offer layouts as in OKRG; inside the try block, a parse failure
                        // here also skips every match and friend list that follows.
                        string[] strSelected = e.data["OFFCO"].str.Split(new char[] { '>' });
                        coinOffer = true;
                        coinOfferTime = float.Parse(strSelected[3]);
                        offerText[0].text = strSelected[0].faConvert3();
                        offerText[1].text = strSelected[1].faConvert3();
                        offerText[2].text = strSelected[2].faConvert3();

                    }
                    if (e.data["OFFG"].str != "none")
                    {
                        string[] strSelected = e.data["OFFG"].str.Split(new char[] { '>' });
                        gemOffer = true;
                        gemOfferTime = float.Parse(strSelected[3]);
                        offerText[3].text = strSelected[0].faConvert3();
                        offerText[4].text = strSelected[1].faConvert3();
                        offerText[5].text = strSelected[2].faConvert3();
                    }
                    if (e.data["OFFV"].str != "none")
                    {
                        string[] strSelected = e.data["OFFV"].str.Split(new char[] { '>' });
                        vipOffer = true;
                        vipOfferTime = float.Parse(strSelected[3]);
                        offerText[6].text = strSelected[0].faConvert3();
                        offerText[7].text = strSelected[1].faConvert3();
                        offerText[8].text = strSelected[2].faConvert3();
                    }
                    if (e.data["OFFCU"].str != "none")
                    {
                        string[] strSelected = e.data["OFFCU"].str.Split(new char[] { '>' });
                        customOffer = true;
                        customTime = float.Parse(strSelected[5]);
                        offerText[9].text = strSelected[0].faConvert3();
                        offerText[10].text = strSelected[1].faConvert3();
                        if (strSelected[1] != "0")
                        {
                            fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(1).gameObject.SetActive(true);
                        }
                        offerText[11].text = strSelected[2].faConvert3();
                        if (strSelected[2] != "0")
                        {
                            fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(2).gameObject.SetActive(true);
                        }

                        offerText[12].text = strSelected[3].faConvert3();
                        if (strSelected[3] != "0")
                        {
                            fixUIObject[5].transform.GetChild(fixUIObject[5].transform.childCount - 1).GetChild(0).gameObject.SetActive(true);
                        }

                        offerText[13].text = strSelected[4].faConvert3();
                    }

                    // Matches from MTED and MTCN are gathered into this new dictionary and then
                    // replace OnlineGameControl.Matches as a whole, so any match listed in neither
                    // string is dropped. Known matches keep their existing Match object and any
                    // fields that are not overwritten. An id listed twice makes Add throw, which
                    // the catch below absorbs.
                    Dictionary<string, Match> newData = new Dictionary<string, Match>();
                    if (e.data["MTED"].str != "none")
                    {
                        
                        // MTED is a '['-separated list of matches, each '@'-separated: [0] id, [1]
                        // done, [2] winner, [3] dtstartP1, [4] type, [5] last message time, [6]
                        // new message count, [7] player one block or "none", [8] player two block
                        // or "none".
                        foreach (string strSelected in e.data["MTED"].str.Split(new char[] { '[' }))
                        {
                       
                           string[] itemSelected = strSelected.Split(new char[] { '@' });

                            if (OnlineGameControl.Matches.ContainsKey(itemSelected[0]))
                            {
                                OnlineGameControl.Matches[itemSelected[0]].done = int.Parse(itemSelected[1]);
                                OnlineGameControl.Matches[itemSelected[0]].winner = itemSelected[2];
                                OnlineGameControl.Matches[itemSelected[0]].dtstartP1 = long.Parse(itemSelected[3]);
                                OnlineGameControl.Matches[itemSelected[0]].type = int.Parse(itemSelected[4]);
                                // The last message time only moves forward. Example: stored 1700
                                // with incoming 1650 stays 1700; incoming 1800 replaces it.
                                if (long.Parse(itemSelected[5]) > OnlineGameControl.Matches[itemSelected[0]].dtlastMessage)
                                {
                                    OnlineGameControl.Matches[itemSelected[0]].dtlastMessage = long.Parse(itemSelected[5]);
                                }
                                OnlineGameControl.Matches[itemSelected[0]].newMessage = int.Parse(itemSelected[6]);
                                // newMessage and newMessageD both start from the same server
                                // count; InInMs and OKChMs change them separately afterwards.
                                OnlineGameControl.Matches[itemSelected[0]].newMessageD = int.Parse(itemSelected[6]);
                                if (itemSelected[7] != "none")
                                {
                                    // Player one block, ':'-separated: [0] coinCalc, [1] cupCalc,
                                    // then [2] to [6] for questions one to five, each
                                    // "answer^time^coin". Example: "10:2:1^4.5^20:..." gives
                                    // coinCalc 10, cupCalc 2 and question one with answer 1, time
                                    // 4.5 and coin 20.
                                    string[] itemP1 = itemSelected[7].Split(new char[] { ':' });
                                    OnlineGameControl.Matches[itemSelected[0]].coinCalc = int.Parse(itemP1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].cupCalc = int.Parse(itemP1[1]);
                                    //Question1
                                    string[] itemQ1 = itemP1[2].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question1.answerP1 = int.Parse(itemQ1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question1.timeP1 = float.Parse(itemQ1[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question1.coinP1 = int.Parse(itemQ1[2]);
                                    //Question2
                                    itemQ1 = itemP1[3].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question2.answerP1 = int.Parse(itemQ1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question2.timeP1 = float.Parse(itemQ1[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question2.coinP1 = int.Parse(itemQ1[2]);
                                    //Question3
                                    itemQ1 = itemP1[4].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question3.answerP1 = int.Parse(itemQ1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question3.timeP1 = float.Parse(itemQ1[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question3.coinP1 = int.Parse(itemQ1[2]);
                                    //Question4
                                    itemQ1 = itemP1[5].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question4.answerP1 = int.Parse(itemQ1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question4.timeP1 = float.Parse(itemQ1[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question4.coinP1 = int.Parse(itemQ1[2]);
                                    //Question5
                                    itemQ1 = itemP1[6].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question5.answerP1 = int.Parse(itemQ1[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question5.timeP1 = float.Parse(itemQ1[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question5.coinP1 = int.Parse(itemQ1[2]);
                                }

                                // For a known match a "none" player two block leaves the old
                                // opponent data as it is; only new matches get the placeholder
                                // values further down.
                                if (itemSelected[8] != "none")
                                {
                                    // Player two block: same first seven fields as player one,
                                    // plus [7] username, [8] avatar and [9] a VIP flag where only
                                    // "1" means true.
                                    string[] itemP2 = itemSelected[8].Split(new char[] { ':' });
                                    OnlineGameControl.Matches[itemSelected[0]].usernameP2 = itemP2[7];
                                    OnlineGameControl.Matches[itemSelected[0]].avatarP2 = itemP2[8];
                                    if (itemP2[9] == "1")
                                    {
                                        OnlineGameControl.Matches[itemSelected[0]].vipP2 = true;
                                    }
                                    else
                                    {
                                        OnlineGameControl.Matches[itemSelected[0]].vipP2 = false;
                                    }

                                    OnlineGameControl.Matches[itemSelected[0]].coinCalcP2 = int.Parse(itemP2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].cupCalcP2 = int.Parse(itemP2[1]);
                                    //Question1
                                    string[] itemQ2 = itemP2[2].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question1.answerP2 = int.Parse(itemQ2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question1.timeP2 = float.Parse(itemQ2[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question1.coinP2 = int.Parse(itemQ2[2]);
                                    //Question2
                                    itemQ2 = itemP2[3].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question2.answerP2 = int.Parse(itemQ2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question2.timeP2 = float.Parse(itemQ2[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question2.coinP2 = int.Parse(itemQ2[2]);
                                    //Question3
                                    itemQ2 = itemP2[4].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question3.answerP2 = int.Parse(itemQ2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question3.timeP2 = float.Parse(itemQ2[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question3.coinP2 = int.Parse(itemQ2[2]);
                                    //Question4
                                    itemQ2 = itemP2[5].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question4.answerP2 = int.Parse(itemQ2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question4.timeP2 = float.Parse(itemQ2[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question4.coinP2 = int.Parse(itemQ2[2]);
                                    //Question5
                                    itemQ2 = itemP2[6].Split(new char[] { '^' });
                                    OnlineGameControl.Matches[itemSelected[0]].question5.answerP2 = int.Parse(itemQ2[0]);
                                    OnlineGameControl.Matches[itemSelected[0]].question5.timeP2 = float.Parse(itemQ2[1]);
                                    OnlineGameControl.Matches[itemSelected[0]].question5.coinP2 = int.Parse(itemQ2[2]);
                                    
                                }
                                // The existing Match object is added to newData, so references to
                                // it held elsewhere see these updates.
                                newData.Add(itemSelected[0], OnlineGameControl.Matches[itemSelected[0]]);
                            }
                            else
                            {
                                // A match id not yet known locally gets a new Match with every
                                // MTED field copied in.
                                Match match = new Match();
                                match.idm = itemSelected[0];
                                match.done = int.Parse(itemSelected[1]);
                                match.winner = itemSelected[2];
                                match.dtstartP1 = long.Parse(itemSelected[3]);
                                match.type = int.Parse(itemSelected[4]);
                                match.dtlastMessage = long.Parse(itemSelected[5]);
                                match.newMessage = int.Parse(itemSelected[6]);
                                match.newMessageD = int.Parse(itemSelected[6]);
                                
                                if (itemSelected[7] != "none")
                                {
                                    string[] itemP1 = itemSelected[7].Split(new char[] { ':' });
                                    match.coinCalc = int.Parse(itemP1[0]);
                                    match.cupCalc = int.Parse(itemP1[1]);
                                    //Question1
                                    string[] itemQ1 = itemP1[2].Split(new char[] { '^' });
                                    match.question1.answerP1 = int.Parse(itemQ1[0]);
                                    match.question1.timeP1 = float.Parse(itemQ1[1]);
                                    match.question1.coinP1 = int.Parse(itemQ1[2]);
                                    //Question2
                                    itemQ1 = itemP1[3].Split(new char[] { '^' });
                                    match.question2.answerP1 = int.Parse(itemQ1[0]);
                                    match.question2.timeP1 = float.Parse(itemQ1[1]);
                                    match.question2.coinP1 = int.Parse(itemQ1[2]);
                                    //Question3
                                    itemQ1 = itemP1[4].Split(new char[] { '^' });
                                    match.question3.answerP1 = int.Parse(itemQ1[0]);
                                    match.question3.timeP1 = float.Parse(itemQ1[1]);
                                    match.question3.coinP1 = int.Parse(itemQ1[2]);
                                    //Question4
                                    itemQ1 = itemP1[5].Split(new char[] { '^' });
                                    match.question4.answerP1 = int.Parse(itemQ1[0]);
                                    match.question4.timeP1 = float.Parse(itemQ1[1]);
                                    match.question4.coinP1 = int.Parse(itemQ1[2]);
                                    //Question5
                                    itemQ1 = itemP1[6].Split(new char[] { '^' });
                                    match.question5.answerP1 = int.Parse(itemQ1[0]);
                                    match.question5.timeP1 = float.Parse(itemQ1[1]);
                                    match.question5.coinP1 = int.Parse(itemQ1[2]);
                                }

                                if (itemSelected[8] != "none")
                                {
                                    string[] itemP2 = itemSelected[8].Split(new char[] { ':' });
                                    match.usernameP2 = itemP2[7];
                                    match.avatarP2 = itemP2[8];
                                    if (itemP2[9] == "1")
                                    {
                                        match.vipP2 = true;
                                    }
                                    else
                                    {
                                        match.vipP2 = false;
                                    }

                                    match.coinCalcP2 = int.Parse(itemP2[0]);
                                    match.cupCalcP2 = int.Parse(itemP2[1]);
                                    //Question1
                                    string[] itemQ2 = itemP2[2].Split(new char[] { '^' });
                                    match.question1.answerP2 = int.Parse(itemQ2[0]);
                                    match.question1.timeP2 = float.Parse(itemQ2[1]);
                                    match.question1.coinP2 = int.Parse(itemQ2[2]);
                                    //Question2
                                    itemQ2 = itemP2[3].Split(new char[] { '^' });
                                    match.question2.answerP2 = int.Parse(itemQ2[0]);
                                    match.question2.timeP2 = float.Parse(itemQ2[1]);
                                    match.question2.coinP2 = int.Parse(itemQ2[2]);
                                    //Question3
                                    itemQ2 = itemP2[4].Split(new char[] { '^' });
                                    match.question3.answerP2 = int.Parse(itemQ2[0]);
                                    match.question3.timeP2 = float.Parse(itemQ2[1]);
                                    match.question3.coinP2 = int.Parse(itemQ2[2]);
                                    //Question4
                                    itemQ2 = itemP2[5].Split(new char[] { '^' });
                                    match.question4.answerP2 = int.Parse(itemQ2[0]);
                                    match.question4.timeP2 = float.Parse(itemQ2[1]);
                                    match.question4.coinP2 = int.Parse(itemQ2[2]);
                                    //Question5
                                    itemQ2 = itemP2[6].Split(new char[] { '^' });
                                    match.question5.answerP2 = int.Parse(itemQ2[0]);
                                    match.question5.timeP2 = float.Parse(itemQ2[1]);
                                    match.question5.coinP2 = int.Parse(itemQ2[2]);

                                }
                                else
                                {
                                    // Without a player two block, the opponent gets a fixed
                                    // placeholder name, avatar "0", no VIP, zero coins, cups and
                                    // answers, and 60 for each question's time.
                                    match.usernameP2 = "حریف شانسی";
                                    match.avatarP2 = "0";
                                    match.vipP2 = false;

                                    match.coinCalcP2 = 0;
                                    match.cupCalcP2 = 0;
                                    //Question1
                                    match.question1.answerP2 = 0;
                                    match.question1.timeP2 = 60f;
                                    match.question1.coinP2 = 0;
                                    //Question2
                                    match.question2.answerP2 = 0;
                                    match.question2.timeP2 = 60f;
                                    match.question2.coinP2 = 0;
                                    //Question3
                                    match.question3.answerP2 = 0;
                                    match.question3.timeP2 = 60f;
                                    match.question3.coinP2 = 0;
                                    //Question4
                                    match.question4.answerP2 = 0;
                                    match.question4.timeP2 = 60f;
                                    match.question4.coinP2 = 0;
                                    //Question5
                                    match.question5.answerP2 = 0;
                                    match.question5.timeP2 = 60f;
                                    match.question5.coinP2 = 0;

                                }
                                newData.Add(itemSelected[0], match);
                            }
                        }
                    }

                    // MTCN is a '['-separated list of matches, each '@'-separated: [0] id, [1]
                    // opponent name, [2] opponent avatar, [3] VIP flag, [5] last message time, [6]
                    // new message count, [7] type, [8] player one block or "none", [10] dtstartP1.
                    // Fields [4] and [9] are not read.
                    if (e.data["MTCN"].str != "none")
                    {
                        foreach (string strSelected in e.data["MTCN"].str.Split(new char[] { '[' }))
                        {

                            string[] itemSelected = strSelected.Split(new char[] { '@' });
                            if (OnlineGameControl.Matches.ContainsKey(itemSelected[0]))
                            {

                                // For a known match only the opponent identity, the message time
                                // and the counters are refreshed; done, winner and question data
                                // are left as stored.
                                OnlineGameControl.Matches[itemSelected[0]].usernameP2 = itemSelected[1];
                                OnlineGameControl.Matches[itemSelected[0]].avatarP2 = itemSelected[2];
                                if (itemSelected[3] == "1")
                                {
                                    OnlineGameControl.Matches[itemSelected[0]].vipP2 = true;
                                }
                                else
                                {
                                    OnlineGameControl.Matches[itemSelected[0]].vipP2 = false;
                                }

                                if (long.Parse(itemSelected[5]) > OnlineGameControl.Matches[itemSelected[0]].dtlastMessage)
                                {
                                    OnlineGameControl.Matches[itemSelected[0]].dtlastMessage = long.Parse(itemSelected[5]);
                                }
                                OnlineGameControl.Matches[itemSelected[0]].newMessage = int.Parse(itemSelected[6]);
                                OnlineGameControl.Matches[itemSelected[0]].newMessageD = int.Parse(itemSelected[6]);

                                newData.Add(itemSelected[0], OnlineGameControl.Matches[itemSelected[0]]);
                            }
                            else
                            {
                                // A new match from MTCN starts with done 0 and an empty winner;
                                // done may still be raised to 3 by the player one block.
                                Match match = new Match();
                                match.idm = itemSelected[0];
                                match.done = 0;
                                match.winner = "";
                                match.dtstartP1 = long.Parse(itemSelected[10]);
                                match.type = int.Parse(itemSelected[7]);
                                match.dtlastMessage = long.Parse(itemSelected[5]);
                                match.newMessage = int.Parse(itemSelected[6]);
                                match.newMessageD = int.Parse(itemSelected[6]);
                                match.usernameP2 = itemSelected[1];
                                match.avatarP2 = itemSelected[2];
                                if (itemSelected[3] == "1")
                                {
                                    match.vipP2 = true;
                                }
                                else
                                {
                                    match.vipP2 = false;
                                }
                                if (itemSelected[8] != "none")
                                {
                                    // This player one block adds a fourth '^' field, the question
                                    // id, to each question, which is then used to find the
                                    // question text in questionDB.
                                    string[] itemP1 = itemSelected[8].Split(new char[] { ':' });
                                    match.coinCalc = int.Parse(itemP1[0]);
                                    match.cupCalc = int.Parse(itemP1[1]);
                                    //Question1
                                    string[] itemQ1 = itemP1[2].Split(new char[] { '^' });
                                    match.question1.answerP1 = int.Parse(itemQ1[0]);
                                    match.question1.timeP1 = float.Parse(itemQ1[1]);
                                    match.question1.coinP1 = int.Parse(itemQ1[2]);
                                    match.question1.idQ = itemQ1[3];
                                    //Question2
                                    itemQ1 = itemP1[3].Split(new char[] { '^' });
                                    match.question2.answerP1 = int.Parse(itemQ1[0]);
                                    match.question2.timeP1 = float.Parse(itemQ1[1]);
                                    match.question2.coinP1 = int.Parse(itemQ1[2]);
                                    match.question2.idQ = itemQ1[3];
                                    // A positive player one time on question two marks the match
                                    // with done = 3.
                                    if (float.Parse(itemQ1[1]) > 0)
                                    {
                                        match.done = 3;
                                    }
                                    //Question3
                                    itemQ1 = itemP1[4].Split(new char[] { '^' });
                                    match.question3.answerP1 = int.Parse(itemQ1[0]);
                                    match.question3.timeP1 = float.Parse(itemQ1[1]);
                                    match.question3.coinP1 = int.Parse(itemQ1[2]);
                                    match.question3.idQ = itemQ1[3];
                                    //Question4
                                    itemQ1 = itemP1[5].Split(new char[] { '^' });
                                    match.question4.answerP1 = int.Parse(itemQ1[0]);
                                    match.question4.timeP1 = float.Parse(itemQ1[1]);
                                    match.question4.coinP1 = int.Parse(itemQ1[2]);
                                    match.question4.idQ = itemQ1[3];
                                    //Question5
                                    itemQ1 = itemP1[6].Split(new char[] { '^' });
                                    match.question5.answerP1 = int.Parse(itemQ1[0]);
                                    match.question5.timeP1 = float.Parse(itemQ1[1]);
                                    match.question5.coinP1 = int.Parse(itemQ1[2]);
                                    match.question5.idQ = itemQ1[3];

                                    // If done was set to 3 but the player one times of questions
                                    // one, three, four and five add up to 0, question two's time
                                    // is reset to 0; done stays 3. Example: times 0, 7.5, 0, 0, 0
                                    // give done 3 and question two's time reset to 0.
                                    if((match.question1.timeP1 + match.question3.timeP1 + match.question4.timeP1 + match.question5.timeP1)==0 && match.done == 3)
                                    {
                                        match.question2.timeP1 = 0;
                                    }

                                }

                                // "--" marks a question whose text is not loaded yet. A record
                                // found in questionDB below replaces the marker, and OKRdQs asks
                                // the server for any question still marked "--".
                                match.question1.q.idQ = "--";
                                match.question2.q.idQ = "--";
                                match.question3.q.idQ = "--";
                                match.question4.q.idQ = "--";
                                match.question5.q.idQ = "--";
                                // The full questionDB XML is parsed again for each new MTCN match,
                                // and every <record> element is scanned.
                                XmlDocument doc = new XmlDocument();
                                doc.LoadXml(questionDB.text);
                                xmlRecords = doc.GetElementsByTagName("record");
                                foreach (XmlNode node in xmlRecords)
                                {
                                    XmlNodeList xnl = node.ChildNodes;
                                    string id = "";
                                    int type = 0;
                                    int age = 0;
                                    int level = 0;
                                    int bonus = 0;
                                    int time = 0;
                                    XmlNode xmlNodeAnswer = null;
                                    string question = "";
                                    string followup = "";
                                    // Reads the known child elements of one record; Bonus, Time,
                                    // Age, Level and Type go through int.Parse, and children with
                                    // other names are ignored.
                                    foreach (XmlNode xn in xnl)
                                    {
                                        if (xn.Name == "Question")
                                        {
                                            question = xn.InnerText;
                                        }
                                        if (xn.Name == "Followup")
                                        {
                                            followup = xn.InnerText;
                                        }
                                        if (xn.Name == "Bonus")
                                        {
                                            bonus = int.Parse(xn.InnerText);
                                        }
                                        if (xn.Name == "Time")
                                        {
                                            time = int.Parse(xn.InnerText);
                                        }
                                        if (xn.Name == "Answers")
                                        {
                                            xmlNodeAnswer = xn;
                                        }
                                        if (xn.Name == "Age")
                                        {
                                            age = int.Parse(xn.InnerText);
                                        }
                                        if (xn.Name == "Level")
                                        {
                                            level = int.Parse(xn.InnerText);
                                        }
                                        if (xn.Name == "Type")
                                        {
                                            type =int.Parse(xn.InnerText);
                                        }
                                        if (xn.Name == "IDQ")
                                        {
                                            id =xn.InnerText;
                                        }
                                    }
                                    // The else-if chain fills at most one question per record: if
                                    // two questions share an id, only the first of them is filled
                                    // from this record. Records whose id matches none of the five
                                    // are ignored.
                                    if(match.question1.idQ == id)
                                    {
                                        match.question1.q.question = question;
                                        match.question1.q.followup = followup;
                                        match.question1.q.bonus = bonus;
                                        match.question1.q.time = time;
                                        match.question1.q.idQ = id;
                                        match.question1.q.age = age;
                                        match.question1.q.level = level;
                                        match.question1.q.type = type;
                                        // For any question type other than 5, the question id is
                                        // used as its image name.
                                        if (type != 5)
                                        {
                                            match.question1.q.image = id;
                                        }
                                        if (xmlNodeAnswer != null)
                                        {
                                            int i1 = 0;
                                            // The answer array is sized by all child nodes of
                                            // Answers, but i1 advances for every child, so a child
                                            // that is not an Answer leaves an empty Answer2 at its
                                            // position.
                                            match.question1.q.answers = new Answer2[xmlNodeAnswer.ChildNodes.Count];

                                            for (int i = 0; i < match.question1.q.answers.Length; i++)
                                                match.question1.q.answers[i] = new Answer2();

                                            foreach (XmlNode node1 in xmlNodeAnswer.ChildNodes)
                                            {
                                                if (node1.Name == "Answer")
                                                {
                                                    match.question1.q.answers[i1].answer =
                                                        node1.InnerText;

                                                    // The "correct" attribute goes through bool.Parse,
                                                    // which accepts only "true" or "false" in any letter
                                                    // case; an absent attribute leaves isCorrect at its
                                                    // default.
                                                    if (node1.Attributes.GetNamedItem("correct") != null)
                                                        match.question1.q.answers[i1].isCorrect =
                                                            bool.Parse(
                                                                node1.Attributes.GetNamedItem("correct")
                                                                    .InnerText);
                                                    if (node1.Attributes.GetNamedItem("image") != null)
                                                        match.question1.q.answers[i1].image=
                                                            node1.Attributes.GetNamedItem("image")
                                                                .InnerText;
                                                }
                                                i1++;
                                            }
                                        }
                                    }
                                    else if (match.question2.idQ == id)
                                    {
                                        // Same filling steps as question one, for question two.
                                        match.question2.q.question = question;
                                        match.question2.q.followup = followup;
                                        match.question2.q.bonus = bonus;
                                        match.question2.q.time = time;
                                        match.question2.q.idQ = id;
                                        match.question2.q.age = age;
                                        match.question2.q.level = level;
                                        match.question2.q.type = type;
                                        if (type != 5)
                                        {
                                            match.question2.q.image = id;
                                        }
                                        if (xmlNodeAnswer != null)
                                        {
                                            int i1 = 0;
                                            match.question2.q.answers = new Answer2[xmlNodeAnswer.ChildNodes.Count];

                                            for (int i = 0; i < match.question2.q.answers.Length; i++)
                                                match.question2.q.answers[i] = new Answer2();

                                            foreach (XmlNode node1 in xmlNodeAnswer.ChildNodes)
                                            {
                                                if (node1.Name == "Answer")
                                                {
                                                    match.question2.q.answers[i1].answer =
                                                        node1.InnerText;

                                                    if (node1.Attributes.GetNamedItem("correct") != null)
                                                        match.question2.q.answers[i1].isCorrect =
                                                            bool.Parse(
                                                                node1.Attributes.GetNamedItem("correct")
                                                                    .InnerText);
                                                    if (node1.Attributes.GetNamedItem("image") != null)
                                                        match.question2.q.answers[i1].image=
                                                            node1.Attributes.GetNamedItem("image")
                                                                .InnerText;
                                                }
                                                i1++;
                                            }
                                        }

                                    }
                                    else if (match.question3.idQ == id)
                                    {
                                        match.question3.q.question = question;
                                        match.question3.q.followup = followup;
                                        match.question3.q.bonus = bonus;
                                        match.question3.q.time = time;
                                        match.question3.q.idQ = id;
                                        match.question3.q.age = age;
                                        match.question3.q.level = level;
                                        match.question3.q.type = type;
                                        if (type != 5)
                                        {
                                            match.question3.q.image = id;
                                        }
                                        if (xmlNodeAnswer != null)
                                        {
                                            int i1 = 0;
                                            match.question3.q.answers = new Answer2[xmlNodeAnswer.ChildNodes.Count];

                                            for (int i = 0; i < match.question3.q.answers.Length; i++)
                                                match.question3.q.answers[i] = new Answer2();

                                            foreach (XmlNode node1 in xmlNodeAnswer.ChildNodes)
                                            {
                                                if (node1.Name == "Answer")
                                                {
                                                    match.question3.q.answers[i1].answer =
                                                        node1.InnerText;

                                                    if (node1.Attributes.GetNamedItem("correct") != null)
                                                        match.question3.q.answers[i1].isCorrect =
                                                            bool.Parse(
                                                                node1.Attributes.GetNamedItem("correct")
                                                                    .InnerText);
                                                    if (node1.Attributes.GetNamedItem("image") != null)
                                                        match.question3.q.answers[i1].image=
                                                            node1.Attributes.GetNamedItem("image")
                                                                .InnerText;
                                                }
                                                i1++;
                                            }
                                        }

                                    }
                                    else if (match.question4.idQ == id)
                                    {
                                        match.question4.q.question = question;
                                        match.question4.q.followup = followup;
                                        match.question4.q.bonus = bonus;
                                        match.question4.q.time = time;
                                        match.question4.q.idQ = id;
                                        match.question4.q.age = age;
                                        match.question4.q.level = level;
                                        match.question4.q.type = type;
                                        if (type != 5)
                                        {
                                            match.question4.q.image = id;
                                        }
                                        if (xmlNodeAnswer != null)
                                        {
                                            int i1 = 0;
                                            match.question4.q.answers = new Answer2[xmlNodeAnswer.ChildNodes.Count];

                                            for (int i = 0; i < match.question4.q.answers.Length; i++)
                                                match.question4.q.answers[i] = new Answer2();

                                            foreach (XmlNode node1 in xmlNodeAnswer.ChildNodes)
                                            {
                                                if (node1.Name == "Answer")
                                                {
                                                    match.question4.q.answers[i1].answer =
                                                        node1.InnerText;

                                                    if (node1.Attributes.GetNamedItem("correct") != null)
                                                        match.question4.q.answers[i1].isCorrect =
                                                            bool.Parse(
                                                                node1.Attributes.GetNamedItem("correct")
                                                                    .InnerText);
                                                    if (node1.Attributes.GetNamedItem("image") != null)
                                                        match.question4.q.answers[i1].image=
                                                            node1.Attributes.GetNamedItem("image")
                                                                .InnerText;
                                                }
                                                i1++;
                                            }
                                        }

                                    }
                                    else if (match.question5.idQ == id)
                                    {
                                        match.question5.q.question = question;
                                        match.question5.q.followup = followup;
                                        match.question5.q.bonus = bonus;
                                        match.question5.q.time = time;
                                        match.question5.q.idQ = id;
                                        match.question5.q.age = age;
                                        match.question5.q.level = level;
                                        match.question5.q.type = type;
                                        if (type != 5)
                                        {
                                            match.question5.q.image = id;
                                        }
                                        if (xmlNodeAnswer != null)
                                        {
                                            int i1 = 0;
                                            match.question5.q.answers = new Answer2[xmlNodeAnswer.ChildNodes.Count];

                                            for (int i = 0; i < match.question5.q.answers.Length; i++)
                                                match.question5.q.answers[i] = new Answer2();

                                            foreach (XmlNode node1 in xmlNodeAnswer.ChildNodes)
                                            {
                                                if (node1.Name == "Answer")
                                                {
                                                    match.question5.q.answers[i1].answer =
                                                        node1.InnerText;

                                                    if (node1.Attributes.GetNamedItem("correct") != null)
                                                        match.question5.q.answers[i1].isCorrect =
                                                            bool.Parse(
                                                                node1.Attributes.GetNamedItem("correct")
                                                                    .InnerText);
                                                    if (node1.Attributes.GetNamedItem("image") != null)
                                                        match.question5.q.answers[i1].image=
                                                            node1.Attributes.GetNamedItem("image")
                                                                .InnerText;
                                                }
                                                i1++;
                                            }
                                        }

                                    }
                                }
                                newData.Add(itemSelected[0], match);
                            }
                        }
                    }
                    // From here on, Matches holds exactly the matches named in MTED and MTCN.
                    OnlineGameControl.Matches = newData;
                    //Freind
                    if (e.data["FR"].str != "none")
                    {
                        
                        // FR is an '@'-separated friend list, each entry ':'-separated with [0]
                        // username, [1] to [6] profile fields and [7] VIP expiry. Friends already
                        // stored are kept unchanged and Freinds is not cleared, unlike the request
                        // lists below.
                        foreach (string strSelected in e.data["FR"].str.Split(new char[] { '@' }))
                        {
                           
                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            
                            // The stored VIP flag is "1" when the expiry is after the server time
                            // and "0" otherwise; it becomes the eighth entry of the friend row.
                            if(long.Parse(itemSelected[7]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }

                            if ( !OnlineGameControl.Freinds.ContainsKey(itemSelected[0]))
                            {
                                arrMy = new List<string>();
                                arrMy.Add(itemSelected[0]);
                                arrMy.Add(itemSelected[1]);
                                arrMy.Add(itemSelected[2]);
                                arrMy.Add(itemSelected[3]);
                                arrMy.Add(itemSelected[4]);
                                arrMy.Add(itemSelected[5]);
                                arrMy.Add(itemSelected[6]);
                                arrMy.Add(vipfr);
                                OnlineGameControl.Freinds.Add(itemSelected[0], arrMy);
                            }
                        }
                    }
                    //Inreq
                    if (e.data["INR"].str != "none")
                    {
                        // INR lists incoming friend requests: the dictionary is cleared and
                        // rebuilt, and each row holds fields [0] to [7] plus a VIP flag computed
                        // from [8]. A "none" value leaves the old list in place.
                        OnlineGameControl.reqFreinds.Clear();
                        arrMy = new List<string>();
                        foreach (string strSelected in e.data["INR"].str.Split(new char[] { '@' }))
                        {

                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            if (long.Parse(itemSelected[8]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }

                            arrMy.Add(itemSelected[0]);
                                arrMy.Add(itemSelected[1]);
                                arrMy.Add(itemSelected[2]);
                                arrMy.Add(itemSelected[3]);
                                arrMy.Add(itemSelected[4]);
                                arrMy.Add(itemSelected[5]);
                                arrMy.Add(itemSelected[6]);
                                arrMy.Add(itemSelected[7]);
                                arrMy.Add(vipfr);
                             OnlineGameControl.reqFreinds.Add(itemSelected[0], arrMy);

                            arrMy = new List<string>();
                            // Field [7] is the request time; requests newer than lastRequestfr are
                            // counted in newReq, and lastnewReq keeps the newest. Example:
                            // lastRequestfr 100 with times 90, 120 and 150 adds 2 to newReq and
                            // makes lastnewReq 150 if it was lower. newReq is not reset here.
                            if (long.Parse(itemSelected[7]) > OnlineGameControl.lastRequestfr)
                            {
                                newReq++;
                                if (long.Parse(itemSelected[7]) > lastnewReq)
                                {
                                    lastnewReq = long.Parse(itemSelected[7]);
                                }
                            }
                        }
                        // The redraw with UpdateGui(5) only happens when newReq is above zero,
                        // including requests counted before this reply.
                        if (newReq > 0)
                        {
                            UpdateGui(5);
                        }
                    }
                    //MyReq
                    if (e.data["MYR"].str != "none")
                    {
                        // MYR lists the requests this user sent, with the same nine-entry row
                        // layout as INR but without counting new ones.
                        OnlineGameControl.myreqFreinds.Clear();
                        arrMy = new List<string>();
                        foreach (string strSelected in e.data["MYR"].str.Split(new char[] { '@' }))
                        {
                          
                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            if (long.Parse(itemSelected[8]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }
                            arrMy.Add(itemSelected[0]);
                                arrMy.Add(itemSelected[1]);
                                arrMy.Add(itemSelected[2]);
                                arrMy.Add(itemSelected[3]);
                                arrMy.Add(itemSelected[4]);
                                arrMy.Add(itemSelected[5]);
                                arrMy.Add(itemSelected[6]);
                                arrMy.Add(itemSelected[7]);
                                arrMy.Add(vipfr);
                            OnlineGameControl.myreqFreinds.Add(itemSelected[0], arrMy);

                            arrMy = new List<string>();
                        }
                    }
                
                    //Block
                    if (e.data["BLK"].str != "none")
                    {
                        // BLK lists blocked users with the same nine-entry row layout, rebuilding
                        // blockFreinds from scratch.
                        OnlineGameControl.blockFreinds.Clear();
                        arrMy = new List<string>();
                        foreach (string strSelected in e.data["BLK"].str.Split(new char[] { '@' }))
                        {

                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            if (long.Parse(itemSelected[8]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }

                            arrMy.Add(itemSelected[0]);
                                arrMy.Add(itemSelected[1]);
                                arrMy.Add(itemSelected[2]);
                                arrMy.Add(itemSelected[3]);
                                arrMy.Add(itemSelected[4]);
                                arrMy.Add(itemSelected[5]);
                                arrMy.Add(itemSelected[6]);
                                arrMy.Add(itemSelected[7]);
                                arrMy.Add(vipfr);
                            OnlineGameControl.blockFreinds.Add(itemSelected[0], arrMy);

                            arrMy = new List<string>();
                        }
                    }
                    // MTR lists incoming match requests in the same nine-entry layout and counts
                    // the new ones against lastRequestmtch into newReqmatch, as INR does for
                    // friends.
                    if (e.data["MTR"].str != "none")
                    {
                        OnlineGameControl.requestMatch.Clear();
                        arrMy = new List<string>();
                        foreach (string strSelected in e.data["MTR"].str.Split(new char[] { '@' }))
                        {

                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            if (long.Parse(itemSelected[8]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }

                            arrMy.Add(itemSelected[0]);
                            arrMy.Add(itemSelected[1]);
                            arrMy.Add(itemSelected[2]);
                            arrMy.Add(itemSelected[3]);
                            arrMy.Add(itemSelected[4]);
                            arrMy.Add(itemSelected[5]);
                            arrMy.Add(itemSelected[6]);
                            arrMy.Add(itemSelected[7]);
                            arrMy.Add(vipfr);
                            OnlineGameControl.requestMatch.Add(itemSelected[0], arrMy);

                            arrMy = new List<string>();

                            if (long.Parse(itemSelected[7]) > OnlineGameControl.lastRequestmtch)
                            {
                                newReqmatch++;
                                if (long.Parse(itemSelected[7]) > lastnewmtchReq)
                                {
                                    lastnewmtchReq = long.Parse(itemSelected[7]);
                                }
                            }
                        }
                        // UpdateGui(7) runs only when newReqmatch is above zero.
                        if (newReqmatch > 0)
                        {
                            UpdateGui(7);
                        }
                    }
                    // MMTR lists this user's own match requests, rebuilt into myreqMatch with the
                    // same row layout.
                    if (e.data["MMTR"].str != "none")
                    {
                        OnlineGameControl.myreqMatch.Clear();
                        arrMy = new List<string>();
                        foreach (string strSelected in e.data["MMTR"].str.Split(new char[] { '@' }))
                        {

                            string[] itemSelected = strSelected.Split(new char[] { ':' });
                            string vipfr = "0";
                            if (long.Parse(itemSelected[8]) > OnlineGameControl.timeServer)
                            {
                                vipfr = "1";
                            }

                            arrMy.Add(itemSelected[0]);
                            arrMy.Add(itemSelected[1]);
                            arrMy.Add(itemSelected[2]);
                            arrMy.Add(itemSelected[3]);
                            arrMy.Add(itemSelected[4]);
                            arrMy.Add(itemSelected[5]);
                            arrMy.Add(itemSelected[6]);
                            arrMy.Add(itemSelected[7]);
                            arrMy.Add(vipfr);
                            OnlineGameControl.myreqMatch.Add(itemSelected[0], arrMy);

                            arrMy = new List<string>();
                        }
                    }

                    // Reached only when nothing in the try block threw; otherwise the login leaves
                    // these panels as they were and saves nothing.
                    wait_object.SetActive(false);
                    reglogPannel.SetActive(false);
                    firstmenuObj.SetActive(false);
                    coiGem.saveUserDataOnline();
                    UpdateGui(0);
                }
                catch (Exception)
                {
                }

                break;
            
            // Recovery email accepted: the recovery panel is closed, its input cleared, and
            // message 6 shown; nfeml shows message 5 when the email is not found.
            case "okeml":
                recoverypassPannel.SetActive(false);
                Emailrecoverytext.text = "";
                showMessage(6);
                break;
            case "nfeml":
                showMessage(5);
                break;
            // Outgoing friend request stored. Live rows carry nine entries in this order, with the
            // VIP field copied as sent instead of computed from timeServer. A user already in
            // myreqFreinds keeps the old row; the friends list is redrawn afterwards.
            case "insrtReFr":
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                    arrMy.Add(e.data["AV"].str);
                    arrMy.Add(e.data["OS"].str);
                    arrMy.Add(e.data["CT"].str);
                    arrMy.Add(e.data["GW"].str);
                    arrMy.Add(e.data["GL"].str);
                    arrMy.Add(e.data["CU"].str);
                    arrMy.Add(e.data["DT"].str);
                    arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.myreqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqFreinds.Add(e.data["US"].str, arrMy);
                }
                arrMy = new List<string>();
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            // Same row and insert as insrtReFr, but a toast naming the user is shown instead of
            // redrawing the friends list.
            case "insrtReFr2":
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                    arrMy.Add(e.data["AV"].str);
                    arrMy.Add(e.data["OS"].str);
                    arrMy.Add(e.data["CT"].str);
                   
                    arrMy.Add(e.data["GW"].str);
                    arrMy.Add(e.data["GL"].str);
                    arrMy.Add(e.data["CU"].str);
                    arrMy.Add(e.data["DT"].str);
                    arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.myreqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqFreinds.Add(e.data["US"].str, arrMy);
                }
                arrMy = new List<string>();
                ShowWaitno = true;
                jo.Call("makeToast", "درخواست دوستی برای " + e.data["US"].str + " ارسال شد.");
                break;
            // Incoming friend request pushed live. Only a user not already in reqFreinds is added,
            // counted in newReq, used to move lastnewReq forward, redrawn with UpdateGui(5) and
            // announced with a toast; a repeated push changes nothing.
            case "FrRqInc":
                arrMy = new List<string>();

                arrMy.Add(e.data["US"].str);
                    arrMy.Add(e.data["AV"].str);
                    arrMy.Add(e.data["OS"].str);
                    arrMy.Add(e.data["CT"].str);
                    arrMy.Add(e.data["GW"].str);
                    arrMy.Add(e.data["GL"].str);
                    arrMy.Add(e.data["CU"].str);
                    arrMy.Add(e.data["DT"].str);
                    arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.reqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.reqFreinds.Add(e.data["US"].str, arrMy);
                    newReq++;
               
                    if (long.Parse(e.data["DT"].str) > lastnewReq)
                    {
                        lastnewReq = long.Parse(e.data["DT"].str);
                    }
                    UpdateGui(5);
                    jo.Call("makeToast", "درخواست دوستی از طرف " + e.data["US"].str + " دریافت کردید.");
                }
                arrMy = new List<string>();
                break;
            // A repeated friend request.
            case "repFrRe":
                jo.Call("makeToast", "شما قبلاً درخواست ارسال کرده اید.");
                ShowWaitno = true;
                break;
            // The title and the text, which names the blocking user, are passed to showMessage2.
            case "FreReqBlc":
                string usBlock = e.data["US"].str;

                showMessage2("رد درخواست", usBlock + " شما را مسدود کرده است و نمی توانید درخواست ارسال کنید.");
                ShowWaitno = true;
                break;
            // Incoming request handled: the row is removed from reqFreinds, and Dictionary.Remove
            // simply returns false when the name is absent.
            case "OKNtFr":
                //notifri
                OnlineGameControl.reqFreinds.Remove(e.data["US"].str);
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            // Block applied: the user's row is moved into blockFreinds from Freinds and, in a
            // separate check, from reqFreinds, so a user in both would be added to blockFreinds
            // twice.
            case "OKBlkFr":
               
                if (OnlineGameControl.Freinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.blockFreinds.Add(e.data["US"].str, OnlineGameControl.Freinds[e.data["US"].str]);
                    OnlineGameControl.Freinds.Remove(e.data["US"].str);

                }
                if (OnlineGameControl.reqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.blockFreinds.Add(e.data["US"].str, OnlineGameControl.reqFreinds[e.data["US"].str]);
                    OnlineGameControl.reqFreinds.Remove(e.data["US"].str);
                }
               
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            case "OKInFr":
               
                // Accepting a request moves the user's reqFreinds row into Freinds; the indexer
                // needs the name to be present in reqFreinds.
                OnlineGameControl.Freinds.Add(e.data["US"].str, OnlineGameControl.reqFreinds[e.data["US"].str]);
                OnlineGameControl.reqFreinds.Remove(e.data["US"].str);
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            // The other user accepted this user's request. The friend row has eight entries, with
            // VIP at index 7 as in the FR rows, and no time field; it goes into Freinds and the
            // pending entry leaves myreqFreinds.
            case "RpPkFr":
                //repackAccept
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                arrMy.Add(e.data["AV"].str);
                arrMy.Add(e.data["OS"].str);
                arrMy.Add(e.data["CT"].str);
                arrMy.Add(e.data["GW"].str);
                arrMy.Add(e.data["GL"].str);
                arrMy.Add(e.data["CU"].str);
                arrMy.Add(e.data["VIP"].str);
                OnlineGameControl.Freinds.Add(e.data["US"].str, arrMy);
                OnlineGameControl.myreqFreinds.Remove(e.data["US"].str);
                arrMy = new List<string>();

                break;
            // Friend blocked by this user: the row moves from Freinds to blockFreinds, and the
            // name must already be in Freinds.
            case "blFrOk":
                OnlineGameControl.blockFreinds.Add(e.data["US"].str, OnlineGameControl.Freinds[e.data["US"].str]);
                OnlineGameControl.Freinds.Remove(e.data["US"].str);

                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            // Removes the friend with no redraw and no ShowWaitno; dlFrIn, denFrRq and ReRqINC are
            // handled the same quiet way.
            case "blFrIn":
                OnlineGameControl.Freinds.Remove(e.data["US"].str);
                break;
            // Unblocked: the row leaves blockFreinds and the friends list is redrawn.
            case "unblkOk":
                OnlineGameControl.blockFreinds.Remove(e.data["US"].str);

                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            // Friend deleted by this user: the row is removed and the list redrawn.
            case "dlFrOk":
                OnlineGameControl.Freinds.Remove(e.data["US"].str);
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            case "dlFrIn":
                //if deleteFr
                if (OnlineGameControl.Freinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.Freinds.Remove(e.data["US"].str);
                }
                break;
            case "denFrRq":
                if (OnlineGameControl.myreqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqFreinds.Remove(e.data["US"].str);
                }
                break;
            // Own friend request withdrawn: the row leaves myreqFreinds and the list is redrawn.
            case "OKReRq":
                OnlineGameControl.myreqFreinds.Remove(e.data["US"].str);
                ShowWaitno = true;
                this.gameObject.GetComponent<FriendsManager>().refreshListFreinds();
                break;
            case "ReRqINC":
                if (OnlineGameControl.reqFreinds.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.reqFreinds.Remove(e.data["US"].str);
                }
                break;
            // SrFr search results are '#'-separated entries with '>'-separated fields; "none"
            // clears the list and still refreshes the view so old results disappear.
            case "SrFr":
                //SearchFriend
                if (e.data["FI"].str != "none")
                {
                    OnlineGameControl.SearchFreinds.Clear();
                    arrMy = new List<string>();
                    foreach (string strSelected in e.data["FI"].str.Split(new char[] { '#' }))
                    {

                        // Each result keeps fields [0] to [7] as its row, keyed by field [0].
                        string[] itemSelected = strSelected.Split(new char[] { '>' });

                    
                            arrMy.Add(itemSelected[0]);
                            arrMy.Add(itemSelected[1]);
                            arrMy.Add(itemSelected[2]);
                            arrMy.Add(itemSelected[3]);
                            arrMy.Add(itemSelected[4]);
                            arrMy.Add(itemSelected[5]);
                            arrMy.Add(itemSelected[6]);
                            arrMy.Add(itemSelected[7]);
                            OnlineGameControl.SearchFreinds.Add(itemSelected[0], arrMy);
                            arrMy = new List<string>();
                        }
                    ShowWaitno = true;
                    this.gameObject.GetComponent<FriendsManager>().ReadFriendsearch();
                }
                else
                {
                    OnlineGameControl.SearchFreinds.Clear();
                    ShowWaitno = true;
                    this.gameObject.GetComponent<FriendsManager>().ReadFriendsearch();
                }
                break;
            // Search for a random match failed; the search animation is stopped and a toast shown.
            case "ErRnMtc":
                showSearchanim = false;
                jo.Call("makeToast", "خطا! لطفاًدوباره تلاش کنید.");
                break;
            // Not enough coins to start a match: the server's coin count replaces the local one,
            // the coin view is redrawn and opened, and the free coin offer is shown when the coin
            // video wait has run out.
            case "NCRnMtc":
                showSearchanim = false;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                jo.Call("makeToast", "خطا! سکه نداری.");
                UpdateGui(1);
                showObjectManage(1);
                if(OnlineGameControl.timecoinVideo <= 0)
                {
                    showFreeCoin = true;
                }
                break;
            case "OKRnMtc":
                //okaccmatch
                showSearchanim = false;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                UpdateGui(1);
                // The whole event goes to newMatch, which reads the match fields from it.
                newMatch(e);
                break;
            // My match request was accepted; the toast names the user who accepted it.
            case "OKRqMtc":
                //okreqmatch
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                UpdateGui(1);
                // The whole event is passed on, and newMatchRequest reads the match from it.
                newMatchRequest(e);
                jo.Call("makeToast", "بازی جدید. کاربر " + e.data["US"].str + " درخواست بازی شما را قبول کرد.");

                break;
            // The opponent of a known match is now set. Name and avatar are always replaced, while
            // VIP can only become true here. curMatch is updated as well as the dictionary entry,
            // so both hold the new name and avatar whether or not they are the same object.
            case "UpMtch":
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    OnlineGameControl.Matches[e.data["IDM"].str].usernameP2 = e.data["US"].str;
                    OnlineGameControl.Matches[e.data["IDM"].str].avatarP2 = e.data["AV"].str;
                    if (e.data["VIP"].str == "1")
                    {
                        OnlineGameControl.Matches[e.data["IDM"].str].vipP2 = true;
                    }
                    coiGem.saveUserDataOnline();
                    // The open match view is redrawn only when showMatchch is 1 and it shows this
                    // match.
                    if (showMatchch == 1)
                    {
                        if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                        {
                            OnlineGameControl.curMatch.usernameP2 = e.data["US"].str;
                            OnlineGameControl.curMatch.avatarP2 = e.data["AV"].str;
                            showMatch();
                        }
                    }
                    // MatchManager gets the updated match in every case, whether or not the match
                    // view is open.
                    this.gameObject.GetComponent<MatchManager>().refreshInfoMatch(OnlineGameControl.Matches[e.data["IDM"].str]);

                }
                break;
            // Marks a known match as done = 3 and saves, then starts play: the native gameplay ad
            // is shown, gameplay_obj is switched on and startMatch is called on the controller of
            // its first child. Play starts even when the id is not in Matches.
            case "UPTMG":
                //upToGame
                ShowWaitno = true;
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    OnlineGameControl.Matches[e.data["IDM"].str].done = 3;
                    coiGem.saveUserDataOnline();
                }
                this.gameObject.GetComponent<AdsOnline>().showNativeGamePlay();
                gameplay_obj.SetActive(true);
                gameplay_obj.transform.GetChild(0).GetComponent<TQGGameControllerOnline>().startMatch();

                break;
            case "OKRdQs":
                //okreadqszz
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    // Builds one question from the server. The bonus is fixed at 50, and the
                    // followup is left at its default when FL is empty text.
                    Question2 question = new Question2();
                    question.question = e.data["QS"].str;
                    if(e.data["FL"].str != "")
                    {
                        question.followup = e.data["FL"].str;
                    }
                    
                    question.bonus = 50;
                    question.time = float.Parse(e.data["TM"].str);
                    question.idQ = e.data["IDQ"].str;
                    question.level = int.Parse(e.data["LV"].str);
                    question.type = int.Parse(e.data["TY"].str);
                    question.age = int.Parse(e.data["AG"].str);
                    // ITM is a '<'-separated list of answers, each "correct>kind>value". Example:
                    // "1>txt>Paris<0>img>a12" gives two answers: the first correct with answer
                    // text, the second incorrect with image "a12". Only kind "img" fills image;
                    // every other kind fills the answer text.
                    string[] answersARR = e.data["ITM"].str.Split(new char[] { '<' });
                    question.answers = new Answer2[answersARR.Length];
                    // As in the XML path, any question type other than 5 uses the question id as
                    // its image name.
                    if(int.Parse(e.data["TY"].str) != 5)
                    {
                        question.image = e.data["IDQ"].str;
                    }

                    for (int i = 0; i < answersARR.Length; i++)
                    {
                        string[] itemSelected = answersARR[i].Split(new char[] { '>' });
                        Answer2 answer = new Answer2();
                        if (itemSelected[1] == "img")
                        {
                            answer.image =itemSelected[2];
                        }
                        else
                        {
                            answer.answer =itemSelected[2];
                        }
                        if (itemSelected[0] == "1")
                        {
                            answer.isCorrect = true;
                        }
                        else
                        {
                            answer.isCorrect = false;
                        }
                        
                        question.answers[i] = answer;
                    }
                    // NQ picks which of the five slots takes the question, in the dictionary match
                    // and, if it is the current match, in curMatch too; an NQ outside 1 to 5
                    // stores nothing.
                    switch (int.Parse(e.data["NQ"].str))
                    {
                        case 1:
                            OnlineGameControl.Matches[e.data["IDM"].str].question1.q = question;
                            if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                            {
                                OnlineGameControl.curMatch.question1.q = question;
                            }
                            break;
                        case 2:
                            OnlineGameControl.Matches[e.data["IDM"].str].question2.q = question;
                            if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                            {
                                OnlineGameControl.curMatch.question2.q = question;
                            }
                            break;
                        case 3:
                            OnlineGameControl.Matches[e.data["IDM"].str].question3.q = question;
                            if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                            {
                                OnlineGameControl.curMatch.question3.q = question;
                            }
                            break;
                        case 4:
                            OnlineGameControl.Matches[e.data["IDM"].str].question4.q = question;
                            if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                            {
                                OnlineGameControl.curMatch.question4.q = question;
                            }
                            break;
                        case 5:
                            OnlineGameControl.Matches[e.data["IDM"].str].question5.q = question;
                            if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                            {
                                OnlineGameControl.curMatch.question5.q = question;
                            }
                            break;
                    }
                    coiGem.saveUserDataOnline();
                    // Requests the next question still marked "--" for the current match, one per
                    // reply, so the five questions load in sequence; when none is left,
                    // gamesObjects[4] is hidden.
                    if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                    {
                        if (OnlineGameControl.curMatch.question1.q.idQ == "--")
                        {
                            getQuestionServer(OnlineGameControl.curMatch.question1.idQ, OnlineGameControl.curMatch.idm, 1);
                        }
                        else if (OnlineGameControl.curMatch.question2.q.idQ == "--")
                        {
                            getQuestionServer(OnlineGameControl.curMatch.question2.idQ, OnlineGameControl.curMatch.idm, 2);
                        }
                        else if (OnlineGameControl.curMatch.question3.q.idQ == "--")
                        {
                            getQuestionServer(OnlineGameControl.curMatch.question3.idQ, OnlineGameControl.curMatch.idm, 3);
                        }
                        else if (OnlineGameControl.curMatch.question4.q.idQ == "--")
                        {
                            getQuestionServer(OnlineGameControl.curMatch.question4.idQ, OnlineGameControl.curMatch.idm, 4);
                        }
                        else if (OnlineGameControl.curMatch.question5.q.idQ == "--")
                        {
                            getQuestionServer(OnlineGameControl.curMatch.question5.idQ, OnlineGameControl.curMatch.idm, 5);
                        }
                        else
                        {
                            gamesObjects[4].gameObject.SetActive(false);
                        }

                    }


                }

                break;
             // A match request was already sent; only a toast.
             case "RepMtRq":
                //repReqMatch
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! قبلاً درخواست ارسال کردی.");
                break;
            // A toast naming the user shown as having an unfinished match with this user.
            case "BefMtRq":
                //nbefReqMatch
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! بازی ناتمام با" + e.data["US"].str + " داری");
                break;
            // Outgoing match request recorded in myreqMatch with the nine-entry live row layout,
            // unless the user is already there; insrtReMt2 does the same.
            case "insrtReMt":
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                arrMy.Add(e.data["AV"].str);
                arrMy.Add(e.data["OS"].str);
                arrMy.Add(e.data["CT"].str);
                arrMy.Add(e.data["GW"].str);
                arrMy.Add(e.data["GL"].str);
                arrMy.Add(e.data["CU"].str);
                arrMy.Add(e.data["DT"].str);
                arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.myreqMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqMatch.Add(e.data["US"].str, arrMy);
                }
                arrMy = new List<string>();
                ShowWaitno = true;
                jo.Call("makeToast", "درخواست بازی ثبت شد!");
                break;
            case "insrtReMt2":
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                arrMy.Add(e.data["AV"].str);
                arrMy.Add(e.data["OS"].str);
                arrMy.Add(e.data["CT"].str);
                arrMy.Add(e.data["GW"].str);
                arrMy.Add(e.data["GL"].str);
                arrMy.Add(e.data["CU"].str);
                arrMy.Add(e.data["DT"].str);
                arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.myreqMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqMatch.Add(e.data["US"].str, arrMy);
                }
                arrMy = new List<string>();
                ShowWaitno = true;
                jo.Call("makeToast", "درخواست بازی ثبت شد!");

                break;
            // Same as insrtReMt, then actionMatch is called.
            case "insrtReMt3":
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                arrMy.Add(e.data["AV"].str);
                arrMy.Add(e.data["OS"].str);
                arrMy.Add(e.data["CT"].str);
                arrMy.Add(e.data["GW"].str);
                arrMy.Add(e.data["GL"].str);
                arrMy.Add(e.data["CU"].str);
                arrMy.Add(e.data["DT"].str);
                arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.myreqMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqMatch.Add(e.data["US"].str, arrMy);
                }
                arrMy = new List<string>();
                ShowWaitno = true;
                jo.Call("makeToast", "درخواست بازی ثبت شد!");
                actionMatch();
                break;
            // Incoming match request. A new requester is stored, counted in newReqmatch, used to
            // move lastnewmtchReq forward, redrawn with UpdateGui(7) and announced with a toast.
            // Separately, if the open match view belongs to this user, actionMatch runs even when
            // the request was already stored.
            case "MtRqInc":
                //inreqmatch
                arrMy = new List<string>();
                arrMy.Add(e.data["US"].str);
                arrMy.Add(e.data["AV"].str);
                arrMy.Add(e.data["OS"].str);
                arrMy.Add(e.data["CT"].str);
                arrMy.Add(e.data["GW"].str);
                arrMy.Add(e.data["GL"].str);
                arrMy.Add(e.data["CU"].str);
                arrMy.Add(e.data["DT"].str);
                arrMy.Add(e.data["VIP"].str);
                if (!OnlineGameControl.requestMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.requestMatch.Add(e.data["US"].str, arrMy);

                    newReqmatch++;
                    if (long.Parse(e.data["DT"].str) > lastnewmtchReq)
                    {
                        lastnewmtchReq = long.Parse(e.data["DT"].str);
                    }
                    UpdateGui(7);
                    jo.Call("makeToast", "درخواست بازی از طرف " + e.data["US"].str + " دریافت کردید.");
                }
                arrMy = new List<string>();
                if (showMatchch == 1)
                {
                    if (OnlineGameControl.curMatch.usernameP2 == e.data["US"].str)
                    {
                        actionMatch();
                    }
                }
                break;
            // Match not found on the server after play: the match is removed locally, balances are
            // updated, resendMatch is reset, the chat and gameplay are hidden, and ads are shown
            // again unless VIP is active.
            case "UpRNF":
                //upReqNotFind

                OnlineGameControl.Matches.Remove(e.data["IDM"].str);
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                resendMatch = 0;
                jo.Call("makeToast", "مسابقه یافت نشد!");
                gameChat_obj.SetActive(false);
                UpdateGui(3);
                ShowWaitno = true;
                gameplay_obj.SetActive(false);
                if (!OnlineGameControl.haveVip)
                {
                    this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                    this.gameObject.GetComponent<AdsOnline>().nativeShow();
                }
                break;
            // Result accepted: balances are updated, the stored match and curMatch are set to done
            // = 3, and the match view and state are redrawn. curMatch is changed even when the id
            // is not in Matches.
            case "UpROK":
                //upReqOk

                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                resendMatch = 0;
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    OnlineGameControl.Matches[e.data["IDM"].str].done = 3;
                    coiGem.saveUserDataOnline();
                }
                OnlineGameControl.curMatch.done = 3;

                showMatch();

                UpdateGui(3);
                ShowWaitno = true;
                gameplay_obj.SetActive(false);
                this.gameObject.GetComponent<MatchManager>().refreshStateMatch();
                if (!OnlineGameControl.haveVip)
                {
                    this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                    this.gameObject.GetComponent<AdsOnline>().nativeShow();
                }
                break;
            // Final result of a match. RES is '@'-separated: [0] winner, [1] dtstartP1, [2] type,
            // [3] player one block or "none", [4] player two block or "none", with the same block
            // layouts as MTED. The match is marked done = 1.
            case "UpRBD":
                //upReqNotBuy
                ShowWaitno = true;
                gameplay_obj.SetActive(false);
                resendMatch = 0;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                string[] res = e.data["RES"].str.Split(new char[] { '@' });
                string[] playerOneParts;
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    OnlineGameControl.Matches[e.data["IDM"].str].done = 1;
                    OnlineGameControl.Matches[e.data["IDM"].str].winner = res[0];
                    OnlineGameControl.Matches[e.data["IDM"].str].dtstartP1 = long.Parse(res[1]);
                    OnlineGameControl.Matches[e.data["IDM"].str].type = int.Parse(res[2]);

                    if (res[3] != "none")
                    {
                        playerOneParts = res[3].Split(new char[] { ':' });
                        OnlineGameControl.Matches[e.data["IDM"].str].coinCalc = int.Parse(playerOneParts[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].cupCalc = int.Parse(playerOneParts[1]);
                        string[] itemQ1 = playerOneParts[2].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.coinP1 = int.Parse(itemQ1[2]);
                        //Question2
                        itemQ1 = playerOneParts[3].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.coinP1 = int.Parse(itemQ1[2]);
                        //Question3
                        itemQ1 = playerOneParts[4].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.coinP1 = int.Parse(itemQ1[2]);
                        //Question4
                        itemQ1 = playerOneParts[5].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.coinP1 = int.Parse(itemQ1[2]);
                        //Question5
                        itemQ1 = playerOneParts[6].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.coinP1 = int.Parse(itemQ1[2]);

                    }



                    if (res[4] != "none")
                    {
                        string[] itemP2 = res[4].Split(new char[] { ':' });
                        OnlineGameControl.Matches[e.data["IDM"].str].usernameP2 = itemP2[7];
                        OnlineGameControl.Matches[e.data["IDM"].str].avatarP2 = itemP2[8];
                        if (itemP2[9] == "1")
                        {
                            OnlineGameControl.Matches[e.data["IDM"].str].vipP2 = true;
                        }
                        else
                        {
                            OnlineGameControl.Matches[e.data["IDM"].str].vipP2 = false;
                        }

                        OnlineGameControl.Matches[e.data["IDM"].str].coinCalcP2 = int.Parse(itemP2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].cupCalcP2 = int.Parse(itemP2[1]);
                        //Question1
                        string[] itemQ2 = itemP2[2].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.coinP2 = int.Parse(itemQ2[2]);
                        //Question2
                        itemQ2 = itemP2[3].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.coinP2 = int.Parse(itemQ2[2]);
                        //Question3
                        itemQ2 = itemP2[4].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.coinP2 = int.Parse(itemQ2[2]);
                        //Question4
                        itemQ2 = itemP2[5].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.coinP2 = int.Parse(itemQ2[2]);
                        //Question5
                        itemQ2 = itemP2[6].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.coinP2 = int.Parse(itemQ2[2]);

                    }

                    // curMatch is pointed at the dictionary entry, so the match view and
                    // MatchManager read the just-updated object.
                    OnlineGameControl.curMatch = OnlineGameControl.Matches[e.data["IDM"].str];

                    coiGem.saveUserDataOnline();
                    showMatch();
                    this.gameObject.GetComponent<MatchManager>().ReadMatch();
                }
                else
                {
                    jo.Call("makeToast", "مسابقه یافت نشد!");
                    gameChat_obj.SetActive(false);
                }
                UpdateGui(3);
                if (!OnlineGameControl.haveVip)
                {
                    this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                    this.gameObject.GetComponent<AdsOnline>().nativeShow();
                }
                break;
            // Same RES layout and steps as UpRBD, but win and loss totals are also updated and the
            // match is edited through the local matchEnd reference, which is the same object as
            // the dictionary entry.
            case "UpREN":
                resendMatch = 0;
                ShowWaitno = true;
                gameplay_obj.SetActive(false);
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                OnlineGameControl.gameWin = int.Parse(e.data["GW"].str);
                OnlineGameControl.gameLoose = int.Parse(e.data["GL"].str);
                string[] resEnd = e.data["RES"].str.Split(new char[] { '@' });
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    Match matchEnd = OnlineGameControl.Matches[e.data["IDM"].str];
                    matchEnd.done = 1;
                    matchEnd.winner = resEnd[0];
                    matchEnd.dtstartP1 = long.Parse(resEnd[1]);
                    matchEnd.type = int.Parse(resEnd[2]);

                    if (resEnd[3] != "none")
                    {
                        string[] playerOne = resEnd[3].Split(new char[] { ':' });
                        matchEnd.coinCalc = int.Parse(playerOne[0]);
                        matchEnd.cupCalc = int.Parse(playerOne[1]);
                        //Question1
                        string[] answerOne = playerOne[2].Split(new char[] { '^' });
                        matchEnd.question1.answerP1 = int.Parse(answerOne[0]);
                        matchEnd.question1.timeP1 = float.Parse(answerOne[1]);
                        matchEnd.question1.coinP1 = int.Parse(answerOne[2]);
                        //Question2
                        answerOne = playerOne[3].Split(new char[] { '^' });
                        matchEnd.question2.answerP1 = int.Parse(answerOne[0]);
                        matchEnd.question2.timeP1 = float.Parse(answerOne[1]);
                        matchEnd.question2.coinP1 = int.Parse(answerOne[2]);
                        //Question3
                        answerOne = playerOne[4].Split(new char[] { '^' });
                        matchEnd.question3.answerP1 = int.Parse(answerOne[0]);
                        matchEnd.question3.timeP1 = float.Parse(answerOne[1]);
                        matchEnd.question3.coinP1 = int.Parse(answerOne[2]);
                        //Question4
                        answerOne = playerOne[5].Split(new char[] { '^' });
                        matchEnd.question4.answerP1 = int.Parse(answerOne[0]);
                        matchEnd.question4.timeP1 = float.Parse(answerOne[1]);
                        matchEnd.question4.coinP1 = int.Parse(answerOne[2]);
                        //Question5
                        answerOne = playerOne[6].Split(new char[] { '^' });
                        matchEnd.question5.answerP1 = int.Parse(answerOne[0]);
                        matchEnd.question5.timeP1 = float.Parse(answerOne[1]);
                        matchEnd.question5.coinP1 = int.Parse(answerOne[2]);
                    }

                    if (resEnd[4] != "none")
                    {
                        string[] playerTwo = resEnd[4].Split(new char[] { ':' });
                        matchEnd.usernameP2 = playerTwo[7];
                        matchEnd.avatarP2 = playerTwo[8];
                        if (playerTwo[9] == "1")
                        {
                            matchEnd.vipP2 = true;
                        }
                        else
                        {
                            matchEnd.vipP2 = false;
                        }

                        matchEnd.coinCalcP2 = int.Parse(playerTwo[0]);
                        matchEnd.cupCalcP2 = int.Parse(playerTwo[1]);
                        //Question1
                        string[] answerTwo = playerTwo[2].Split(new char[] { '^' });
                        matchEnd.question1.answerP2 = int.Parse(answerTwo[0]);
                        matchEnd.question1.timeP2 = float.Parse(answerTwo[1]);
                        matchEnd.question1.coinP2 = int.Parse(answerTwo[2]);
                        //Question2
                        answerTwo = playerTwo[3].Split(new char[] { '^' });
                        matchEnd.question2.answerP2 = int.Parse(answerTwo[0]);
                        matchEnd.question2.timeP2 = float.Parse(answerTwo[1]);
                        matchEnd.question2.coinP2 = int.Parse(answerTwo[2]);
                        //Question3
                        answerTwo = playerTwo[4].Split(new char[] { '^' });
                        matchEnd.question3.answerP2 = int.Parse(answerTwo[0]);
                        matchEnd.question3.timeP2 = float.Parse(answerTwo[1]);
                        matchEnd.question3.coinP2 = int.Parse(answerTwo[2]);
                        //Question4
                        answerTwo = playerTwo[5].Split(new char[] { '^' });
                        matchEnd.question4.answerP2 = int.Parse(answerTwo[0]);
                        matchEnd.question4.timeP2 = float.Parse(answerTwo[1]);
                        matchEnd.question4.coinP2 = int.Parse(answerTwo[2]);
                        //Question5
                        answerTwo = playerTwo[6].Split(new char[] { '^' });
                        matchEnd.question5.answerP2 = int.Parse(answerTwo[0]);
                        matchEnd.question5.timeP2 = float.Parse(answerTwo[1]);
                        matchEnd.question5.coinP2 = int.Parse(answerTwo[2]);
                    }

                    OnlineGameControl.curMatch = matchEnd;

                    coiGem.saveUserDataOnline();
                    showMatch();
                    this.gameObject.GetComponent<MatchManager>().ReadMatch();
                }
                else
                {
                    jo.Call("makeToast", "مسابقه یافت نشد!");
                    gameChat_obj.SetActive(false);
                }
                UpdateGui(3);
                if (!OnlineGameControl.haveVip)
                {
                    this.gameObject.GetComponent<AdsOnline>().showBannerStandard();
                    this.gameObject.GetComponent<AdsOnline>().nativeShow();
                }
                break;
            // Result pushed while the user is not playing this match. The RES layout is the same,
            // but gem, gameplay and ads are left alone, curMatch is replaced only if it is this
            // match, and showMatch runs only when the match view is open on it.
            case "UpRP2":
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.cup = int.Parse(e.data["CP"].str);
                OnlineGameControl.gameWin = int.Parse(e.data["GW"].str);
                OnlineGameControl.gameLoose = int.Parse(e.data["GL"].str);
                string[] resop = e.data["RES"].str.Split(new char[] { '@' });
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    OnlineGameControl.Matches[e.data["IDM"].str].done = 1;
                    OnlineGameControl.Matches[e.data["IDM"].str].winner = resop[0];
                    OnlineGameControl.Matches[e.data["IDM"].str].dtstartP1 = long.Parse(resop[1]);
                    OnlineGameControl.Matches[e.data["IDM"].str].type = int.Parse(resop[2]);

                    if (resop[3] != "none")
                    {
                        string[] playerOne = resop[3].Split(new char[] { ':' });
                        OnlineGameControl.Matches[e.data["IDM"].str].coinCalc = int.Parse(playerOne[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].cupCalc = int.Parse(playerOne[1]);
                        string[] itemQ1 = playerOne[2].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.coinP1 = int.Parse(itemQ1[2]);
                        //Question2
                        itemQ1 = playerOne[3].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.coinP1 = int.Parse(itemQ1[2]);
                        //Question3
                        itemQ1 = playerOne[4].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.coinP1 = int.Parse(itemQ1[2]);
                        //Question4
                        itemQ1 = playerOne[5].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.coinP1 = int.Parse(itemQ1[2]);
                        //Question5
                        itemQ1 = playerOne[6].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.answerP1 = int.Parse(itemQ1[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.timeP1 = float.Parse(itemQ1[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.coinP1 = int.Parse(itemQ1[2]);
                    }

                    if (resop[4] != "none")
                    {
                        string[] itemP2 = resop[4].Split(new char[] { ':' });
                        OnlineGameControl.Matches[e.data["IDM"].str].usernameP2 = itemP2[7];
                        OnlineGameControl.Matches[e.data["IDM"].str].avatarP2 = itemP2[8];
                        if (itemP2[9] == "1")
                        {
                            OnlineGameControl.Matches[e.data["IDM"].str].vipP2 = true;
                        }
                        else
                        {
                            OnlineGameControl.Matches[e.data["IDM"].str].vipP2 = false;
                        }

                        OnlineGameControl.Matches[e.data["IDM"].str].coinCalcP2 = int.Parse(itemP2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].cupCalcP2 = int.Parse(itemP2[1]);
                        //Question1
                        string[] itemQ2 = itemP2[2].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question1.coinP2 = int.Parse(itemQ2[2]);
                        //Question2
                        itemQ2 = itemP2[3].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question2.coinP2 = int.Parse(itemQ2[2]);
                        //Question3
                        itemQ2 = itemP2[4].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question3.coinP2 = int.Parse(itemQ2[2]);
                        //Question4
                        itemQ2 = itemP2[5].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question4.coinP2 = int.Parse(itemQ2[2]);
                        //Question5
                        itemQ2 = itemP2[6].Split(new char[] { '^' });
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.answerP2 = int.Parse(itemQ2[0]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.timeP2 = float.Parse(itemQ2[1]);
                        OnlineGameControl.Matches[e.data["IDM"].str].question5.coinP2 = int.Parse(itemQ2[2]);
                    }

                    if(OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                    {
                        OnlineGameControl.curMatch = OnlineGameControl.Matches[e.data["IDM"].str];
                    }

                    coiGem.saveUserDataOnline();
                    if (showMatchch == 1)
                    {
                        if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                        {
                            showMatch();
                        }
                    }
                    this.gameObject.GetComponent<MatchManager>().ReadMatch();
                }
                UpdateGui(3);
                break;
            case "NChMs":
                showMessage(7);
                ShowWaitno = true;
                break;
            // Chat history for a match, with MS as a '<'-separated list of "user>text>date"
            // entries; "none" or an unknown match id leaves everything unchanged.
            case "OKChMs":
                ShowWaitno = true;
                long lastDate = 0;
                if (e.data["MS"].str != "none" && OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    Match matchChat = OnlineGameControl.Matches[e.data["IDM"].str];
                    string[] allMessages = e.data["MS"].str.Split(new char[] { '<' });
                    for (int i = 0; i < allMessages.Length; i++)
                    {
                        string[] itemMessage = allMessages[i].Split(new char[] { '>' });
                        long dateMess = long.Parse(itemMessage[2]);
                        if (dateMess > lastDate)
                        {
                            lastDate = dateMess;
                        }
                        // Messages are de-duplicated by date only: an incoming message whose date
                        // already exists in the array is skipped, even when its text differs.
                        if (Array.Find(matchChat.messages, item => item.date == dateMess) == null)
                        {
                            messageMatch newMess = new messageMatch();
                            newMess.username = itemMessage[0];
                            newMess.message = itemMessage[1];
                            newMess.date = dateMess;
                            matchChat.messages = matchChat.messages.Concat(new messageMatch[] { newMess }).ToArray();
                        }
                    }
                    // Sorting by date after appending keeps the chat in time order, whatever order
                    // the server sent the entries in.
                    matchChat.messages = matchChat.messages.OrderBy(c => c.date).ToArray();
                    matchChat.newMessageD = 0;
                    // lastDate is the newest date in this payload, starting from 0. Example: dates
                    // 50 and 30 give 50. It is written even if it is lower than the stored value.
                    matchChat.dtlastMessage = lastDate;
                    if (OnlineGameControl.curMatch.idm == e.data["IDM"].str)
                    {
                        OnlineGameControl.curMatch.messages = matchChat.messages;
                        OnlineGameControl.curMatch.newMessageD = 0;
                        OnlineGameControl.curMatch.dtlastMessage = lastDate;
                        showListMessage();
                    }
                    coiGem.saveUserDataOnline();
                    // saveLastMessage is skipped when no entry was read, that is when lastDate is
                    // still 0.
                    if (lastDate != 0)
                    {
                        saveLastMessage(e.data["IDM"].str, lastDate);
                    }
                }
                break;
            // Acknowledges a message this user sent. The key joins NUM and the match id;
            // messageTemp holds the pending text under that key, and the entry is not removed
            // here.
            case "OkInMs":
                string keyMessage = e.data["NUM"].str + ":" + e.data["IDM"].str;
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str) && messageTemp.ContainsKey(keyMessage))
                {
                    messageMatch myMess = new messageMatch();
                    myMess.username = OnlineGameControl.username;
                    myMess.message = messageTemp[keyMessage];
                    // The server's DT becomes the stored message date, in place of the temporary
                    // NUM.
                    myMess.date = long.Parse(e.data["DT"].str);
                    OnlineGameControl.Matches[e.data["IDM"].str].messages = OnlineGameControl.Matches[e.data["IDM"].str].messages.Concat(new messageMatch[] { myMess }).ToArray();
                    coiGem.saveUserDataOnline();
                    Transform chatList = chatshow_obj.transform.GetChild(0).GetChild(0);
                    // Scans the chat rows from the newest down and updates the time label of the
                    // first row whose date equals NUM, which is the temporary id the row was shown
                    // with.
                    for (int i = chatList.childCount - 1; i >= 0; i--)
                    {
                        if (chatList.GetChild(i).GetComponent<ChatListObject>().date == long.Parse(e.data["NUM"].str))
                        {
                            chatList.GetChild(i).GetComponent<ChatListObject>().childTextTime.text = chatshow_obj.GetComponent<chatManager>().dateShow(long.Parse(e.data["DT"].str));
                            break;
                        }
                    }
                }
                break;
            // Incoming chat message. When the match id is in messageUpdated, the text is appended
            // under the opponent's name and saved with saveLastMessage. Otherwise only the unread
            // counters go up and the text is not stored here.
            case "InInMs":
                if (OnlineGameControl.Matches.ContainsKey(e.data["IDM"].str))
                {
                    Match matchIn = OnlineGameControl.Matches[e.data["IDM"].str];
                    if (OnlineGameControl.messageUpdated.Contains(e.data["IDM"].str))
                    {
                        messageMatch inMess = new messageMatch();
                        inMess.username = matchIn.usernameP2;
                        inMess.message = e.data["MS"].str;
                        inMess.date = long.Parse(e.data["DT"].str);
                        matchIn.dtlastMessage = long.Parse(e.data["DT"].str);
                        matchIn.messages = matchIn.messages.Concat(new messageMatch[] { inMess }).ToArray();
                        if (OnlineGameControl.curMatch.idm == e.data["IDM"].str && showMatchch == 1)
                        {
                            OnlineGameControl.curMatch.dtlastMessage = long.Parse(e.data["DT"].str);
                            // With the chat open the message is pushed straight into the chat
                            // view; with only the match view open, the unread badge is shown and
                            // its count updated.
                            if (chatActive)
                            {
                                chatshow_obj.GetComponent<chatManager>().newMessage(e.data["MS"].str, long.Parse(e.data["DT"].str), "1");
                            }
                            else
                            {
                                matchIn.newMessage++;
                                OnlineGameControl.curMatch.newMessage = matchIn.newMessage;
                                gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(true);
                                gamesObjects[1].GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.newMessage.ToString();
                                this.gameObject.GetComponent<MatchManager>().updateNewMessage(matchIn);
                            }
                        }
                        else
                        {
                            matchIn.newMessage++;
                            this.gameObject.GetComponent<MatchManager>().updateNewMessage(matchIn);
                        }
                        saveLastMessage(e.data["IDM"].str, long.Parse(e.data["DT"].str));
                    }
                    else
                    {
                        // Both unread counters go up here, while the branch above raises only
                        // newMessage.
                        matchIn.newMessage++;
                        matchIn.newMessageD++;
                        if (OnlineGameControl.curMatch.idm == e.data["IDM"].str && showMatchch == 1)
                        {
                            OnlineGameControl.curMatch.newMessage = matchIn.newMessage;
                            OnlineGameControl.curMatch.newMessageD++;
                            gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(true);
                            gamesObjects[1].GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = OnlineGameControl.curMatch.newMessage.ToString();
                        }
                        this.gameObject.GetComponent<MatchManager>().updateNewMessage(matchIn);
                    }
                    coiGem.saveUserDataOnline();
                }
                break;
            // State and city change accepted: the staged temp values become the live ids, so they
            // must have been set before the request was sent.
            case "okUOS":
                //okuposttate
                ShowWaitno = true;
               
                OnlineGameControl.IDState = OnlineGameControl.IDStateTemp;
                OnlineGameControl.IDCity = OnlineGameControl.IDCityTemp;
                UpdateGui(12);
                jo.Call("makeToast", "تغییرات با موفقیت ثبت شد!");
                break;
            case "ntUOSEM":

                //notupdatestateemail
                ShowWaitno = true;
                showMessage(14);
                break;
            // Same as okUOS, and the email is also replaced with the EM field.
            case "okUOSE":

                //okupstateemail
                ShowWaitno = true;

                OnlineGameControl.IDState = OnlineGameControl.IDStateTemp;
                OnlineGameControl.IDCity = OnlineGameControl.IDCityTemp;
                OnlineGameControl.email = e.data["EM"].str;
                UpdateGui(12);
                jo.Call("makeToast", "تغییرات با موفقیت ثبت شد!");
                break;
            case "ErBuA":

                //errBuyAvatar
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! خرید انجام نشد. لطفاً دوباره تلاش کنید.");
                break;
            // Not enough coins for an avatar: the same steps as NCRnMtc, with ShowWaitno also set.
            case "NCBuA":

                //notEnoghComeBuyAvatar
                ShowWaitno = true;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                jo.Call("makeToast", "خطا! سکه نداری.");
                UpdateGui(1);
                showObjectManage(1);
                if (OnlineGameControl.timecoinVideo <= 0)
                {
                    showFreeCoin = true;
                }
                break;
            // Avatar bought: its id is appended to allAvatar, the coin count updated, and then
            // both the store's buyOk and buyAvatar are called with the id.
            case "OKBuA":

                //okBuyAvatar

                ShowWaitno = true;

                OnlineGameControl.allAvatar = OnlineGameControl.allAvatar.Concat(new string[] { e.data["IDA"].str }).ToArray();

                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                UpdateGui(1);
                GetComponent<AvatarStoreManager>().buyOk(e.data["IDA"].str);

                buyAvatar(e.data["IDA"].str);
                break;
            case "ErStA":

                //errStateAvatar
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! تغییر انجام نشد. لطفاً دوباره تلاش کنید.");
                break;
            // Avatar change accepted: the id is stored and setAvatarImage is called with -1 and
            // the new id.
            case "OKStA":

                //okStateAvatar
                ShowWaitno = true;
                OnlineGameControl.IDAvatar = e.data["IDA"].str;
                setAvatarImage(-1, e.data["IDA"].str);
                jo.Call("makeToast", "تغییرات با موفقیت ثبت شد.");
                break;
            case "ErRnk":
                ShowWaitno = true;

                jo.Call("makeToast", "خطا در دریافت اطلاعات");

                break;
            // Rank list reply. IDR picks the list (1 daily, 2 state, 3 city, 4 country); only list
            // 1 starts the daily timer, while TMW is stored for every list.
            case "OkRnk":
                ShowWaitno = true;
              int idrank= int.Parse(e.data["IDR"].str);

                timeDaily = float.Parse(e.data["TMW"].str);
                if (idrank == 1)
                {
                    timerDaily = true;
                }

                if (e.data["INF"].str != "none")
                {
                    // INF rows are '<'-separated with '>' fields, keyed by field 0, and the whole
                    // row, key included, is kept as the list. Example: "ali>120>3<sara>90>5" gives
                    // keys ali and sara with three entries each.
                    string[] str = e.data["INF"].str.Split(new char[] { '<' });
                    Dictionary<string, List<string>> rankRows = new Dictionary<string, List<string>>();
                    for (int i = 0; i < str.Length; i++)
                    {
                        string[] rowParts = str[i].Split(new char[] { '>' });
                        rankRows.Add(rowParts[0], rowParts.ToList());
                    }
                    // An IDR outside 1 to 4 stores nothing, and with INF "none" the previous list
                    // stays; ReadRanks runs in every case.
                    switch (idrank)
                    {
                        case 1:
                            OnlineGameControl.dailyRank = rankRows;

                            break;
                        case 2:
                            OnlineGameControl.ostanRank = rankRows;

                            break;
                        case 3:
                            OnlineGameControl.cityRank = rankRows;

                            break;
                        case 4:
                            OnlineGameControl.countryRank = rankRows;

                            break;
                    }
                }
                GetComponent<RankManager>().ReadRanks(idrank);
                break;
            case "ErAwH":
                ShowWaitno = true;
                getAwardid = -1;
                break;
            // Award not ready yet: balances are updated and the award timer is restarted from AWS
            // with the button disabled.
            case "WtAwH":
                ShowWaitno = true;
                getAwardid = -1;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                UpdateGui(4);
                timeAward = float.Parse(e.data["AWS"].str);
                awardButton.GetComponent<Button>().interactable = false;
                timerAward = true;
                break;
            // Award granted. Balances and the award timer are updated as in WtAwH, then IDA picks
            // the effect.
            case "OkAwH":
                ShowWaitno = true;
                getAwardid = -1;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                timeAward = float.Parse(e.data["AWS"].str);
                awardButton.GetComponent<Button>().interactable = false;
                timerAward = true;
                int awardId = int.Parse(e.data["IDA"].str);
                // Ids 0, 2, 4 and 6 start the coin animation and ids 1, 3, 5 and 7 the gem
                // animation; the braceless else applies only to UpdateGui(4), so it runs just for
                // other ids.
                if (awardId == 0 || awardId == 2 || awardId == 4 || awardId == 6)
                {
                    StartCoroutine(this.showAnimation("getstore", 0.8f));
                }else if (awardId == 1 || awardId == 3 || awardId == 5 || awardId == 7)
                {
                    StartCoroutine(this.showAnimation("getstoregem", 0.8f));
                }else
                UpdateGui(4);
                break;
            // Rank reward table in the same row format as OkRnk, stored in awardRank and redrawn
            // only when ALD is not "none".
            case "RNKAWD":
                ShowWaitno = true;
                if (e.data["ALD"].str != "none")
                {
                    string[] str = e.data["ALD"].str.Split(new char[] { '<' });
                    Dictionary<string, List<string>> rankRows = new Dictionary<string, List<string>>();
                    for (int i = 0; i < str.Length; i++)
                    {
                        string[] rowParts = str[i].Split(new char[] { '>' });
                        rankRows.Add(rowParts[0], rowParts.ToList());
                    }
                    OnlineGameControl.awardRank = rankRows;
                    GetComponent<RankManager>().awardRanks();
                }
                break;
            // OKGUP takes the server gem count, NGUP sets it to 0, and both mirror it into coiGem
            // and redraw with UpdateGui(10).
            case "OKGUP":
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                coiGem.GemOnFun = OnlineGameControl.gem;
                UpdateGui(10);
                break;
            case "NGUP":
                OnlineGameControl.gem = 0;
                coiGem.GemOnFun = OnlineGameControl.gem;
                UpdateGui(10);
                break;
            // Both log values remove the user from this user's outgoing match requests.
            case "DenRqMt":
            case "DlMRqMt":
                ShowWaitno = true;

                if (OnlineGameControl.myreqMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.myreqMatch.Remove(e.data["US"].str);

                }
                break;
            // Both log values remove the user from the incoming match requests.
            case "DELRqMt":
            case "DlRqMt":
                ShowWaitno = true;

                if (OnlineGameControl.requestMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.requestMatch.Remove(e.data["US"].str);
                }
                break;
            // Removes the incoming request and shows a toast naming the user with whom a match is
            // still unfinished.
            case "MbfRqMt":
                ShowWaitno = true;

                if (OnlineGameControl.requestMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.requestMatch.Remove(e.data["US"].str);
                }

                jo.Call("makeToast", "شما بازی ناتمام با " + e.data["US"].str + " دارید!");
                break;
            case "NcoRqMt":
                ShowWaitno = true;
                jo.Call("makeToast", "سکه نداری!");
                break;
            // Removes the incoming request and shows a toast naming the user.
            case "Nco2RqMt":
                ShowWaitno = true;
                if (OnlineGameControl.requestMatch.ContainsKey(e.data["US"].str))
                {
                    OnlineGameControl.requestMatch.Remove(e.data["US"].str);
                }

                jo.Call("makeToast", "کاربر " + e.data["US"].str + "سکه کافی برای بازی ندارد!");
                break;
            // Purchase failed: saveBuy, tok and idBu are cleared so the pending purchase is
            // dropped.
            case "ErBuy":
                ShowWaitno = true;
                saveBuy = false;
                tok = "";
                idBu = "";
                break;
            // Purchase reply; OkBuy below takes the same steps. Pending purchase data is cleared,
            // then balances and VIP expiry are taken from the server.
            case "BuBf":

                ShowWaitno = true;
                saveBuy = false;
                tok = "";
                idBu = "";
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.vip = long.Parse(e.data["VIP"].str);
                bool vipAvailbale = OnlineGameControl.haveVip;
                
                // HV "1" means VIP is active. Ads are hidden only when VIP was not already on, and
                // a non-"1" HV clears haveVip without showing ads again.
                if(e.data["HV"].str == "1")
                {
                    if (!vipAvailbale)
                    {
                        for (int i = 0; i < allAdsObjects.Length; i++)
                        {
                            allAdsObjects[i].SetActive(false);
                        }
                        GetComponent<AdsOnline>().hideBannerStandard();
                    }
                    OnlineGameControl.haveVip = true;
                }
                else
                {
                    OnlineGameControl.haveVip = false;
                }

                showMessage(8);
                UpdateGui(11);
                break;

            case "OkBuy":
                ShowWaitno = true;
                saveBuy = false;
                tok = "";
                idBu = "";
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                OnlineGameControl.vip = long.Parse(e.data["VIP"].str);
                bool vipAvailbale2 = OnlineGameControl.haveVip;

                if (e.data["HV"].str == "1")
                {
                    if (!vipAvailbale2)
                    {
                        for (int i = 0; i < allAdsObjects.Length; i++)
                        {
                            allAdsObjects[i].SetActive(false);
                        }
                        GetComponent<AdsOnline>().hideBannerStandard();
                    }
                    OnlineGameControl.haveVip = true;
                }
                else
                {
                    OnlineGameControl.haveVip = false;
                }

                showMessage(8);
                UpdateGui(11);
                break;

            case "NFPrf":
                //notfindprofile
                ShowWaitno = true;
                break;
            // Profile found: the fields go to showUserInfo in this order: name, avatar, VIP, cups,
            // wins, losses, state, city.
            case "OKPrf":
                //okuserprofile
                ShowWaitno = true;
                GetComponent<RankManager>().showUserInfo(e.data["US"].str,e.data["AV"].str,e.data["VIP"].str, e.data["CU"].str, e.data["GW"].str, e.data["GL"].str, e.data["OS"].str, e.data["CT"].str);
                break;
            // Avatar catalogue: INF rows "id>price>type" are added to or overwrite Avatars, and
            // the avatar view opens only when INF is not "none".
            case "OKRdA":
                ShowWaitno = true;
                if (e.data["INF"].str != "none")
                {
                    string[] str = e.data["INF"].str.Split(new char[] { '<' });

                    for (int i = 0; i < str.Length; i++)
                    {
                        string[] rowParts = str[i].Split(new char[] { '>' });
                        avatarInfo avatar = new avatarInfo();

                        avatar.id = rowParts[0];
                        avatar.price = int.Parse(rowParts[1]);
                        avatar.type = int.Parse(rowParts[2]);
                        if (OnlineGameControl.Avatars.ContainsKey(avatar.id))
                        {
                            OnlineGameControl.Avatars[avatar.id] = avatar;
                        }
                        else
                        {
                            OnlineGameControl.Avatars.Add(avatar.id, avatar);
                        }
                    }

                    showObjectManage(3);
                }
                break;
            // Event list. eventNew is cleared and go2events runs even when INF is "none".
            case "OKEV":
                ShowWaitno = true;
                eventNew = 0;
                if (e.data["INF"].str != "none")
                {
                 
                    string[] arrEvents = e.data["INF"].str.Split(new char[] { '<' });
                    bool updateEvent = false;
                    for (int i = 0; i < arrEvents.Length; i++)
                    {
                        string[] infoEvents = arrEvents[i].Split(new char[] { '>' });
                        eventItem eventEntry = new eventItem();
                        // Row fields: [0] id, [1] title, [2] message, [3] url, [4] button text,
                        // [5] date text, [6] activation time as a long.
                        eventEntry.idEvent = int.Parse(infoEvents[0]);
                        eventEntry.title = infoEvents[1];
                        eventEntry.message = infoEvents[2];
                        eventEntry.url = infoEvents[3];
                        eventEntry.butText = infoEvents[4];
                        eventEntry.dateStr = infoEvents[5];
                        eventEntry.dateActive = long.Parse(infoEvents[6]);
                        // lastEvent is raised to the highest id in the list. Example: lastEvent 4
                        // with ids 3, 5 and 6 ends at 6 with updateEvent true, so updateLastEvent
                        // runs after the save.
                        if (OnlineGameControl.lastEvent < int.Parse(infoEvents[0]))
                        {
                            OnlineGameControl.lastEvent = int.Parse(infoEvents[0]);
                            updateEvent = true;
                        }
                        if (OnlineGameControl.allEvent.ContainsKey(infoEvents[0]))
                        {
                            OnlineGameControl.allEvent[infoEvents[0]] = eventEntry;
                            
                        }
                        else
                        {

                            OnlineGameControl.allEvent.Add(infoEvents[0], eventEntry);
                        }
                       
                    }
                    coiGem.saveUserDataOnline();
                    if (updateEvent)
                    {
                        updateLastEvent();
                    }
                }
                go2events();
                break;
            // Reconnect accepted: the reconnect count and error state are reset and the disconnect
            // overlay is hidden.
            case "OKRELG":
                //revlogi
                ShowWaitno = true;
                countReconnect = 0;
                typeError = 0;
                checkError = false;
                waitDisconnect.SetActive(false);
                break;
            // Reconnect refused: the CS_MainOnline scene is loaded again, so the full connect and
            // login flow restarts.
            case "NTRELG":
                //sendtologi
                SceneManager.LoadScene("CS_MainOnline");
                break;
            case "ERVD":
                //errvideoadd
                ShowWaitno = true;
                break;
            case "OKVD":
                //okvideoadd
                ShowWaitno = true;
                OnlineGameControl.gem = int.Parse(e.data["GM"].str);
                OnlineGameControl.coin = int.Parse(e.data["CO"].str);
                // VD "1" is a gem video reward and "2" a coin video reward. The next allowed time
                // is stored as timeRunning plus the wait. Example: timeRunning 100 and COVW "300"
                // give timecoinVideo 400. Any other VD value only updates balances.
                if (e.data["VD"].str == "1")
                {
                    OnlineGameControl.timegemVideo = OnlineGameControl.timeRunning + float.Parse(e.data["GMVW"].str);
                    store_gem.GetComponent<GemShop>().show();
                    StartCoroutine(this.showAnimation("getstoregem", 0.2f));
                }
                else if (e.data["VD"].str == "2")
                {
                    OnlineGameControl.timecoinVideo = OnlineGameControl.timeRunning + float.Parse(e.data["COVW"].str);
                    store_coin.GetComponent<CoinShop>().show();
                    StartCoroutine(this.showAnimation("getstore", 0.2f));
                }
                break;
            // Backup replies show a toast only when BCK is "ok"; any other BCK value changes
            // nothing and leaves ShowWaitno as it was.
            case "OKUPOF":
                if (e.data["BCK"].str == "ok")
                {
                    ShowWaitno = true;
                    jo.Call("makeToast", "اطلاعات با موفقیت ذخیره شد!");
                }
                break;
            case "NTUPOF":
                if (e.data["BCK"].str == "ok")
                {
                    ShowWaitno = true;
                    jo.Call("makeToast", "خطا! اطلاعات دخیره نشد.");
                }
                break;
            case "NTRSOF":
                ShowWaitno = true;
                jo.Call("makeToast", "خطا! اطلاعات بازیابی نشد.");
                break;
            // Restores offline progress. TR, FA and SK are ':'-separated lists; coins, gems and
            // lives go into the coiGem offline fields, not the online gem mirror; levels, question
            // counters and the day follow, and then both save methods run.
            case "OKRSOF":

                //okdownbackup
                ShowWaitno = true;

                GlobalDataScript.trueAnswer = e.data["TR"].str.Split(new char[] { ':' });
                GlobalDataScript.falseAnswer = e.data["FA"].str.Split(new char[] { ':' });
                GlobalDataScript.skipAnswer = e.data["SK"].str.Split(new char[] { ':' });

                coiGem.CoiFun = int.Parse(e.data["CO"].str);
                coiGem.GemFun = int.Parse(e.data["GM"].str);
                coiGem.LifFun = int.Parse(e.data["LF"].str);
                GlobalDataScript.level = int.Parse(e.data["LV"].str);
                GlobalDataScript.countLevel = int.Parse(e.data["CLV"].str);
                GlobalDataScript.question3 = int.Parse(e.data["Q3"].str);
                GlobalDataScript.question4 = int.Parse(e.data["Q4"].str);
                GlobalDataScript.question5 = int.Parse(e.data["Q5"].str);
                GlobalDataScript.question6 = int.Parse(e.data["Q6"].str);
                GlobalDataScript.question7 = int.Parse(e.data["Q7"].str);
                GlobalDataScript.currentDay = e.data["CDY"].str;

                coiGem.saveUserData();
                coiGem.saveUserDataGame();

                showMessage(15);
                break;
            case "GUUS":
                // The user renamed from USG to USN. Dictionary keys cannot change in place, so
                // each list removes the row, sets its first entry to the new name and adds it back
                // under the new key.
                if (OnlineGameControl.myreqFreinds.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.myreqFreinds[e.data["USG"].str];
                    OnlineGameControl.myreqFreinds.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.myreqFreinds.Add(e.data["USN"].str, temp);
                }
                if (OnlineGameControl.Freinds.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.Freinds[e.data["USG"].str];
                    OnlineGameControl.Freinds.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.Freinds.Add(e.data["USN"].str, temp);
                }
                if (OnlineGameControl.reqFreinds.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.reqFreinds[e.data["USG"].str];
                    OnlineGameControl.reqFreinds.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.reqFreinds.Add(e.data["USN"].str, temp);
                }
                if (OnlineGameControl.blockFreinds.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.blockFreinds[e.data["USG"].str];
                    OnlineGameControl.blockFreinds.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.blockFreinds.Add(e.data["USN"].str, temp);
                }
                if (OnlineGameControl.myreqMatch.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.myreqMatch[e.data["USG"].str];
                    OnlineGameControl.myreqMatch.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.myreqMatch.Add(e.data["USN"].str, temp);
                }
                if (OnlineGameControl.requestMatch.ContainsKey(e.data["USG"].str))
                {
                    List<string> temp = OnlineGameControl.requestMatch[e.data["USG"].str];
                    OnlineGameControl.requestMatch.Remove(e.data["USG"].str);
                    temp[0] = e.data["USN"].str;
                    OnlineGameControl.requestMatch.Add(e.data["USN"].str, temp);
                }
                // Only usernameP2 values change in this loop, not the dictionary's keys, and the
                // data is saved only if at least one match named the old user.
                bool updateMatches = false;
                foreach (KeyValuePair<string, Match> entry in OnlineGameControl.Matches)
                {

                    if (OnlineGameControl.Matches[entry.Key].usernameP2 == e.data["USG"].str)
                    {
                        OnlineGameControl.Matches[entry.Key].usernameP2 = e.data["USN"].str;
                        updateMatches = true;
                    }
                }

                if (updateMatches)
                {
                    coiGem.saveUserDataOnline();
                }
                break;
            // Chat report replies show messages 17, 20, 18 and 19 for the four outcomes.
            case "RpNtCht":
                ShowWaitno = true;
                showMessage(17);
                break;
            case "OkRpCht":
                ShowWaitno = true;
                showMessage(20);
                break;
            case "RpBfCht":
                ShowWaitno = true;
                showMessage(18);
                break;
            case "ErRpCht":
                ShowWaitno = true;
                showMessage(19);
                break;
        }
      
    }
}

/*
 * Drives the online menu scene. It keeps inspector-assigned UI references, decides when to offer
 * reward videos or the rating prompt, and sends requests to the game server over a shared
 * Socket.IO connection. Most request methods follow one pattern: set ShowWait and reset timewait,
 * build a JSONObject with the request fields, add a CHK field made by passing a string to encrypt,
 * then Emit under a short event name. That string wraps the same field values and the username in
 * fixed text. Video rewards take two steps: showVideo records videoSelect, and showVideoComplete
 * later acts on it and resets it to zero.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public partial class MenuOnline : MonoBehaviour
{
    public Text gemAwardVideo;
    public Text coinAwardVideo;
    public GameObject gemFreeVideo;
    public GameObject coinFreeVideo;
    /// <summary>
    /// Flags that force the next free gem or coin video offer to appear regardless of the random
    /// roll; buyAvatar raises showFreeCoin when coins run short, and the offer and video methods
    /// clear them.
    /// </summary>
    public bool showFreeGem, showFreeCoin;


    public GameObject firstmenuObj;
    public GameObject[] profileObj;
    public Text[] dailyAwardCoin;

    public GameObject multiloginMessageObj;

    bool rateMessShow = false;
    public GameObject rateMessageObj, bannedMessageObj;

    public GameObject[] sliderAnswer;

    public GameObject vipAwardObj;
    public Text[] vipAwardText;

    public GameObject[] allAdsObjects;

    public GameObject limitMessageFreind, limitMessageMatch;
    /// <summary>
    /// Which action a finished video should trigger (1 to 8, see showVideoComplete); 0 means
    /// nothing is pending.
    /// </summary>
    private int videoSelect;


    // coin & gem

    public GameObject coinAnimobj, gemAnimobj;
    public AudioClip coinSound, coincollectSound, gemSound;
    public GameObject status_coin;
    public GameObject status_gem;
    private AudioSource soundSource;
    AudioSource musicSource;
    public Transform sounds_object;
    AudioSource[] allSounds;


    public GameObject waitDisconnect;
    private bool oneConnected = false;


    //AwardTable event

    public GameObject newEventObject;
    int eventNew;


    //Offer Event
    public Text[] offerText;
    bool coinOffer;
    float coinOfferTime;
    bool gemOffer;
    float gemOfferTime;
    bool vipOffer;
    float vipOfferTime;
    bool customOffer;
    float customTime;

    //fix UI size windows device
    public GameObject[] fixUIObject;

    // chat global
    public Text[] txtFontSize;
    public InputField MesInput;
    bool chatActive;
    public GameObject scrollMenu;
    bool saveBuy;

    public Text[] buytxtGui;

    // menu botton

    public Transform[] gamesObjects;

    // coin and gem
    public Text[] allCoin;
    public Text[] allGem;

    // setting
    public GameObject setting_object;
    public GameObject button_sound_on, button_sound_off, button_music_on, button_music_off;
    public GameObject gameplay_obj;

    //DailyAward

    private float timeDaily;
    private bool timerDaily;

    public GameObject award_obj;
    public GameObject award_info_obj;
    public GameObject awardButton;
    float timeAward;
    bool timerAward;
    public Text[] timers;

    //Profile

    public Text[] allUsername;
    public Text[] allOstan;
    public Text[] allCity;
    public Text[] gamesInfo;
    public GameObject[] vipObjects;
    public GameObject[] avatarsPic;

    // store
    public GameObject store_avatar;
    public GameObject store_coin, store_gem;

    public Sprite[] avatars;


    // friend and match play
    int resendMatch;
    int showMatchch;
    bool showSearchanim;
    public GameObject searchGame;
    public GameObject gameChat_obj;
    public GameObject chatshow_obj;
    public static int numTempMess = 0;

    /// <summary>
    /// Static, so every MenuOnline instance emits through the same socket connection.
    /// </summary>
    private static SocketIO.SocketIOComponent socket;
    public TextAsset questionDB;
    internal XmlNodeList xmlRecords;
    private CoiGemScript coiGem;
    public static int typeError;
    public static bool checkError = false;
    private static int checkRelod = 0;
    private int countReconnect;

    // Update
    public GameObject must_update_object;
    public GameObject message_obj;

    public Text title_message;
    public Text text_message;

    // chag pass
    public GameObject changepass_obj;
    public InputField passOldtext, passNewtext, rePassNewtext;

    // Start login
    public InputField Usernametext;
    public InputField Passwordtext;
    public InputField rePasswordtext;
    public InputField Emailtext;
    public InputField Usernamelogtext;
    public InputField Passwordlogtext;

    public InputField Emailrecoverytext;

    public InputField EmailProfile;


    public InputField  Usernametext2,Passwordtext2, rePasswordtext2,Emailtext2;

    private static AndroidJavaClass jc;

    private static AndroidJavaObject jo;

    public GameObject reglogPannel, reg2Pannel, loginPannel, registerPannel, recoverypassPannel;
    //Wait
    public GameObject wait_object, waitpanel;

    //Request Frind or Match
    public GameObject[] newRequestfr;
    public GameObject newRequestmtch;
    private long lastnewReq;
    private int newReq;
    private long lastnewmtchReq;
    private int newReqmatch;

    // wait object
    public static bool WaitPanelOff, ShowWait, ShowWaitno;
    /// <summary>
    /// Reset to 0 by every method that raises ShowWait.
    /// </summary>
    private float timewait;
    #region SendMessageString

    private const string keyString = "KEY_PLACEHOLDER_32_CHARACTERS_00";
    private const string ivString = "IV_PLACEHOLDER16";

    #endregion
    
    //check show for Free gem video
    public void checkVideoMessageShow(int s)
    {
        // s selects the offer, 1 for gem and 2 for coin; any other value does nothing.
        // Random.Range with int arguments excludes the upper bound, so the roll is 1 to 99 and ">
        // 50" passes on 49 of the 99 values. When an offer panel opens, the method returns before
        // playSount(1), so the sound plays only when no offer is shown.
        switch (s)
        {
            case 1: //gem
                if (OnlineGameControl.timegemVideo <= 0)
                {
                    if (showFreeGem || UnityEngine.Random.Range(1, 100) > 50)
                    {
                        showFreeGem = false;
                        showFreeGem1 = false;
                        gemFreeVideo.SetActive(true);
                        return;
                    }
                }
                playSount(1);
                break;
            case 2: //coin
                if (OnlineGameControl.timecoinVideo <= 0)
                {
                    // Coins below 200 also force the offer without a roll. For example, with the
                    // timer at 0, showFreeCoin false and 150 coins, the short-circuit reaches coin
                    // < 200 and the panel opens.
                    if (showFreeCoin || OnlineGameControl.coin < 200 || UnityEngine.Random.Range(1, 100) > 50)
                    {
                        showFreeCoin = false;
                        showFreeCoin1 = false;
                        coinFreeVideo.SetActive(true);
                        return;
                    }
                }
                playSount(1);
                break;
        }
    }


    //Report a user
    public void repoerChat()
    {
        // With no messages in the current match there is nothing to report, so message 17 is shown
        // instead and no request is sent; messages must be non-null here.
        if (OnlineGameControl.curMatch.messages.Length == 0)
        {
            showMessage(17);
        }
        else
        {
            ShowWait = true;
            timewait = 0;
            JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
            // The CHK string repeats the values sent in the fields, in the same order. Changing a
            // field without changing this string makes the two disagree.
            string tt = "Ka>8" + OnlineGameControl.curMatch.idm + OnlineGameControl.username + "8Qi4";
            obj.AddField("IDM", OnlineGameControl.curMatch.idm);
            obj.AddField("CHK", encrypt(tt));
            socket.Emit("RepCht", obj);
        }
    }
    //backup&Restore

    public void backupOfflineData(string showMess)
    {
        // Only showMess == "ok" shows the wait panel; any other value sends the backup silently.
        // Either way the value travels as BCK and is also the first value inside the CHK string.
        if (showMess == "ok")
        {
            ShowWait = true;
            timewait = 0;
        }
        // Each answer list is flattened into one colon-separated string, for example 3, 5 and 7
        // become "3:5:7"; an empty list gives an empty string.
        string tTr = string.Join(":", GlobalDataScript.trueAnswer);
        string tFa = string.Join(":", GlobalDataScript.falseAnswer);
        string tSk = string.Join(":", GlobalDataScript.skipAnswer);
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("BCK", showMess);
        obj.AddField("CO", coiGem.CoiFun);
        obj.AddField("GM", coiGem.GemFun);
        obj.AddField("LF", coiGem.LifFun);
        obj.AddField("LV", GlobalDataScript.level);
        obj.AddField("CLV", GlobalDataScript.countLevel);
        obj.AddField("Q3", GlobalDataScript.question3);
        obj.AddField("Q4", GlobalDataScript.question4);
        obj.AddField("Q5", GlobalDataScript.question5);
        obj.AddField("Q6", GlobalDataScript.question6);
        obj.AddField("Q7", GlobalDataScript.question7);
        obj.AddField("CDY", GlobalDataScript.currentDay);
        obj.AddField("TR", tTr);
        obj.AddField("FA", tFa);
        obj.AddField("SK", tSk);
        // The concatenation order here must follow the order of the fields added above, from BCK
        // through SK, with the username last before the suffix. Reordering either side breaks the
        // match between CHK and the fields.
        string tempCHK = ">2Cu" + showMess + coiGem.CoiFun.ToString() + coiGem.GemFun.ToString() + coiGem.LifFun.ToString()
            + GlobalDataScript.level.ToString() + GlobalDataScript.countLevel.ToString() + GlobalDataScript.question3.ToString() + GlobalDataScript.question4.ToString() + GlobalDataScript.question5.ToString() + GlobalDataScript.question6.ToString() + GlobalDataScript.question7.ToString() +
            GlobalDataScript.currentDay + tTr + tFa + tSk + OnlineGameControl.username + "Da51";

        obj.AddField("CHK", encrypt(tempCHK));
        socket.Emit("UpDTOf", obj);

    }
    /// <summary>
    /// Asks for the backed-up offline data. Only the username goes into the check string, and no
    /// wait panel is shown.
    /// </summary>
    public void restoreOfflineData()
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("CHK", encrypt("Cw>5" + OnlineGameControl.username + "qS<9"));
        socket.Emit("RsDTOf", obj);
    }

    // rate messageShow game
    public void checkShowMessageRate()
    {
        // Checks run in priority order. A pending rate prompt wins and is shown once, because
        // rateMessShow is cleared. Next comes the coin video, then the gem video. Each video needs
        // its cooldown timer at or below 0, either the forced flag or a passing roll, and its
        // second flag (showFreeCoin1 or showFreeGem1) set.
        if (rateMessShow)
        {
            rateMessShow = false;
            rateMessageObj.SetActive(true);
            return;
        }
        if (OnlineGameControl.timecoinVideo <= 0)
        {
            if (showFreeCoin || UnityEngine.Random.Range(1, 100) > 50)
            {
                if (showFreeCoin1)
                {
                    showFreeCoin = false;
                    showFreeCoin1 = false;

                    coinFreeVideo.SetActive(true);
                    return;
                }
            }
        }
        // The gem offer is reached only when no coin offer opened above, since that branch
        // returns.
        if (OnlineGameControl.timegemVideo <= 0)
        {
            if (showFreeGem || UnityEngine.Random.Range(1, 100) > 50)
            {
                if (showFreeGem1)
                {
                    showFreeGem = false;
                    showFreeGem1 = false;

                    gemFreeVideo.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Sends the rating state s together with ver. Unlike most requests it does not show the wait
    /// panel.
    /// </summary>
    public void rateChangeServer(int s)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("VR", ver);
        obj.AddField("ST", s);
        string temp = "CWo5" + ver.ToString() + s.ToString() + OnlineGameControl.username + "4<tV";
        obj.AddField("CHK", encrypt(temp));
        socket.Emit("RTCh", obj);

    }


    // video Ads
    public void showVideo(int s)
    {
        // videoSelect is set before the ad is started, so the completion callback knows which
        // reward to grant. Selecting gem (1) or coin (2) also clears the matching forced-offer
        // flag so it does not reappear right away.
        videoSelect = s;
        GetComponent<AdsOnline>().showVideo();
        if (s == 1)
        {
            showFreeGem = false;
        }
        else if (s == 2)
        {
            showFreeCoin = false;
        }
    }

    public void showVideoComplete()
    {
        // Cases 1 and 2 claim a video reward from the server. Cases 3 to 5 resend a friend request
        // and cases 6 to 8 a match request, each with true as the flag. Any other value, including
        // 0, does nothing.
        switch (videoSelect)
        {
            case 1:
                videoAwardServer(videoSelect);
                break;
            case 2:
                videoAwardServer(videoSelect);
                break;
            case 3:
                sendRequestFreind(OnlineGameControl.usernameInfo, true);
                break;
            case 4:
                sendRequestFreind2(true);
                break;
            case 5:
                sendRequestFreind3(true);
                break;
            case 6:
                requestMatchSend(OnlineGameControl.usernameInfo, true);
                break;
            case 7:
                requestMatchSend2(true);
                break;
            case 8:
                requestMatchSend3(true);
                break;
        }

        // Resetting to 0 means a second completion callback with no new showVideo call falls
        // through the switch without granting anything.
        videoSelect = 0;
    }


    /// <summary>
    /// s is the reward kind (1 gem, 2 coin) and is sent as VD and placed in the check string.
    /// </summary>
    public void videoAwardServer(int s)
    {
        ShowWait = true;
        timewait = 0;
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("VD", s);
        string tempCK = "Q>v5" + s.ToString() + OnlineGameControl.username + "7Jka";
        obj.AddField("CHK", encrypt(tempCK));
        socket.Emit("VdGC", obj);
    }

    /// <summary>
    /// Plays allSounds[s] only when s is below the array length; an index past the end is ignored.
    /// </summary>
    public void playSount(int s)
    {
        if (allSounds.Length > s)
        {
            allSounds[s].Play();
        }
    }

    //GoToMenu

    public void go2menu()
    {
        // Errors from closing the socket are swallowed so the main menu scene always loads.
        try
        {
            socket.Close();
        }
        catch (Exception)
        {
        }

        SceneManager.LoadScene("CS_MainMenu");

    }
    /// <summary>
    /// Coroutine that waits wT seconds and then plays the coin ("getstore") or gem ("getstoregem")
    /// collect sequence; any other string ends after the delay. With the clip present the sequence
    /// takes about two more seconds. If the clip is missing, the fly-in and its one-second wait are
    /// skipped, but the collect sound, status animation, GUI update and hiding still happen.
    /// </summary>
    IEnumerator showAnimation(string s, float wT = 0)
    {
        yield return new WaitForSeconds(wT);
        AnimationClip curAC = null;
        switch (s)
        {
            case "getstore":
                coinAnimobj.SetActive(true);
                curAC = coinAnimobj.GetComponent<Animation>().GetClip("get_store_menu");
                if (curAC != null)
                {
                    // The clip is registered on the Animation component under its own name before
                    // it is played by that name.
                    coinAnimobj.GetComponent<Animation>().AddClip(curAC, curAC.name);
                    coinAnimobj.GetComponent<Animation>().Play(curAC.name);
                    soundSource.PlayOneShot(coinSound);
                    yield return new WaitForSeconds(1);
                }

                // sound collect coin
                soundSource.PlayOneShot(coincollectSound);
                status_coin.GetComponent<Animation>().Play("menuAnimation");
                UpdateGui(1); // update gui coin
                yield return new WaitForSeconds(1);
                coinAnimobj.SetActive(false);
                break;
            case "getstoregem":
                gemAnimobj.SetActive(true);
                curAC = gemAnimobj.GetComponent<Animation>().GetClip("get_store_menu");
                if (curAC != null)
                {
                    gemAnimobj.GetComponent<Animation>().AddClip(curAC, curAC.name);
                    gemAnimobj.GetComponent<Animation>().Play(curAC.name);
                    soundSource.PlayOneShot(gemSound);
                    yield return new WaitForSeconds(1);
                }

                // sound collect gem
                soundSource.PlayOneShot(coincollectSound);
                status_gem.GetComponent<Animation>().Play("menuAnimation");
                UpdateGui(10); // update gui gem
                yield return new WaitForSeconds(1);
                gemAnimobj.SetActive(false);
                break;
        }
    }


    // go to event , and set last event time
    public void go2events()
    {
        // When eventNew is positive, the last event id is sent to the server with the wait panel
        // shown. Otherwise cached events are read locally and the first child of newEventObject is
        // hidden. With no events at all, newEventObject is hidden.
        if (eventNew > 0)
        {

            ShowWait = true;
            timewait = 0;

            JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
            string tempChk = "S>5y" + OnlineGameControl.lastEvent.ToString() + OnlineGameControl.username + "2Ak7";

            objT.AddField("EV", OnlineGameControl.lastEvent);
            objT.AddField("CHK", encrypt(tempChk));
            socket.Emit("RdEv", objT);
        }
        else
        {
            if (OnlineGameControl.allEvent.Count > 0)
            {
                newEventObject.transform.GetChild(0).gameObject.SetActive(false);
                GetComponent<EventManager>().readEvents();
            }
            else
            {
                newEventObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends the same EV value as go2events but under a different event name and check wrapping,
    /// without showing the wait panel.
    /// </summary>
    public void updateLastEvent()
    {
        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "W5a3" + OnlineGameControl.lastEvent.ToString() + OnlineGameControl.username + "1<kl";

        objT.AddField("EV", OnlineGameControl.lastEvent);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("UpLEv", objT);
    }

    /// <summary>
    /// fixUIObject must hold at least seven objects, each with a LayoutElement. Heights scale with
    /// the screen: at 1920 pixels high, entry 0 gets 384, entries 1 to 5 get 240 each and entry 6
    /// about 112.9.
    /// </summary>
    private void fixedSizeUIMenu()
    {
        fixUIObject[0].GetComponent<LayoutElement>().preferredHeight = Screen.height / 5f;
        fixUIObject[1].GetComponent<LayoutElement>().preferredHeight = Screen.height / 8f;
        fixUIObject[2].GetComponent<LayoutElement>().preferredHeight = Screen.height / 8f;
        fixUIObject[3].GetComponent<LayoutElement>().preferredHeight = Screen.height / 8f;
        fixUIObject[4].GetComponent<LayoutElement>().preferredHeight = Screen.height / 8f;
        fixUIObject[5].GetComponent<LayoutElement>().preferredHeight = Screen.height / 8f;
        fixUIObject[6].GetComponent<LayoutElement>().preferredHeight = Screen.height / 17f;
    }

    /// <summary>
    /// Requests the profile of usern; both that name and the caller's username go into the check
    /// string.
    /// </summary>
    public void getProfileUser(string usern)
    {

        ShowWait = true;
        timewait = 0;

        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "Z>6r" + usern + OnlineGameControl.username + "8QjL";

        objT.AddField("US", usern);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("GtPrf", objT);
    }



    //set chat activ
    public void setChatActive(bool actv)
    {
        chatActive = actv;
    }

    // go2shop bazaar

    public void go2Shop(string s)
    {
        // When bazaarOk is not true, message 1 is shown and no purchase starts. Setting scene to 3
        // marks a purchase as pending, which saveStore requires. The payload is the Md5Sum of a
        // fixed salt string followed by the product id.
        if (GlobalDataScript.bazaarOk == true)
        {
            GlobalDataScript.scene = 3;
            BazaarPlugin.BazaarIAB.purchaseProduct(s, Md5Sum("PAYLOAD_SALT_PLACEHOLDER" + s));
        }
        else
        {
            showMessage(1);

        }
    }

    /// <summary>
    /// Runs only while a purchase is pending (scene &gt; 0). scene is reset to 0 before sending, so
    /// a repeated callback for the same purchase is ignored until go2Shop runs again. The id and
    /// token are kept in idBu and tok, and saveBuy is set.
    /// </summary>
    public void saveStore(string id, string token)
    {
        if (GlobalDataScript.scene > 0)
        {
            GlobalDataScript.scene = 0;
            saveBuy = true;
            tok = token;
            idBu = id;
            ShowWait = true;
            timewait = 0;

            JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
            string tempChk = "cV>5" + id + token + OnlineGameControl.username + "7kW2";
            objT.AddField("ID", id);
            objT.AddField("TO", token);
            objT.AddField("CHK", encrypt(tempChk));
            socket.Emit("BuyCG", objT);
        }

    }

    // Award 
    public void saveAwardHour(int id)
    {
        // getAwardid is stored before the request, so hideAwardHour can send the same award again.
        ShowWait = true;
        timewait = 0;

        getAwardid = id;

        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "G>2e" + id.ToString() + OnlineGameControl.username + "4Jk3";

        objT.AddField("IDA", id);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("AwHu", objT);
    }

    //hide Award Hour
    public void hideAwardHour()
    {
        // A value above -1 means an award claim is still pending, so closing resends the claim
        // instead of hiding the panels; -1 marks that no claim is pending.
        if (getAwardid > -1)
        {
            saveAwardHour(getAwardid);
        }
        else
        {
            award_obj.SetActive(false);
            award_info_obj.SetActive(false);
        }
    }
    /// <summary>
    /// A negative inx updates every avatar image. Otherwise only slot inx is updated, and only when
    /// it exists. The sprite is loaded from Resources at "Avatar/" + id; "as Sprite" gives null
    /// when nothing matches, which blanks the image.
    /// </summary>
    public void setAvatarImage(int inx, string id)
    {
        if (inx < 0)
        {
            for (int i = 0; i < avatarsPic.Length; i++)
            {
                avatarsPic[i].GetComponent<Image>().sprite = Resources.Load("Avatar/" + id, typeof(Sprite)) as Sprite;
            }
        }
        else
        {
            if (avatarsPic.Length > inx)
            {
                avatarsPic[inx].GetComponent<Image>().sprite = Resources.Load("Avatar/" + id, typeof(Sprite)) as Sprite;
            }
        }
    }


    /// <summary>
    /// Replacing the four rank dictionaries with empty ones makes the next showRank for those types
    /// fetch from the server again. awardRank is not reset here.
    /// </summary>
    public void closeRank()
    {
        timerDaily = false;
        OnlineGameControl.dailyRank = new Dictionary<string, List<string>>();
        OnlineGameControl.ostanRank = new Dictionary<string, List<string>>();
        OnlineGameControl.cityRank = new Dictionary<string, List<string>>();
        OnlineGameControl.countryRank = new Dictionary<string, List<string>>();
    }
    public void showRank(int s)
    {
        // Each rank type is fetched from the server only while its cache dictionary is empty;
        // otherwise the cached data is shown. Types 1 to 4 go through ReadRanks(s) and type 5
        // through awardRanks.
        switch (s)
        {
            case 1:
                if (OnlineGameControl.dailyRank.Count == 0)
                {
                    getRankServer(s);
                }
                else
                {
                    GetComponent<RankManager>().ReadRanks(s);
                }
                break;
            case 2:

                if (OnlineGameControl.ostanRank.Count == 0)
                {
                    getRankServer(s);
                }
                else
                {
                    GetComponent<RankManager>().ReadRanks(s);
                }
                break;
            case 3:
                if (OnlineGameControl.cityRank.Count == 0)
                {
                    getRankServer(s);
                }
                else
                {
                    GetComponent<RankManager>().ReadRanks(s);
                }
                break;
            case 4:
                if (OnlineGameControl.countryRank.Count == 0)
                {
                    getRankServer(s);
                }
                else
                {
                    GetComponent<RankManager>().ReadRanks(s);
                }
                break;
            case 5:
                if (OnlineGameControl.awardRank.Count == 0)
                {
                    getRankServer(s);
                }
                else
                {
                    GetComponent<RankManager>().awardRanks();
                }
                break;
        }
    }

    private void getRankServer(int id)
    {
        // State (2) and city (3) ranks are refused for typeUser 2. Message 16 is shown and nothing
        // is sent.
        if (id == 2 || id == 3)
        {
            if (OnlineGameControl.typeUser == 2)
            {
                showMessage(16);
                return;
            }
        }

        ShowWait = true;
        timewait = 0;

        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "Jf4>" + id.ToString() + OnlineGameControl.IDState + OnlineGameControl.IDCity + OnlineGameControl.username + "Dh5q";

        objT.AddField("IDR", id);
        objT.AddField("OS", OnlineGameControl.IDState);
        objT.AddField("CT", OnlineGameControl.IDCity);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("GtRnk", objT);
    }
    /// <summary>
    /// With an empty avatar catalog, the catalog is requested and the store is not opened on this
    /// call. When it opens, tempAvatar starts as the equipped avatar.
    /// </summary>
    public void showAvatarStore()
    {
        if (OnlineGameControl.Avatars.Count == 0)
        {
            readAvatarServer();
            return;
        }
        store_avatar.SetActive(true);
        OnlineGameControl.tempAvatar = OnlineGameControl.IDAvatar;
        GetComponent<AvatarStoreManager>().ReadAvatars();
    }
    // buy new avatar
    public void buyAvatar(string id)
    {
        // An owned id becomes the preview in slot 3. The store's last child is shown only while
        // the preview differs from the equipped avatar. An unowned id is bought through the server
        // when it is in the catalog and the player can afford it; an id missing from both does
        // nothing after the sound.
        if (allSounds.Length > 2)
        {
            allSounds[2].Play();
        }

        if (OnlineGameControl.allAvatar.Contains(id))
        {
            OnlineGameControl.tempAvatar = id;
            setAvatarImage(3, id);

            if (id != OnlineGameControl.IDAvatar)
            {
                store_avatar.transform.GetChild(store_avatar.transform.childCount - 1).gameObject.SetActive(true);
            }
            else
            {
                store_avatar.transform.GetChild(store_avatar.transform.childCount - 1).gameObject.SetActive(false);
            }
        }
        else
        {

            if (OnlineGameControl.Avatars.ContainsKey(id))
            {
                avatarInfo aInfo = OnlineGameControl.Avatars[id];
                // For example, with a price of 500 and 300 coins, the purchase is not sent.
                // showObjectManage(1) runs instead, and a free coin video is forced for the next
                // offer if its cooldown has run out.
                if (OnlineGameControl.coin >= aInfo.price)
                {
                    buyAvatarServer(id);
                }
                else
                {
                    showObjectManage(1);
                    if (OnlineGameControl.timecoinVideo <= 0)
                    {
                        showFreeCoin = true;
                    }
                }

            }
        }
    }

    private void buyAvatarServer(string id)
    {

        ShowWait = true;
        timewait = 0;

        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "P>53" + id + OnlineGameControl.username + "B1n2";

        objT.AddField("IDA", id);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("BuAv", objT);
    }
    /// <summary>
    /// Sends the preview as the new avatar only when it differs from the equipped one, so closing
    /// without a change makes no request.
    /// </summary>
    public void setAvatarServer()
    {
        if (OnlineGameControl.tempAvatar != OnlineGameControl.IDAvatar)
        {

            ShowWait = true;
            timewait = 0;

            JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
            string tempChk = "N8f6" + OnlineGameControl.tempAvatar + OnlineGameControl.username + "<Gs5";

            objT.AddField("IDA", OnlineGameControl.tempAvatar);
            objT.AddField("CHK", encrypt(tempChk));
            socket.Emit("StAv", objT);
        }
    }

    //showChatmanager

    public void go2chat()
    {

        // An avatarP2 of "0" blocks chat with message 9. Messages are fetched from the server when
        // newMessageD is positive, or when dtlastMessage is positive while no messages are held
        // locally. Otherwise the stored list is shown directly.
        if (OnlineGameControl.curMatch.avatarP2 == "0")
        {
            showMessage(9);
        }
        else
        {
            if (OnlineGameControl.curMatch.newMessageD > 0 || (OnlineGameControl.curMatch.dtlastMessage > 0 && OnlineGameControl.curMatch.messages.Length == 0))
            {

                getMessageServer(OnlineGameControl.curMatch);
            }
            else
            {
                showListMessage();
            }

        }
    }


    private void showListMessage()
    {
        MesInput.text = "";
        // Messages are put in ascending date order before display.
        OnlineGameControl.curMatch.messages = OnlineGameControl.curMatch.messages.OrderBy(c => c.date).ToArray();

        // Unread counters are cleared both on curMatch and on the entry with the same id in
        // Matches, when present. The user data is then saved and the match list updated.
        if (OnlineGameControl.curMatch.newMessage > 0)
        {
            OnlineGameControl.curMatch.newMessage = 0;
            OnlineGameControl.curMatch.newMessageD = 0;
            if (OnlineGameControl.Matches.ContainsKey(OnlineGameControl.curMatch.idm))
            {
                OnlineGameControl.Matches[OnlineGameControl.curMatch.idm].newMessage = 0;
                OnlineGameControl.Matches[OnlineGameControl.curMatch.idm].newMessageD = 0;
            }
            coiGem.saveUserDataOnline();
            GetComponent<MatchManager>().updateNewMessage(OnlineGameControl.curMatch);
        }
        // Each match id is added to messageUpdated at most once.
        if (!OnlineGameControl.messageUpdated.Contains(OnlineGameControl.curMatch.idm))
        {
            OnlineGameControl.messageUpdated.Add(OnlineGameControl.curMatch.idm);
        }

        gamesObjects[1].GetChild(1).GetChild(1).gameObject.SetActive(false);
        // clear gui
        int childs = chatshow_obj.transform.GetChild(0).GetChild(0).childCount;
        if (childs > 0)
        {
            for (int i = 0; i < childs; i++)
            {
                // Destroy takes effect at the end of the frame, so the children stay in place and
                // GetChild(i) indexes remain valid while the loop runs.
                Destroy(chatshow_obj.transform.GetChild(0).GetChild(0).GetChild(i).gameObject);
            }
        }
        gamesObjects[1].gameObject.SetActive(false);
        gamesObjects[2].gameObject.SetActive(true);

        // set new
        chatActive = true;
        chatshow_obj.SetActive(true);
        chatshow_obj.GetComponent<chatManager>().ShowMessage();
    }


    private void getMessageServer(Match m)
    {
        ShowWait = true;
        timewait = 0;

        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        // Sends the locally held message count and the last message date along with the match id.
        string tempChk = "K4>b" + m.idm + m.messages.Length.ToString() + m.dtlastMessage.ToString() + OnlineGameControl.username + "Nx58";

        objT.AddField("IDM", m.idm);
        objT.AddField("CNT", m.messages.Length);
        objT.AddField("LSM", m.dtlastMessage);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("GtCht", objT);
    }

    /// <summary>
    /// Text that is empty after clean is not sent. The timestamp is server time plus elapsed
    /// running seconds in milliseconds: timeServer 1000000 with timeRunning 2.5 gives 1002500. The
    /// message is added to the chat view before it is sent.
    /// </summary>
    public void sendMessage(InputField messageInput)
    {
        string tempMessage = clean(messageInput.text);
        if (tempMessage.Length > 0)
        {
            long tempDat = OnlineGameControl.timeServer + (int)(OnlineGameControl.timeRunning * 1000);
            chatshow_obj.GetComponent<chatManager>().newMessage(tempMessage, tempDat, "0");
            sendMessageServer(OnlineGameControl.curMatch.idm, tempMessage, tempDat);
            messageInput.text = "";
        }
    }

    private void sendMessageServer(string idMatch, string message, long numM)
    {
        // The key "timestamp:matchId" stops a message from being sent twice. A second message to
        // the same match with the same millisecond timestamp is dropped without being sent.
        if (!messageTemp.ContainsKey(numM.ToString() + ":" + idMatch))
        {
            messageTemp.Add(numM.ToString() + ":" + idMatch, message);
            JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
            string tempChk = "1Y5z" + idMatch + numM.ToString() + OnlineGameControl.username + "<8Ha";

            objT.AddField("IDM", idMatch);
            objT.AddField("MS", message);
            objT.AddField("NUM", numM);
            objT.AddField("CHK", encrypt(tempChk));
            socket.Emit("SnCht", objT);
        }
    }

    /// <summary>
    /// Sends the date of the last message seen in a match, without showing the wait panel.
    /// </summary>
    private void saveLastMessage(string idMatch, long dateLast)
    {
        JSONObject objT = new JSONObject(JSONObject.Type.OBJECT);
        string tempChk = "bH5<" + idMatch + dateLast.ToString() + OnlineGameControl.username + "3Lcd";

        objT.AddField("IDM", idMatch);
        objT.AddField("LSM", dateLast);
        objT.AddField("CHK", encrypt(tempChk));
        socket.Emit("UpLMs", objT);
    }
    /// <summary>
    /// Opens the generic message panel; title and message pass through Fa.faConvert3 before
    /// display.
    /// </summary>
    private void showMessage2(string title, string message)
    {
        message_obj.SetActive(true);
        title_message.text = Fa.faConvert3(title);
        text_message.text = Fa.faConvert3(message);
    }
}

/*
 * Holds the online mode's process-wide state as static fields: the player's profile and
 * currencies, numeric limits and counters, friend, request and match tables, rankings, purchases
 * and events. Because they are static, the values outlive scene loads, and other classes read and
 * write them directly; for example, RankItem looks up usernames in the friend and match
 * dictionaries. The small classes avatarInfo, buyItem and eventItem are the value types of the
 * Avatars, allBuy and allEvent dictionaries.
 */
using System;
using System.Runtime;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //Needed for loading scenes

using SocketIO;
using DG.Tweening;

using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Every member shown is static, so no instance of this component is needed to read or change the
/// state.
/// </summary>
public class OnlineGameControl : MonoBehaviour {
    public static bool native3adivery = false;
    public static bool native4adivery = false;
    public static bool native5adivery = true;

    public static int typeUser = 1;
    public static int limitReqFreind = 10;
    public static int limitReqMatch = 10;
    public static int trueQuestion = 0;
    public static int falseQuestion = 0;
    public static int gemVideo = 50;
    public static int coinVideo = 200;
    public static float timegemVideo = 0;
    public static float timecoinVideo = 0;
    public static int videoAds = 3;
    public static int nativeAds = 3;
    public static int fullBanner = 3;
    public static int standardBanner = 3;
    public static bool updateCity = false;
    public static string IDStateTemp = "31";
    public static string IDCityTemp = "0";

    public static int lastEvent = 0;

    public static long timeServer = 0;
    public static float timeRunning = 0;
    public static long vip = 0;
    public static bool haveVip = false;

    public static string IDState = "23";
    public static string IDCity = "0";
    public static string IDAvatar = "1";
    public static string[] allAvatar = {"1"};
    public static string username = "";
    public static string password = "";

    public static int coin = 500;
    public static int gem = 0;
        
    public static int cup = 0;
    public static string email = "";
    public static int gameWin = 0;
    public static int gameLoose = 0;

    public static long lastRequestfr = 0;
    public static long lastRequestmtch = 0;

    public static Match curMatch = new Match();

    public static string tempAvatar = "1";

    public static int dailyRank1 = 2000;
    public static int dailyRank2 = 1000;
    public static int dailyRank3 = 500;

    public static string usernameInfo = "";

    public static string vipCoin = "600";
    public static string vipGem = "130";

    public static List<string> messageUpdated = new List<string>();

    /// <summary>
    /// Computed once, from the screen height at the moment the class is first initialized. Example:
    /// a height of 1920 gives (int)34.56 - 1 = 33. Later changes to the screen size do not update
    /// it.
    /// </summary>
    public static int fontSize = (int)(Screen.height * 0.018f) - 1;

    //Freind and other
    public static Dictionary<string, List<string>> Freinds = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> SearchFreinds = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> reqFreinds = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> myreqFreinds = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> blockFreinds = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> myreqMatch = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> requestMatch = new Dictionary<string, List<string>>();

    //All Match History
    public static Dictionary<string, Match> Matches = new Dictionary<string, Match>();
    public static Dictionary<string, avatarInfo> Avatars = new Dictionary<string, avatarInfo>();

    //Ranking
    public static Dictionary<string, List<string>> dailyRank = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> ostanRank = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> cityRank = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> countryRank = new Dictionary<string, List<string>>();
    public static Dictionary<string, List<string>> awardRank = new Dictionary<string, List<string>>();

    public static Dictionary<string, buyItem> allBuy = new Dictionary<string, buyItem>();
    public static Dictionary<string, eventItem> allEvent = new Dictionary<string, eventItem>();


}

/// <summary>
/// Value type of OnlineGameControl.Avatars, holding a price, an id and a type.
/// </summary>
public class avatarInfo{
    public int price;
    public string id;
    public int type;
}
/// <summary>
/// Value type of OnlineGameControl.allBuy.
/// </summary>
public class buyItem{
    public string idBuy;
    public int countBuy;
    public int mony;
}
/// <summary>
/// Marked [Serializable], unlike avatarInfo and buyItem, so serializers that require the attribute,
/// such as Unity's, accept it.
/// </summary>
[Serializable]
public class eventItem{
    public int idEvent;
    public string title;
    public string message;
    public string url;
    public string butText;
    public string dateStr;
    public long dateActive;

}

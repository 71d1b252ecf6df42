/*
 * Holds shared game state as static fields: version numbers, store choice, sound and music
 * switches, the player's balance and level, question counters and answer arrays, and the current
 * scene. Because they are static, every script reads the same values without needing an instance
 * of this component, and they keep their values across scene loads.
 */
using UnityEngine;

public class GlobalDataScript : MonoBehaviour
{
    public static int ver = 5;

    public static int verNew = 5;

    public static int verBluetooth = 4;

    public static int store = 1; // bazaar 1 , google play 2

    public static string shareText =

        "ذهن خودت رو به چالش بکش! \n من دارم شکوفا رو بازی میکنم. بهت پیشنهاد میکنم حتماً تو هم بازیش کنی. بازی رو میتونی از اینجا دانلود کنی: \n\n کافه بازار: https://cafebazaar.ir/app/com.raldaza.games.shokofa";

    public static bool sound = true;

    public static bool music = true;

    public static int age = 0;

    public static string currentDay = "";

    public static int getAward = 0;

    public static int blcU = 0; //balance user

    public static string user = "";

    public static int timeLife = 0;

    public static int level = 1;

    public static int countLevel = 0;

    public static int trueQ = 0;

    public static int falseQ = 0;

    public static int skipQ = 0;

    public static string dateDailyq = "";

    public static int question3 = 0;
    public static int question4 = 0;
    public static int question5 = 0;
    public static int question6 = 0;
    public static int question7 = 0;



    /// <summary>
    /// The answer arrays start empty rather than null, so reading Length or looping works before
    /// anything fills them.
    /// </summary>
    public static string[] trueAnswer = new string[] { };

    public static string[] falseAnswer = new string[] { };

    public static string[] skipAnswer = new string[] { };

    public static string[] bluetoothAnswer = new string[] { };

    public static bool animPlay = false;

    public static bool bazaarOk = false;

    public static int scene = 1;

    public static bool availableQ = true;
}

/*
 * Helpers for the online menu: an AES-CBC string encryptor that returns Base64, an MD5 hex digest,
 * a character filter for user text, a seconds-to-clock formatter, and three Android intent
 * launchers. Each launcher builds an android.content.Intent through Unity's Java bridge and starts
 * it from UnityPlayer's current activity, so the launchers only work in an Android player. Two of
 * them branch on GlobalDataScript.store to pick a store-specific URI and package. The fields
 * declared here are visible to every part of the partial class.
 */
using System;
using System.IO;
using System.Timers;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using DG.Tweening;

using SocketIO;
using Firebase.Analytics;
public partial class MenuOnline : MonoBehaviour
{
    private int ver = 5;
    private bool showFreeCoin1 = true;
    private bool showFreeGem1 = true;

    private string tok = "";
    private string idBu = "";

    private int getAwardid = -1;

    Dictionary<string, string> messageTemp = new Dictionary<string, string>();
    /// <summary>
    /// Encrypts with Rijndael at a 128-bit block (AES) in CBC mode under keyString and ivString,
    /// and returns the ciphertext as Base64. Default padding rounds the output up to the next 16
    /// bytes. Example: 5 plaintext bytes give one 16-byte block, which Base64 turns into 24
    /// characters.
    /// </summary>
    private static string encrypt(string toEncrypt)
    {
        //text for encryption in sting

        //for converting string to byte or byte to string use encoding class
        byte[] key = System.Text.Encoding.ASCII.GetBytes(keyString);
        // The ASCII bytes of keyString must be 16, 24 or 32 long and those of ivString 16 long, or
        // the Key or IV assignment below throws.
        byte[] iv = System.Text.Encoding.ASCII.GetBytes(ivString);

        using (RijndaelManaged myRijndael = new RijndaelManaged())
        {
            myRijndael.Key = key;
            myRijndael.IV = iv;
            myRijndael.Mode = CipherMode.CBC;

            // CreateEncryptor below receives key and iv directly, so these size settings do not
            // replace the arrays the cipher uses.
            myRijndael.BlockSize = 128;
            myRijndael.KeySize = 256;

            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, myRijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    //For encryption we write data to cryptostream
                    byte[] toEncryptAr = System.Text.Encoding.Default.GetBytes(toEncrypt);
                    // Plaintext bytes come from Encoding.Default, so non-ASCII characters follow
                    // the runtime's default encoding.
                    csEncrypt.Write(toEncryptAr, 0, toEncryptAr.Length);
                    // FlushFinalBlock pads and writes the last block; reading msEncrypt before
                    // this call would miss it.
                    csEncrypt.FlushFinalBlock();

                    //what ever written to cryptostream copy it to array
                    byte[] ret = msEncrypt.ToArray();

                    msEncrypt.Close();

                    msEncrypt.Close();

                    return Convert.ToBase64String(ret); ;
                }
            }

        }


    }

    /// <summary>
    /// Opens the game's page in the store selected by GlobalDataScript.store (1, 2 or 3), each with
    /// its own URI scheme. Stores 1 and 3 also pin the intent to the store app's package so no
    /// other handler is offered. Store 1 uses ACTION_EDIT rather than ACTION_VIEW.
    /// </summary>
    public void go2bazzar()
           {

		AndroidJavaClass jclass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		
		
		switch (GlobalDataScript.store)
		{
		case 1:
			intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_EDIT"));
			intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.raldaza.games.shokofa"));
			intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
			break;
		case 2:
			intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_VIEW"));
			intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "myket://details?id=com.raldaza.games.shokofa"));
			break;
		case 3:
			intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_VIEW"));
			intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "iranapps://app/com.raldaza.games.shokofa?a=comment&r=5"));
			intentObject.Call<AndroidJavaObject>("setPackage", "ir.tgbs.android.iranapp");
			break;
		}

		// jclass is reused for the UnityPlayer class; its currentActivity supplies the Context
		// that startActivity needs.
		jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);


	}
    /// <summary>
    /// Turns a seconds count into a clock string: id 0 gives hours:minutes:seconds, id 1 gives
    /// minutes:seconds, and any other id returns null. Example: 3725 s gives hours floor(1.03)=1,
    /// minutes floor(62.08 % 60)=2 and seconds 5, so "01:02:05"; with id 1 the result is "02:05"
    /// and the hour is dropped. Hours are not wrapped, so 90000 s gives "25:00:00".
    /// </summary>
    public string convert2time(float time, int id)
    {
        string time2 = null;

        switch (id)
        {
            case 0:
                time2 = string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(time / 3600f), Mathf.Floor((time / 60f) % 60), Mathf.Floor(time % 60));
                break;
            case 1:
                time2 = string.Format("{0:00}:{1:00}", Mathf.Floor((time / 60f) % 60), Mathf.Floor(time % 60));
                break;


        }
        return time2;
    }
    /// <summary>
    /// Sends GlobalDataScript.shareText as plain text with a fixed subject through ACTION_SEND. The
    /// intent is wrapped in createChooser so the user picks the receiving app from a list with a
    /// fixed title.
    /// </summary>
    public void shareGame()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "بازی شکوفا");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GlobalDataScript.shareText);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "به اشتراک گذاشتن بازی شکوفا");
        currentActivity.Call("startActivity", jChooser);
    }


    /// <summary>
    /// Builds the same intents as go2bazzar, except that store 2 opens its comment URI instead of
    /// the details URI.
    /// </summary>
    void intent_bazaar_Rate()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        switch (GlobalDataScript.store)
        {
            case 1:
                intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_EDIT"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.raldaza.games.shokofa"));
                intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
                break;
            case 2:
                intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_VIEW"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "myket://comment?id=com.raldaza.games.shokofa"));
                break;
            case 3:
                intentObject.Call<AndroidJavaObject>("setAction", jclass.GetStatic<string>("ACTION_VIEW"));
                intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "iranapps://app/com.raldaza.games.shokofa?a=comment&r=5"));
                intentObject.Call<AndroidJavaObject>("setPackage", "ir.tgbs.android.iranapp");
                break;
        }

        jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);


    }


    /// <summary>
    /// Returns the MD5 digest of the UTF-8 bytes as lowercase hex. Each byte is padded to two
    /// digits, so 0x0A becomes "0a" rather than "a". The 16 digest bytes therefore always give 32
    /// characters, and the final PadLeft(32) leaves the string unchanged.
    /// </summary>
    string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// Removes every &gt;, &lt;, $ and ^, then trims leading and trailing whitespace; other
    /// characters pass through. Example: " &lt;b&gt;$5 " becomes "b5".
    /// </summary>
    public static string clean(string s)
    {
        StringBuilder BadWordFilter = new StringBuilder(s);
        BadWordFilter.Replace(">", "");
        BadWordFilter.Replace("<", "");
        BadWordFilter.Replace("$", "");
        BadWordFilter.Replace("^", "");
        return BadWordFilter.ToString().Trim();

    }

    private bool startConnect = true;
    private string username = "";
    private string password = "";
    private string email = "";
    private bool allowReconnect = true;
}

/*
 * Runs the screen that pairs two devices over Bluetooth before a match. The player picks home or
 * away: home asks coiGem to start discovery and then waits for status strings that the native side
 * sends to reciveOfJava, while away shows a device list filled by AddNew and AddParied as search
 * results arrive. Each listed device becomes a runtime-built button that passes its key to
 * coiGem.joinFun. A "connected" message, or "ok" in recMes, leads through Fade to the
 * question-selection scene with BluetoothController.playerNum set to 1 for home or 2 for away.
 */
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class connectBluetooth : MonoBehaviour
{

    private bool connect = true;
    private bool host = true;
    /// <summary>
    /// Countdown for timerSS, starting at 90 ticks of one second; this file only ever decrements
    /// it.
    /// </summary>
    private int seccond = 90;
    private bool paired = true;
    public GameObject helpObj;
    public AudioClip soundClickon;
    public AudioClip soundClickoff;
    public AudioClip soundClick;
    AudioSource soundSource;
    AudioSource musicSource;
    private static AndroidJavaClass jc;
    private static AndroidJavaObject jo;

    private static int BUTTON_SIZE = 75;
    /// <summary>
    /// Static device tables keyed by the first line of each native message, so a device already
    /// listed gets no second button; the search methods replace them with empty tables.
    /// </summary>
    private static Dictionary<String, String> paireDevice = new Dictionary<String, String>();

    private static Dictionary<String, String> newDevice = new Dictionary<String, String>();

    /// <summary>
    /// Height given to the list panel for the next button; clearlist sets it to 37 and each
    /// CreateButton adds 40.
    /// </summary>
    public static float ypos = 40f;
    private static int kkk = 1;
    public Font uifont;

    public Text Hometxt;
    public Text Awaytext;
    public Text playerlisttxt;
    public Text scantxt;
    public Text pairdtxt;

    public GameObject homebtn;
    public GameObject awaybtn;
    public GameObject waith;
    public GameObject waita;
    public GameObject homeAway;
    public GameObject listPlay;
    public GameObject waitscan;

    CoiGemScript coiGem;

    public Transform Listbt;
    bool connected;
    bool join;
    /// <summary>
    /// Expects a message with at least two newline-separated parts: a key and the text shown on the
    /// button. The waiting indicator is hidden even when the key is a duplicate.
    /// </summary>
    public void AddParied(String s)
    {
        string[] ss = s.Split('\n');
        if (!paireDevice.ContainsKey(ss[0]))
        {
            paireDevice.Add(ss[0], ss[1]);
            CreateButton(Listbt, new Vector3(0, 0, 1), delegate
            {
                selectbt(ss[0]);
            }, ss[1]);
        }
        waitscan.SetActive (false);
    }

    public void AddNew(String s)
    {
        string[] ss = s.Split('\n');
        if (!newDevice.ContainsKey(ss[0]))
        {
            newDevice.Add(ss[0], ss[1]);
            CreateButton(Listbt, new Vector3(0, 0, 1), delegate
            {
                selectbt(ss[0]);
            }, ss[1]);
        }

        waitscan.SetActive (false);
    }
    bool timer;

    bool newD;

    /// <summary>
    /// Handles status strings from the native side; "first" and any unrecognised string change
    /// nothing.
    /// </summary>
    public void reciveOfJava(String s)
    {
        if (s == "first")
        {
            
        }
       else  if (s == "started")
        {
            timer = true;
            StartCoroutine(timerSS());

        }
      

        else if (s == "ntstarted")
        {
            // Discovery did not start, so the home and away choices are offered again.
            homebtn.SetActive(true);
            awaybtn.SetActive(true);
        }
        else if (s == "connected")
        {
            connected = true;
            StartCoroutine (nextStep ("connected"));


        }
    }

    /// <summary>
    /// Waits one second, stops coiGem's thread, waits one more second, then loads the play scene
    /// through Fade.
    /// </summary>
    IEnumerator nextStep(string s)
    {
        if (s == "connected")
        {
            waitscan.SetActive (true);
            yield return new WaitForSeconds (1f);
            coiGem.stopThread ();
            yield return new WaitForSeconds (1f);
            StartCoroutine (Fade ("Go2Play"));

        }
     

    }

    /// <summary>
    /// Clears the old buttons and table first, so results arriving afterwards through AddNew
    /// rebuild the list from empty.
    /// </summary>
    public void searchNewDevice()
    {
        soundSource.PlayOneShot(soundClick);
        clearlist();
        newDevice = new Dictionary<string, string>();
        coiGem.searchNewDevice();
    }

    public void searchPairedDevice()
    {
        soundSource.PlayOneShot(soundClick);
        clearlist();
        paireDevice = new Dictionary<string, string>();
        coiGem.searchPairedDevice();
    }


    public void selectbt(String bt)
    {
        soundSource.PlayOneShot(soundClick);
        coiGem.joinFun(bt);
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so childCount stays fixed during the loop
    /// and every child is reached. The panel width returns to 255 with zero height, and the next
    /// button widens it to 400.
    /// </summary>
    public void clearlist()
    {
        if (Listbt.childCount > 0)
        {
            for (int i = 0; i < Listbt.childCount; i++)
            {
                Destroy(Listbt.GetChild(i).gameObject);
            }
        }
       
        Listbt.GetComponent<RectTransform>().sizeDelta = new Vector2(255f, 0);
        ypos = 37f;
    }

    /// <summary>
    /// Builds the button and its label in code, parenting both under panel. The panel being resized
    /// is always Listbt, whatever panel is passed.
    /// </summary>
    public void CreateButton(Transform panel, Vector3 position, UnityEngine.Events.UnityAction method, string deicename)
    {
        GameObject button = new GameObject();
        button.name = deicename;
        button.transform.parent = panel;
        button.AddComponent<RectTransform>();
        button.AddComponent<Image>();
        button.AddComponent<Button>();

        button.transform.position = position;
        button.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        button.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        button.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
        button.GetComponent<Image>().color = new Color(.2f, .5f, .9f);

       
        button.GetComponent<Button>().onClick.AddListener(method);
        // The panel height is set before ypos grows. After clearlist, the first button sets the
        // height to 37 and ypos to 77, and the second sets the height to 77.
        Listbt.GetComponent<RectTransform>().sizeDelta = new Vector2(400, ypos);
        ypos += 40;

        GameObject text = new GameObject();
        text.name = "text";
        text.transform.parent = button.transform;
        text.AddComponent<RectTransform>();
        text.AddComponent<Text>();

        text.transform.position = position;
        text.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        text.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        text.GetComponent<RectTransform>().sizeDelta = new Vector2(350, 40);
        text.GetComponent<Text>().font = uifont;
        text.GetComponent<Text>().resizeTextForBestFit = true;
        text.GetComponent<Text>().resizeTextMaxSize = 15;
        text.GetComponent<Text>().resizeTextMinSize = 5;
        text.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

        text.GetComponent<Text>().text = deicename;
    }
  



    /// <summary>
    /// Re-starts itself once per second. With seccond at 90, it restores the home and away buttons
    /// after about 90 seconds.
    /// </summary>
    IEnumerator timerSS()
    {
        yield return new WaitForSeconds(1);
        seccond--;
        if (seccond > 0)
        {
            StartCoroutine(timerSS());
        }
        else
        {
            timer = false;
            homebtn.SetActive(true);
            awaybtn.SetActive(true);
            waith.SetActive(false);
            waita.SetActive(false);
        }
    }
    /// <summary>
    /// Clears the BluetoothController state left from an earlier session, then finds the objects
    /// named "SoundSource", "Music" and "CoiGem". Those objects must exist in the scene, or the
    /// lookups fail here.
    /// </summary>
    void Start()
    {
        BluetoothController.startGame = false;
        BluetoothController.step = 0;

        AndroidJNI.AttachCurrentThread();

        StartCoroutine(Fade("IN"));

        soundSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
        musicSource = GameObject.Find("Music").GetComponent<AudioSource>();
        coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
        AndroidJNI.AttachCurrentThread();
        // Keeps a handle to the current Android activity.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
     
        // Mutes sound effects when the global sound setting is off; music is not touched here.
        if (!GlobalDataScript.sound)
        {
            soundSource.mute = true;
        }
        if (!GlobalDataScript.sound)
        {
            soundSource.mute = true;
        }

    }
    public void helpp2()
    {
        Application.OpenURL("http://games.example/help/");
    }
    /// <summary>
    /// Bluetooth is disabled before the scene fades back to the main menu.
    /// </summary>
    public void back2Menu()
    {
        soundSource.PlayOneShot(soundClick);
        coiGem.disableBlueTooth();
        StartCoroutine(Fade("OUT"));
        coiGem.sendAnalytics("back2menu", "bluetooth", "connectScene");
    }
    /// <summary>
    /// Waits 0.1 seconds before acting; "IN" does nothing further.
    /// </summary>
    IEnumerator Fade(string F)
    {
        yield return new WaitForSeconds(.1f);
        switch (F)
        {
            case "OUT":
                SceneManager.LoadScene("CS_MainMenu");
                break;
            case "Go2Play":
                // The player number is appended to the event name, for example "selectQuestion1"
                // for the home side.
                coiGem.sendAnalytics("go2", "bluetooth", "selectQuestion"+BluetoothController.playerNum);
                SceneManager.LoadScene("CS_SelectQuestionBluetoth");


                break;
            case "IN":

                break;
        }

    }

    /// <summary>
    /// Only "ok" moves on to the play scene; any other string is ignored.
    /// </summary>
    public void recMes(String s)
    {
        if (s == "ok")
        {
            StartCoroutine(Fade("Go2Play"));

        }

    }


    /// <summary>
    /// Home is player 1, and it makes this device discoverable rather than showing a list.
    /// </summary>
    public void HomeTeam()
    {
        soundSource.PlayOneShot(soundClick);
        homebtn.SetActive(false);
        awaybtn.SetActive(false);
        waith.SetActive(true);
        waita.SetActive(true);
        coiGem.Discovery();
        BluetoothController.playerNum = 1;
    }



    /// <summary>
    /// Away is player 2; it switches to the device list and starts a search at once, and
    /// searchNewDevice plays the click sound.
    /// </summary>
    public void AwayTeam()
    {
        homebtn.SetActive(false);
        awaybtn.SetActive(false);
        waith.SetActive(true);
        waita.SetActive(true);
        homeAway.SetActive(false);
        listPlay.SetActive(true);
        BluetoothController.playerNum = 2;
        searchNewDevice();
    }


    /// <summary>
    /// The help panel must be active before its "load" animation can play.
    /// </summary>
    public void showHelp()
    {
        helpObj.SetActive(true);
        soundSource.PlayOneShot(soundClickon);
        helpObj.GetComponent<Animation>().Play("load");
    }

    public void hideHelp()
    {
        helpObj.SetActive(false);
        soundSource.PlayOneShot(soundClickoff);
    }


}

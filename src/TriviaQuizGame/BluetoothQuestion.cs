/*
 * Picks five question IDs for a two-device Bluetooth quiz round from an XML question database,
 * sends them to the other device, and waits for the Bluetooth handshake before opening the
 * gameplay scene. Start resets the shared static state of BluetoothController, binds the sound and
 * music sources, and applies saved settings. When playerNum is 1 it runs nextStep("start"), which
 * calls LoadXml after two seconds. LoadXml sorts records into new and already answered IDs,
 * chooses five, and hands them to sendIds, which sets step 5 and starts the waitGameplay coroutine
 * that resends the list until step becomes 6. The class also drives the settings panels, sound and
 * music toggles, sharing, store rating intents and banner ads.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Xml;
using UnityEngine.EventSystems;
using TriviaQuizGame.Types;
using AdiveryUnity;
using TapsellPlusSDK;

namespace TriviaQuizGame {
    /// <summary>
    /// Scene controller for choosing the questions of a Bluetooth match; most of its inspector
    /// fields are settings for a quiz screen, while the Bluetooth flow runs through Start, LoadXml,
    /// sendIds and nextStep.
    /// </summary>
    public class BluetoothQuestion : MonoBehaviour {
        // UI Variables
        public GameObject message_obj;
        public Text title_message;
        public Text text_message;
        private int typeRequest;
        private bool videoAllow;

        private AdiveryUnity.BannerAd banner;
        public GameObject button_sound_on, button_sound_off, button_music_on, button_music_off, waitObj,
            select_setting_object, setting_object;
        private string videoID = "YOUR_TAPSELL_VIDEO_ZONE_ID";
        /// <summary>
        /// Zone passed to TapsellPlus.RequestStandardBannerAd in showBannerStandard.
        /// </summary>
        private string bannerZoneId = "YOUR_TAPSELL_BANNER_ZONE_ID";
        /// <summary>
        /// IDs that are already in GlobalDataScript.bluetoothAnswer; LoadXml uses them only when
        /// fewer than five new IDs exist.
        /// </summary>
        private List<string> oldQuestion = new List<string>();
        /// <summary>
        /// IDs not yet in GlobalDataScript.bluetoothAnswer; LoadXml picks from these first.
        /// </summary>
        private List<string> newQuestion = new List<string>();
        /// <summary>
        /// The five chosen IDs, sorted; they are sent to the other device and copied to
        /// BluetoothController.Questions by the waitGameplay step.
        /// </summary>
        private List<string> choiseQuestion = new List<string>();
        private string currentIdq = "";
        private string currentIdqu = "";

        #region Variables

        /// <summary>
        /// Source text for LoadXml; each "record" element is read for its IDQ and Age children.
        /// </summary>
        public TextAsset questionDB; // reference to the question database
        internal EventSystem eventSystem;
        internal XmlNodeList xmlRecords;
        internal TQGDynamicXML dynamicXML;

        internal string currentCategory;

        [Header("<Question Options>")]
        [Tooltip("The object that displays the current question")]
        public Transform questionObject; // reference to the object where we display the question
        public Transform[] alltypeQuestion; // list of allobject
        internal RectTransform imageObject; // reference to the RectTransform component of the background image - this is used to modify the anchors/position/size of the image if we use the image closeup game mode

        [Tooltip("The objects that display the possible answers")]
        public Transform[] answerObjects; // reference to all the answer objects

        internal int currentAnswer; // which answer is the correct one

        internal string[] tempAnswers; // this is used to randomize the possible answers when we present a new question

        [Tooltip(
            "A list of all possible questions in the game. Each question has a number of correct/wrong answers, a followup text, a bonus value, time, and can also have an image/video as the background of the question")]
        public Question[] questions; // the main list of all the questions in the game
        public Question[] questionsHard; // the main list of all the questions in the game
        internal Question[] questionsTemp;
        internal Question[] questionshardTemp;

        [Tooltip("Randomize the display order of answers when a new question is presented")]
        public bool randomizeAnswers = true; // randomize the display order of answers every time we present a new question?
        bool hardshow = true;
        [Tooltip("The number of the first question being asked. You can change this to start from a higher question number")]
        public int firstQuestion = 1; // the first question that will be asked
        internal int currentQuestion = -1; // the current question asked in the game

        internal bool askingQuestion; // check to see if we are currently asking a question

        [Tooltip(
            "Sort the list of questions from lowest bonus to highest bonus and put them into groups. Use this if you want the questions to be displayed from the easiest to the hardest ( The difficulty of a question is decided by the bonus value you give to it )")]
        public bool sortQuestions; // sort the questions from lowest bonus to the highest, and separate them into groups

        [Tooltip(
            "Randomize the list of questions. Use this if you don't want the questions to appear in the same order every time you play. Combine this with 'sortQuestions' if you want the questions to be randomized within the bonus groups.")]
        public bool randomizeQuestions =
            true; // randomize the order of the questions every time we start a new game? this is executed after sortQuestions

        [Tooltip(
            "Prevent a quiz from repeating questions. Once all questions in a quiz have been asked, they will repeat again.")]
        public bool dontRepeatQuestions = true;

        [Tooltip(
            "How many questions from the current bonus group should be asked before moving on to the next group. If we dont sort the questions by bonus groups, then this value is ignored. If there are several players in the game, the value of Questions Per Group will be multiplied by the number of players, so that each one can have a chance to answer a question from the same group before moving on to the next group")]
        public int questionsPerGroup = 2;

        internal int defaultQuestionsPerGroup; // we need this to reset the questionsPerGroup value

        internal int questionCount; // this is used to count the number of questions according to the settings above

        [Tooltip(
            "Limit the total number of questions asked, regardless of whether we answered correctly or not. Use this if you want to have a strict number of questions asked in the game (ex: 10 questions). If you keep it at 0 the number of questions will not be limited and you will go through all the question groups in the quiz before finishing it")]
        public int questionLimit; // limit the total number of questions asked in the game, 0 for no limit

        internal int questionLimitCount; // same as above (unless we define it from an outside javascript)

        [Tooltip(
            "If we set this time higher than 0, it will override the individual times for each question. The global time does not reset between questions")]
        public float globalTime = 0f; // a global time that will be valid for all questions, 0 for individual times based on each question
        internal float timeLeft = 10f; // how many seconds are left

        internal bool timerRunning;

        [Tooltip("How many seconds do we lose from the timer when we make a mistake")]
        public float timeLoss; // how much will the questions and the overall time be penalized

        [Tooltip("Highlight the correct answer/s when showing the result")]
        public bool showCorrectAnswer = true; // highlight the correct answer/s when showing the result

        [Tooltip(
            "If we are using an image for a closeup game mode, how much should we be zoomed in?")]
        public float imageCloseupZoom; // the amount of zoom applied to the picture in the image closeup game mode

        [Header("<User Interface Options>")]
        [Tooltip(
            "The menu that appears at the start of the game. This is used in the hotseat mode where we show a menu asking how many players want to participate")]
        public Transform startCanvas; // the starting menu where we show the player options in hotseat mode

        internal GameObject timerIcon; // stopwatch image
        internal Image timerBar; // timer bar and its value
        internal Text timerText; // optional timer text

        internal Animation timerAnimated; // animation we play when time is running out

        [Tooltip("Various sounds and their source")]
        public AudioClip soundClickon, soundClickoff, soundClick;

        private AudioSource soundSource, musicSource;

        internal float soundPlayTime;

        internal bool isPaused;

        internal int index, indexB;

        /// <summary>
        /// Found by name in Start; changeSettings, LoadXml and nextStep all go through it to save
        /// data, send Bluetooth messages and log analytics, so Start must run first.
        /// </summary>
        CoiGemScript coiGem;

        /// <summary>
        /// Set in Start to the UnityPlayer class and its current activity.
        /// </summary>
        private static AndroidJavaClass jc;
        private static AndroidJavaObject jo;
        private int stateTimer;
        private int countChildlev;
        private bool answerCorrect;
        private int currQuestion = 1;
        private int countQuestion = 3;
        private bool startGame = true;
        #endregion
        // ************ Settings ************

        // handle a settings button
        public void changeSettings(int s) {
            soundSource.PlayOneShot(soundClick);
            switch (s) {
                case 0:
                    // Each toggle flips the global flag, swaps which on/off button is visible,
                    // applies the change to the audio source and then persists it with
                    // saveUserData.
                    if (GlobalDataScript.sound) {
                        GlobalDataScript.sound = !GlobalDataScript.sound;
                        button_sound_on.SetActive(false);
                        button_sound_off.SetActive(true);

                        soundSource.mute = true;


                    } else {
                        GlobalDataScript.sound = !GlobalDataScript.sound;
                        button_sound_on.SetActive(true);
                        button_sound_off.SetActive(false);

                        soundSource.mute = false;
                    }

                    coiGem.saveUserData();



                    break;
                case 1:
                    if (GlobalDataScript.music) {
                        GlobalDataScript.music = !GlobalDataScript.music;
                        button_music_on.SetActive(false);
                        button_music_off.SetActive(true);
                        musicSource.Stop();

                    } else {
                        GlobalDataScript.music = !GlobalDataScript.music;
                        button_music_on.SetActive(true);
                        button_music_off.SetActive(false);
                        musicSource.Play();
                    }
                    coiGem.saveUserData();


                    break;

                case 2:
                    shareGame();

                    break;
                case 3:
                    intent_bazaar_Rate();
                    break;
                case 4:

                    Application.Quit();
                    break;

                case 5:
                    // Bluetooth is switched off before leaving, so the main menu does not start
                    // with a live connection.
                    coiGem.disableBlueTooth();
                    SceneManager.LoadScene("CS_MainMenu");

                    break;

            }
        }

        /// <summary>
        /// Builds a rating intent for the store chosen by GlobalDataScript.store (1, 2 or 3). For
        /// any other value no case matches, and the intent is sent to startActivity with no action
        /// or data set.
        /// </summary>
        void intent_bazaar_Rate() {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            switch (GlobalDataScript.store) {
                case (1):
                    // Case 1 also sets a target package so the link opens in that store app; case
                    // 2 sets no package, so any app that handles its URI scheme can take it.
                    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));

                    intentObject.Call<AndroidJavaObject>("setData",
                        uriClass.CallStatic<AndroidJavaObject>("parse",
                            "bazaar://details?id=com.raldaza.games.shokofa"));
                    intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
                    break;
                case (2):
                    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
                    intentObject.Call<AndroidJavaObject>("setData",
                        uriClass.CallStatic<AndroidJavaObject>("parse",
                            "myket://comment?id=com.raldaza.games.shokofa"));

                    break;
                case (3):
                    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
                    intentObject.Call<AndroidJavaObject>("setData",
                        uriClass.CallStatic<AndroidJavaObject>("parse",
                            "iranapps://app/com.raldaza.games.shokofa?a=comment&r=5"));
                    intentObject.Call<AndroidJavaObject>("setPackage", "ir.tgbs.android.iranapp");
                    break;

            }

            // The intent is started from Unity's current Android activity.
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        // **** Start *****
        void Start() {
            // Resets the shared handshake state so the waitGameplay loop and the gameplay scene
            // start from step 0 with no game running.
            BluetoothController.startGame = false;
            BluetoothController.step = 0;
            // Ad SDK start-up; both callbacks only log the result.
            TapsellPlus.Initialize("YOUR_TAPSELL_PLUS_APP_KEY",
                            (adNetworkName) => {
                                Debug.Log(adNetworkName + " Initialized Successfully.");
                            }, (error) => {
                                Debug.Log(error.ToString());
                            });
            // GameObject.Find looks these objects up by name, so objects named CoiGem, SoundSource
            // and Music must exist in the scene or GetComponent is called on null and throws.
            coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
            soundSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
            musicSource = GameObject.Find("Music").GetComponent<AudioSource>();
            // Attaches the thread to the JVM before the Java calls below and in the other Android
            // helpers.
            AndroidJNI.AttachCurrentThread();
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Called before the music and sound flags of GlobalDataScript are read below.
            coiGem.checkFileUser();
            coiGem.checkFileGameUser();
            #region Checking Setting
            if (!GlobalDataScript.music) {
                musicSource.Stop();
                button_music_on.SetActive(false);
                button_music_off.SetActive(true);
            }
            if (!GlobalDataScript.sound) {
                soundSource.mute = true;
                button_sound_on.SetActive(false);
                button_sound_off.SetActive(true);
            }
            #endregion
            // Single touch stops two buttons from being pressed at once.
            Input.multiTouchEnabled = false;
            // Only when playerNum is 1 does this scene pick and send questions; otherwise Start
            // only sets up settings and ads.
            if (BluetoothController.playerNum == 1) {
                StartCoroutine(nextStep("start"));
            }
            // showBannerStandard, called next, creates another BannerAd and replaces this
            // reference.
            Adivery.Configure("YOUR_ADIVERY_APP_ID");
            banner = new BannerAd("YOUR_ADIVERY_BANNER_PLACEMENT_ID", BannerAd.TYPE_BANNER, BannerAd.POSITION_BOTTOM);
            banner.OnAdLoaded += BanneronAdLoaded;
            showBannerStandard();
        }

        /// <summary>
        /// Reads every record, splits its IDQ into newQuestion or oldQuestion and picks five IDs.
        /// Example: with 30 new IDs the first five in document order are taken; with 80 new IDs
        /// five distinct ones are drawn at random; with 3 new and 20 old IDs five old ones are
        /// taken and the answered history is cleared.
        /// </summary>
        public void LoadXml() {
            XmlDocument xmldoc = new XmlDocument(); // xml document to be used for loading
            xmldoc.LoadXml(questionDB.text);
            xmlRecords = xmldoc.GetElementsByTagName("record");
            foreach (XmlNode node in xmlRecords) {
                XmlNodeList list = node.ChildNodes;
                // If a record lacks IDQ it is listed under an empty ID, and if it lacks Age it
                // counts as 0; a non-numeric Age makes int.Parse throw a FormatException.
                string IDQ = "";
                int Age = 0;
                foreach (XmlNode child in list) {
                    if (child.Name == "IDQ") {
                        IDQ = child.InnerText;
                    }
                    if (child.Name == "Age") {
                        Age = int.Parse(child.InnerText);
                    }

                }
                // Records whose Age is 55 go into neither list.
                if (Age != 55)
                {
                    // Contains on the string array comes from System.Linq.
                    if (!GlobalDataScript.bluetoothAnswer.Contains(IDQ))
                    {
                        newQuestion.Add(IDQ);
                    }
                    else
                    {
                        oldQuestion.Add(IDQ);
                    }
                }

            }
            // At least five new IDs are needed here; below 50 the selection is fixed, at 50 or
            // more it is random.
            if (newQuestion.Count >= 5) {
                if (newQuestion.Count < 50) {
                    for (int i = 0; i < 5; i++) {
                        choiseQuestion.Add(newQuestion[i]);
                    }
                } else {
                    // Draws random indexes until five distinct IDs are collected; an ID already in
                    // choiseQuestion is drawn again without advancing i.
                    int i = 0;
                    while (i < 5) {
                        int num = (new System.Random()).Next(newQuestion.Count);
                        if (!choiseQuestion.Contains(newQuestion[num])) {
                            i++;
                            choiseQuestion.Add(newQuestion[num]);
                        }
                    }
                }
                // Sorting uses the default string comparer, so "10" comes before "9"; the order
                // sent is the order of the list.
                choiseQuestion.Sort();
                // Joins with ':' so the other device can split the list, for example
                // "12:3:45:7:9".
                string allId = string.Join(":", choiseQuestion.ToArray());
                sendIds(allId);

            } else if (oldQuestion.Count >= 5) {
                if (oldQuestion.Count < 50) {
                    for (int i = 0; i < 5; i++) {
                        choiseQuestion.Add(oldQuestion[i]);
                    }
                } else {
                    int i = 0;
                    while (i < 5) {
                        int num = (new System.Random()).Next(oldQuestion.Count);
                        if (!choiseQuestion.Contains(oldQuestion[num])) {
                            i++;
                            choiseQuestion.Add(oldQuestion[num]);
                        }
                    }
                }
                choiseQuestion.Sort();
                // Only answered questions are left, so the history is cleared and saved, and the
                // next round treats every question as new again.
                GlobalDataScript.bluetoothAnswer = new string[0];
                coiGem.saveUserDataGame();
                string allId = string.Join(":", choiseQuestion.ToArray());
                sendIds(allId);

            } else {
                // Fewer than five questions in both lists: the history is cleared, the miss is
                // logged, and the question selection scene is loaded instead.
                GlobalDataScript.bluetoothAnswer = new string[0];
                coiGem.saveUserDataGame();
                coiGem.sendAnalytics("bluetoothSelectQNot", "ntFind", "question");
                SceneManager.LoadScene("CS_SelectQuestionBluetoth");
            }

        }

        /// <summary>
        /// Sends "idqs&gt;" + IDs + "&gt;" + verBluetooth + "&gt;", sets step 5 to mark that IDs
        /// are out, and starts the loop that waits for the reply.
        /// </summary>
        void sendIds(string allId) {
            coiGem.sendStringBluetooth("idqs>" + allId+">"+GlobalDataScript.verBluetooth.ToString()+">");
            BluetoothController.step = 5;
            StartCoroutine(nextStep("waitGameplay"));

        }

        /// <summary>
        /// String-keyed coroutine: "start" waits then loads questions, "waitGameplay" waits for the
        /// handshake, and any other key ends at once.
        /// </summary>
        IEnumerator nextStep(string s) {
            switch (s) {
                case "start":
                    // Two-second wait before the questions are chosen and sent.
                    yield return new WaitForSeconds(2);
                    LoadXml();
                    break;

                case "waitGameplay":
                    int i = 0;
                    // Published before waiting so the gameplay scene can read the chosen IDs
                    // through BluetoothController.
                    BluetoothController.Questions = choiseQuestion.ToArray();
                    // Polls once a second until another part of the program sets step 6. While
                    // step stays 5 the same message is resent every seventh tick, about at 7 s, 14
                    // s and so on; any other step keeps waiting without resending.
                    while (BluetoothController.step != 6) {
                        yield return new WaitForSeconds(1f);
                        i++;
                        if (BluetoothController.step == 5 && i >= 7) {
                            i = 0;
                            string allId = string.Join(":", choiseQuestion.ToArray());
                            coiGem.sendStringBluetooth("idqs>" + allId+">"+GlobalDataScript.verBluetooth.ToString() + ">");
                        }
                    }
                    // Once step 6 arrives, 100 is taken from CoiFun and saved before startGame is
                    // set and the gameplay scene loads.
                    coiGem.CoiFun -= 100;
                    coiGem.saveUserData();
                    BluetoothController.startGame = true;
                    coiGem.sendAnalytics("bluetoothSelectQOk", "SelectQuestion", "go2GamePlay");
                    SceneManager.LoadScene("CS_GamePlayBluetoth");
                    break;


                default:
                    break;
            }
        }
        /// <summary>
        /// The panel is activated before its load animation is played, since an Animation on an
        /// inactive object does not run.
        /// </summary>
        public void showSettingSelect() {
            select_setting_object.SetActive(true);
            soundSource.PlayOneShot(soundClickon);
            select_setting_object.GetComponent<Animation>().Play("load");

        }
        public void hideSettingSelect() {
            soundSource.PlayOneShot(soundClickoff);
            select_setting_object.SetActive(false);
        }
        /// <summary>
        /// Swaps the selection panel for the full settings panel.
        /// </summary>
        public void showSetting() {
            select_setting_object.SetActive(false);
            setting_object.SetActive(true);
            soundSource.PlayOneShot(soundClickon);
            setting_object.GetComponent<Animation>().Play("load");

        }
        public void hideSetting() {
            soundSource.PlayOneShot(soundClickoff);
            setting_object.SetActive(false);
        }
        // ****** share game **********
        public void shareGame() {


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
        /// Requests a TapsellPlus banner and, on success, passes its responseId to
        /// ShowBannerStandard; request errors are ignored. It also creates, loads and shows an
        /// Adivery banner, so both networks can place a bottom banner.
        /// </summary>
        public void showBannerStandard() {
            TapsellPlus.RequestStandardBannerAd(
                bannerZoneId,
                BannerType.BANNER_320x50,
                (tapsellPlusAdModel) => {
                    ShowBannerStandard(tapsellPlusAdModel.responseId);
                },
                (error) => {
                });
            banner = new BannerAd("YOUR_ADIVERY_BANNER_PLACEMENT_ID", BannerAd.TYPE_BANNER, BannerAd.POSITION_BOTTOM);
            banner.OnAdLoaded += BanneronAdLoaded;
            banner.LoadAd();
            banner.Show();

        }

        /// <summary>
        /// Places the banner with the given response ID at the bottom center, then displays it once
        /// placing succeeds; errors are ignored.
        /// </summary>
        public void ShowBannerStandard(string s) {
            TapsellPlus.ShowStandardBannerAd(s, Gravity.BOTTOM, Gravity.CENTER,
                            (tapsellPlusAdModel) => {
                                TapsellPlus.DisplayStandardBannerAd();
                            }, (error) => {

                            });
        }

        /// <summary>
        /// Hides only the TapsellPlus banner; the Adivery banner held in banner is not touched.
        /// </summary>
        public void hideBannerStandard() {
            TapsellPlus.HideStandardBannerAd();
        }
        /// <summary>
        /// Load event handler attached to each BannerAd; it does nothing.
        /// </summary>
        public void BanneronAdLoaded(object caller, System.EventArgs args) { }

    }

}

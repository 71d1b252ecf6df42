/*
 * Keeps the offline wallet (coins, gems, lives), the sound and music flags, the quiz progress and
 * the online account state in three JSON files under Application.persistentDataPath. Each group is
 * copied between its file and fields here or static fields on GlobalDataScript and
 * OnlineGameControl. A check method loads its file, or, when the file is missing, writes the
 * current values so the next load finds it. Start loads only the wallet and the game progress; the
 * online group loads only when checkFileUserOnline is called. The Bluetooth methods each forward
 * one named call to the Android activity, and sendAnalytics passes one event to Firebase
 * Analytics.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// The offline wallet and settings and the saved account, kept on the "CoiGem" object that lives
/// across scenes. Each group is kept in its own file in Application.persistentDataPath. It also
/// drives the Bluetooth link.
/// </summary>
public class CoiGemScript : MonoBehaviour
{
    public int CoiFun;
    public int GemFun;
    public int LifFun;
    public int GemOnFun;
    public string usernameFun = "";
    public string passwordFun = "";

    /// <summary>
    /// Each group has its own file, so a save rewrites only that group and leaves the other two
    /// files as they were.
    /// </summary>
    private const string userFile = ".[dufv6p^#9o=XZ=#%(_.dat";
    private const string gameFile = ".[dufw6p^#9o=XZ=#%(_.dat";
    private const string onlineFile = ".]dxrW4#^PQ4=ZX=#%(_.dat";

    /// <summary>
    /// The data classes hold public fields, not properties; without IncludeFields System.Text.Json
    /// would write them as {} and every load would give back zeros and nulls.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

    private class UserData
    {
        public int coin, gem, life;
        public bool sound, music;
    }

    private class GameData
    {
        public int level, countLevel, question3, question4, question5, question6, question7;
        public string currentDay;
        public string[] trueAnswer, falseAnswer, skipAnswer, bluetoothAnswer;
    }

    private class OnlineData
    {
        public string username, password;
        public int gemOnline;
        public Dictionary<string, Match> matches;
        public long lastRequestfr, lastRequestmtch;
        public int lastEvent;
        public Dictionary<string, eventItem> allEvent;
    }

    void Start()
    {
        checkFileUser();
        checkFileGameUser();
    }

    /// <summary>
    /// Sound and music are stored with the wallet, so a change to either setting persists only once
    /// this method runs.
    /// </summary>
    public void saveUserData()
    {
        writeFile(userFile, new UserData { coin = CoiFun, gem = GemFun, life = LifFun, sound = GlobalDataScript.sound, music = GlobalDataScript.music });
    }

    public void checkFileUser()
    {
        UserData data = readFile<UserData>(userFile);
        // A missing file is not an error: the in-memory values, which are the field defaults on
        // first run, are written out and nothing is loaded.
        if (data == null)
        {
            saveUserData();
            return;
        }
        CoiFun = data.coin;
        GemFun = data.gem;
        LifFun = data.life;
        GlobalDataScript.sound = data.sound;
        GlobalDataScript.music = data.music;
    }

    public void saveUserDataGame()
    {
        writeFile(gameFile, new GameData
        {
            level = GlobalDataScript.level,
            countLevel = GlobalDataScript.countLevel,
            question3 = GlobalDataScript.question3,
            question4 = GlobalDataScript.question4,
            question5 = GlobalDataScript.question5,
            question6 = GlobalDataScript.question6,
            question7 = GlobalDataScript.question7,
            currentDay = GlobalDataScript.currentDay,
            trueAnswer = GlobalDataScript.trueAnswer,
            falseAnswer = GlobalDataScript.falseAnswer,
            skipAnswer = GlobalDataScript.skipAnswer,
            bluetoothAnswer = GlobalDataScript.bluetoothAnswer
        });
    }

    public void checkFileGameUser()
    {
        // A key absent from the file keeps its default in the new object, so that level or counter
        // becomes 0 and that answer array becomes null.
        GameData data = readFile<GameData>(gameFile);
        if (data == null)
        {
            saveUserDataGame();
            return;
        }
        GlobalDataScript.level = data.level;
        GlobalDataScript.countLevel = data.countLevel;
        GlobalDataScript.question3 = data.question3;
        GlobalDataScript.question4 = data.question4;
        GlobalDataScript.question5 = data.question5;
        GlobalDataScript.question6 = data.question6;
        GlobalDataScript.question7 = data.question7;
        GlobalDataScript.currentDay = data.currentDay;
        GlobalDataScript.trueAnswer = data.trueAnswer;
        GlobalDataScript.falseAnswer = data.falseAnswer;
        GlobalDataScript.skipAnswer = data.skipAnswer;
        GlobalDataScript.bluetoothAnswer = data.bluetoothAnswer;
    }

    public void saveUserDataOnline()
    {
        // The match and event dictionaries are serialized at call time, so the file holds them as
        // they are when this method runs.
        writeFile(onlineFile, new OnlineData
        {
            username = usernameFun,
            password = passwordFun,
            gemOnline = GemOnFun,
            matches = OnlineGameControl.Matches,
            lastRequestfr = OnlineGameControl.lastRequestfr,
            lastRequestmtch = OnlineGameControl.lastRequestmtch,
            lastEvent = OnlineGameControl.lastEvent,
            allEvent = OnlineGameControl.allEvent
        });
    }

    public void checkFileUserOnline()
    {
        OnlineData data = readFile<OnlineData>(onlineFile);
        if (data == null)
        {
            saveUserDataOnline();
            return;
        }
        usernameFun = data.username;
        passwordFun = data.password;
        GemOnFun = data.gemOnline;
        // Matches and allEvent are replaced by the file's dictionaries rather than merged; if the
        // file lacks them, they become null.
        OnlineGameControl.Matches = data.matches;
        OnlineGameControl.lastRequestfr = data.lastRequestfr;
        OnlineGameControl.lastRequestmtch = data.lastRequestmtch;
        OnlineGameControl.lastEvent = data.lastEvent;
        OnlineGameControl.allEvent = data.allEvent;
    }

    public void sendAnalytics(string name, string parameter, string value)
    {
        FirebaseAnalytics.LogEvent(name, parameter, value);
    }

    /// <summary>The current activity, whose Bluetooth plugin links to the other phone; the plugin answers through UnitySendMessage (connectBluetooth, BluetoothController).</summary>
    private static AndroidJavaObject activity()
    {
        // A new AndroidJavaClass is made for every call; each Bluetooth method below is one Call
        // by method name on the current activity.
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Discovery()
    {
        activity().Call("Discovery");
    }

    public void searchNewDevice()
    {
        activity().Call("searchNewDevice");
    }

    public void searchPairedDevice()
    {
        activity().Call("searchPairedDevice");
    }

    public void joinFun(string address)
    {
        activity().Call("joinFun", address);
    }

    public void stopThread()
    {
        activity().Call("stopThread");
    }

    public void sendStringBluetooth(string text)
    {
        activity().Call("sendStringBluetooth", text);
    }

    public void disableBlueTooth()
    {
        activity().Call("disableBlueTooth");
    }

    private static void writeFile(string file, object data)
    {
        // Serializing with the runtime type writes the private data class's fields and overwrites
        // any earlier file of that name.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, file), JsonSerializer.Serialize(data, data.GetType(), jsonOptions));
    }

    private static T readFile<T>(string file) where T : class
    {
        string path = Path.Combine(Application.persistentDataPath, file);
        // Null comes back only when the file is absent; text the serializer cannot read throws to
        // the caller instead.
        return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), jsonOptions) : null;
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The state of a Bluetooth match shared by its scenes: this phone's role (1 host, 2 joiner), the
/// handshake step (5 ids sent, 6 confirmed by the other phone), the five chosen question ids, and
/// whether the match is starting. On the kept "CoiGem" object, it receives the link's text.
/// </summary>
public class BluetoothController : MonoBehaviour
{
    public static int playerNum;
    public static int step;
    public static bool startGame;
    public static string[] Questions = new string[0];

    /// <summary>
    /// A line from the other phone. The joiner gets "idqs>id1:id2:id3:id4:id5>version>": it takes the
    /// ids, and if the version is its own it confirms with "ok" and starts the match. The host gets
    /// "ok", which ends its wait in BluetoothQuestion.
    /// </summary>
    public void recMessage(string text)
    {
        string[] parts = text.Split('>');
        if (parts[0] == "idqs")
        {
            Questions = parts[1].Split(':');
            if (parts[2] == GlobalDataScript.verBluetooth.ToString())
            {
                GetComponent<CoiGemScript>().sendStringBluetooth("ok");
                startGame = true;
                SceneManager.LoadScene("CS_GamePlayBluetoth");
            }
        }
        else if (text == "ok")
        {
            step = 6;
        }
    }
}

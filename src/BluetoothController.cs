using UnityEngine;

/// <summary>
/// The state of a Bluetooth match shared by its scenes: this phone's role (1 host, 2 joiner), the
/// handshake step (5 ids sent, 6 confirmed by the other phone), the five chosen question ids, and
/// whether the match is starting.
/// </summary>
public class BluetoothController : MonoBehaviour
{
    public static int playerNum;
    public static int step;
    public static bool startGame;
    public static string[] Questions = new string[0];
}

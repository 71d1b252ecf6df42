using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The offline main menu, on "Main Camera" in CS_MainMenu: the buttons that lead to the online
/// game and to the Bluetooth game.
/// </summary>
public class Menu : MonoBehaviour
{
    public void go2online()
    {
        SceneManager.LoadScene("CS_MainOnline");
    }

    public void go2bluetooth()
    {
        SceneManager.LoadScene("CS_ConnectBluetooth");
    }
}

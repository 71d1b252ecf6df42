/*
 * Listens on the SocketIO component for "log" events from the server. On the "connect" log it
 * clears startConnect and compares the server's VR value with the local ver. Start wires the
 * handler and launches a 30-second coroutine; if no connect log has arrived by then, the coroutine
 * resets checkError and checkRelod.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using SocketIO;

public class Network : MonoBehaviour
{
    /// <summary>
    /// Static, so all Network instances share one socket reference, and the last Start to run sets
    /// it.
    /// </summary>
    private static SocketIOComponent socket;
    private CoiGemScript coiGem;
    private int ver = 1;
    private bool startConnect = true;
    // Use this for initialization
    void Start()
    {

        // Both lookups go by GameObject name; if either object is missing, Find returns null and
        // GetComponent throws.
        coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
        socket = GameObject.Find("SocketIO").GetComponent<SocketIOComponent>();
        socket.On("log", OnLogServer);
        Network.checkRelod = 0;
        StartCoroutine(connectTimeout());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static int typeError = 0;
    public static bool checkError = false;
    private static int checkRelod = 0;
    private void OnLogServer(SocketIOEvent e)
    {
        Debug.Log(e.data["log"].str);
        Debug.Log(e.ToString());

        string log = e.data["log"].str;

        // Only the "connect" log is handled here. It clears startConnect, so the connectTimeout check
        // below does nothing after it.
        if (log == "connect")
        {
            startConnect = false;
            // VR arrives as a string, and int.Parse throws on non-numeric text, which ends this
            // handler early.
            int nVer = int.Parse(e.data["VR"].str);

            if (ver >= nVer)
            {
                if (!string.IsNullOrEmpty(coiGem.usernameFun))
                {
                    if (!string.IsNullOrEmpty(coiGem.passwordFun))
                    {
                    }
                }
            }

        }


    }

    IEnumerator connectTimeout()
    {
        yield return new WaitForSeconds(30);
        if (startConnect)
        {
            checkError = false;
            Network.checkRelod = 0;
        }
    }

}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The offline main menu, on "Main Camera" in CS_MainMenu: the wallet counters, the buttons that
/// lead to the online game and to the Bluetooth game, the reward animation of the daily wheel,
/// and the store's answers.
/// </summary>
public class Menu : MonoBehaviour
{
    public GameObject message_obj;
    public Text title_message;
    public Text text_message;

    public GameObject coinAnimobj, gemAnimobj, lifeAnimobj;
    public Text coinText, gemText, lifeText;

    private CoiGemScript coiGem;

    void Start()
    {
        coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
        updateCounters();
        // Billing is started with the app's store key; the store answers the listener on this camera.
        BazaarPlugin.BazaarIAB.init("YOUR_BAZAAR_PUBLIC_KEY");
        // The saved sound and music settings, as the online scene applies them.
        if (GlobalDataScript.music == false)
            GameObject.Find("Music").GetComponent<AudioSource>().Stop();
        if (GlobalDataScript.sound == false)
            GameObject.Find("SoundSource").GetComponent<AudioSource>().mute = true;
    }

    public void go2online()
    {
        SceneManager.LoadScene("CS_MainOnline");
    }

    public void go2bluetooth()
    {
        SceneManager.LoadScene("CS_ConnectBluetooth");
    }

    /// <summary>Code 2: the purchase failed or could not be verified.</summary>
    public void showMessage(int s)
    {
        if (s == 2)
        {
            message_obj.SetActive(true);
            title_message.text = Fa.faConvert3("خطا در خرید");
            text_message.text = Fa.faConvert3("خرید انجام نشد. لطفاً دوباره تلاش کنید.");
        }
    }

    /// <summary>Credits a verified purchase of coins or gems from the buy list to the offline wallet.</summary>
    public void saveStore(string id, string token)
    {
        if (GlobalDataScript.scene > 0 && OnlineGameControl.allBuy.ContainsKey(id))
        {
            GlobalDataScript.scene = 0;
            if (id.StartsWith("coin"))
            {
                coiGem.CoiFun += OnlineGameControl.allBuy[id].countBuy;
                showAnimationDaily("getstore");
            }
            else if (id.StartsWith("gem"))
            {
                coiGem.GemFun += OnlineGameControl.allBuy[id].countBuy;
                showAnimationDaily("getstoregem");
            }
            coiGem.saveUserData();
        }
    }

    /// <summary>The reward fly-in of coins ("getstore"), gems ("getstoregem") or a life ("life1store").</summary>
    public void showAnimationDaily(string s)
    {
        StartCoroutine(showAnimation(s));
    }

    IEnumerator showAnimation(string s)
    {
        GameObject animObj = s == "getstore" ? coinAnimobj : s == "getstoregem" ? gemAnimobj : lifeAnimobj;
        animObj.SetActive(true);
        animObj.GetComponent<Animation>().Play("menuAnimation");
        updateCounters();
        yield return new WaitForSeconds(1);
        animObj.SetActive(false);
        GlobalDataScript.animPlay = false;
    }

    private void updateCounters()
    {
        coinText.text = coiGem.CoiFun.ToString();
        gemText.text = coiGem.GemFun.ToString();
        lifeText.text = coiGem.LifFun.ToString();
    }
}

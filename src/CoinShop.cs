/*
 * Controls a video reward button that stays disabled during a cooldown. show computes the
 * remaining seconds as timecoinVideo minus timeRunning and starts a countdown when that is
 * positive. Update lowers the countdown each frame, then re-enables the button with the coin
 * amount at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShop : MonoBehaviour
{
    public Text btnVideoText;
    public GameObject btnVideo;
    public GameObject icon;
    float timer;
    bool showTimer;
    public void show()
    {
        timer = OnlineGameControl.timecoinVideo - OnlineGameControl.timeRunning;
        if (timer > 0)
        {
            showTimer = true;
            btnVideo.GetComponent<Button>().interactable = false;
            btnVideoText.text = "";
            icon.SetActive(false);
        }
        else
        {
            btnVideoText.text = OnlineGameControl.coinVideo + "";
            showTimer = false;
            btnVideo.GetComponent<Button>().interactable = true;
            icon.SetActive(true);
        }
    }

    void Update()
    {
        if (showTimer)
        {
            if (timer > 0)
            {
                // The text refreshes only when the whole-second part drops; with timer 5.02 and
                // delta 0.03 it goes from 5 to 4, so the label updates about once a second.
                if (((int)timer) > ((int)(timer - Time.deltaTime)))
                {
                    btnVideoText.text = Fa.faConvertnum(convert2time((timer)));
                }
                timer -= Time.deltaTime;

            }
            else
            {
                btnVideo.GetComponent<Button>().interactable = true;
                showTimer = false;
                btnVideoText.text = OnlineGameControl.coinVideo + "";
                icon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss; 3725 gives 01:02:05.
    /// </summary>
    public string convert2time(float time)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(time / 3600), // hour 
        Mathf.Floor(time / 60 % 60), // minute 
        Mathf.Floor(time % 60));
    }
}

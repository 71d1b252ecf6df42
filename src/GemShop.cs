/*
 * Drives the gem shop's video button: while a cooldown remains, the button is disabled and shows a
 * countdown; when the cooldown ends, it is re-enabled with the gem amount and its icon. show
 * starts each countdown, and Update advances it only while showTimer is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class GemShop : MonoBehaviour
{
    public Text btnVideoText;
    public GameObject btnVideo;
    public GameObject icon;
    private float timer;
    private bool showTimer;
    public void show()
    {
        // Remaining seconds come from two times kept on OnlineGameControl; zero or less makes the
        // video available at once.
        timer = OnlineGameControl.timegemVideo - OnlineGameControl.timeRunning;
        if (timer > 0)
        {
            showTimer = true;
            btnVideo.GetComponent<Button>().interactable = false;
            btnVideoText.text = "";
            icon.SetActive(false);
        }
        else
        {
            btnVideoText.text = OnlineGameControl.gemVideo.ToString();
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
                // The label is rewritten only when the whole-second part drops, so it changes once
                // per second; with timer 5.02 and a 0.03 frame, 5 > 4 triggers a redraw. Until the
                // first drop the label stays blank.
                if (((int)timer) > ((int)(timer - Time.deltaTime)))
                {
                    btnVideoText.text = Fa.faConvertnum(convert2time(timer));
                }
                timer -= Time.deltaTime;
            }
            else
            {

                btnVideo.GetComponent<Button>().interactable = true;
                showTimer = false;
                btnVideoText.text = OnlineGameControl.gemVideo.ToString();
                icon.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Splits seconds into hours, minutes and seconds; 3725 gives 01:02:05. Hours are not wrapped.
    /// </summary>
    public string convert2time(float time)
    {
        return string.Format("{0:00}:{1:00}:{2:00}",
            Mathf.Floor(time / 3600), Mathf.Floor((time / 60) % 60), Mathf.Floor(time % 60));
    }
}

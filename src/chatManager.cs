/*
 * Renders chat bubbles into content, one per message: left side for the local user, right side for
 * the other player. ShowMessage replays the current match's stored messages and newMessage adds a
 * single one. Both pass text ending in "~" plus a side marker, "0" or "1", to a coroutine. The
 * coroutine fills the text, then waits for end of frame so layout can size the bubble, then sizes
 * the background and sets the time and side styling. lastUser is shared across bubbles, so the
 * avatar shows only when the speaker changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class chatManager : MonoBehaviour
{

    public Transform content;
    public GameObject chatBarPrefab;
    public Sprite user1Sprite;
    public Sprite user2Sprite;
    public Color user1ImageColor;
    public Color user2ImageColor;
    public Sprite user1ChatBarSprite;
    public Sprite user2ChatBarSprite;
    public Color textColor;
    public int fontSize;

    public List<string> chatData = new List<string>();

    VerticalLayoutGroup verticalLayoutGroup;

    public InputField inputField;

    string lastUser;



    void Start()
    {
        verticalLayoutGroup = content.GetComponent<VerticalLayoutGroup>();
    }

    public void ShowMessage()
    {
        // The local avatar comes from IDAvatar and the opponent's from curMatch.avatarP2, loaded
        // before any bubble is styled.
        user1Sprite = Resources.Load<Sprite>("Avatar/" + OnlineGameControl.IDAvatar);
        user2Sprite = Resources.Load<Sprite>("Avatar/" + OnlineGameControl.curMatch.avatarP2);
        for (int i = 0; i < OnlineGameControl.curMatch.messages.Length; i++)
        {
            var tem = OnlineGameControl.curMatch.messages[i].message;
            // A message whose username equals the local username gets marker 0 (left); every other
            // message gets 1.
            if (OnlineGameControl.username == OnlineGameControl.curMatch.messages[i].username)
            {
                tem += "~0";
            }
            else
            {
                tem += "~1";
            }
            StartCoroutine(ShowUserMsgCoroutine(tem, OnlineGameControl.curMatch.messages[i].date));

        }
    }

    /// <summary>
    /// us must be "0" or "1" for the bubble to get side styling; any other value leaves it
    /// unstyled.
    /// </summary>
    public void newMessage(string msg, long date, string us)
    {
        StartCoroutine(ShowUserMsgCoroutine(msg + "~" + us, date));

    }

    IEnumerator ShowUserMsgCoroutine(string msg, long date)
    {
        GameObject chatObj = Instantiate(chatBarPrefab, Vector3.zero, Quaternion.identity);
        chatObj.transform.SetParent(content.transform, false);
        chatObj.SetActive(true);
        ChatListObject clb = chatObj.GetComponent<ChatListObject>();

        // The side marker follows the last '~', so text that itself contains '~' is kept whole.
        string[] arrMsg = { msg.Substring(0, msg.LastIndexOf('~')), msg.Substring(msg.LastIndexOf('~') + 1) };
        // From here msg holds only the text, without the marker.
        msg = arrMsg[0];
        // Font size is 1.8% of screen height: 34 on a 1920-high screen, and 29 for the time label.
        fontSize = (int)(Screen.height * 0.018f);
        clb.parentText.fontSize = fontSize;
        clb.childText.fontSize = fontSize;
        clb.childTextTime.fontSize = fontSize - 5;
        // Only parentText is filled before the wait, so layout measures the bubble from it;
        // childText is filled after the measurement.
        clb.parentText.text = msg + "\n";
        clb.childText.color = Color.black;

        // Rect sizes are read after this yield because the layout has not sized the new bubble
        // until the frame ends.
        yield return new WaitForEndOfFrame();
        float childTextHeight = chatObj.GetComponent<RectTransform>().rect.height;
        float childTextWidth = chatObj.GetComponent<RectTransform>().rect.width;
        // change chatbarImage size
        clb.chatbarImage.rectTransform.sizeDelta = new Vector2(childTextWidth + 5, childTextHeight + 6);

        // change childText size
        clb.childText.rectTransform.sizeDelta = new Vector2(childTextWidth, childTextHeight);
        clb.childText.text = msg + "\n";
        clb.date = date;
        // Dates below 10500 show "--"; larger ones are formatted by dateShow.
        if (date < 10500)
        {
            clb.childTextTime.text = "--";

        }
        else
        {
            clb.childTextTime.text = dateShow(date);
        }


        // On the first bubble lastUser is null, so userImage keeps the prefab's enabled state.
        if (arrMsg[1] == "0")
        {
            // The avatar shows when the previous bubble came from the other side and hides after a
            // bubble from the same side.
            if (lastUser == "1")
            {
                clb.userImage.enabled = true;
            }
            else if (lastUser == "0")
            {
                clb.userImage.enabled = false;
            }
            // change parent chatbar color
            clb.chatbarImage.color = new Color(user1ImageColor.r, user1ImageColor.g, user1ImageColor.b, 1f);
            // change user image
            clb.userImage.sprite = user1Sprite;
            // change parent chatbar sprite
            clb.chatbarImage.sprite = user1ChatBarSprite;
            // change parent chatbar position (this is user1 so on left side)
            clb.userImage.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-26, clb.userImage.transform.parent.GetComponent<RectTransform>().anchoredPosition.y);
            // Left bubbles use fixed x offsets: -3 for the bubble and -26 for the avatar.
            clb.chatbarImage.rectTransform.anchoredPosition = new Vector2(-3, clb.chatbarImage.rectTransform.anchoredPosition.y);
            lastUser = "0";
        }

        // Right bubbles are placed so their right edge meets content's inner edge: x = content
        // width − left and right padding − bubble width, e.g. 800 − 20 − 300 = 480. The avatar
        // then sits 27 units past the end of the text's width.
        if (arrMsg[1] == "1")
        {
            if (lastUser == "0")
            {
                clb.userImage.enabled = true;
            }
            else if (lastUser == "1")
            {
                clb.userImage.enabled = false;
            }
            // change parent chatbar color
            clb.chatbarImage.color = new Color(user2ImageColor.r, user2ImageColor.g, user2ImageColor.b, 1f);
            // change user image
            clb.userImage.sprite = user2Sprite;
            // change parent chatbar
            clb.chatbarImage.sprite = user2ChatBarSprite;
            // change parent chatbar position (this is user2 so on right side)
            clb.chatbarImage.rectTransform.anchoredPosition =
                new Vector2(content.GetComponent<RectTransform>().rect.width -
                (verticalLayoutGroup.padding.left + verticalLayoutGroup.padding.right) - chatObj.GetComponent<RectTransform>().rect.width,
                clb.chatbarImage.rectTransform.anchoredPosition.y);
            // change user image position (this is user2 so on right side)
            clb.userImage.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2((clb.chatbarImage.rectTransform.anchoredPosition.x + clb.parentText.rectTransform.rect.width + 27), clb.userImage.transform.parent.GetComponent<RectTransform>().anchoredPosition.y);
            lastUser = "1";
        }
        // After each bubble, content's anchored y is set to its height.
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, content.GetComponent<RectTransform>().sizeDelta.y);


    }

    /// <summary>
    /// Treats dt as milliseconds after 1970-01-01 plus 4.5 hours and reads the parts from
    /// PersianCalendar. Returns "year/month/day - hh:mm" without zero padding, so 14:05 shows as
    /// "14:5".
    /// </summary>
    public string dateShow(long dt)
    {
        PersianCalendar pc = new PersianCalendar();

        DateTime date1 = new DateTime(1970, 1, 1).AddHours(4.5).AddMilliseconds(dt);

        string year = pc.GetYear(date1).ToString();
        string month = pc.GetMonth(date1).ToString();
        string day = pc.GetDayOfMonth(date1).ToString();
        string hh = pc.GetHour(date1).ToString();
        string mm = pc.GetMinute(date1).ToString();

        return year + "/" + month + "/" + day + " - " + hh + ":" + mm;


    }
}

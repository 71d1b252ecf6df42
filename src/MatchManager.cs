/*
 * Builds and updates the rows of the online home screen's two match lists from
 * OnlineGameControl.Matches. ReadMatch clears both lists and rebuilds every row, and
 * insertToNotEnds adds a single row. The rows map links each match id to its row, so later updates
 * reach the right row. The update methods change the children of rows already in the map and skip
 * ids that have no row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two match lists of the online home screen, built from OnlineGameControl.Matches: finished
/// matches (done 1) in one list and the others in the other, one MatchListItem row per match.
/// Row layout: [0] opponent avatar, [1] opponent name, [2] VIP badge, [3] state, [4] unread badge
/// with its count in child 0, [5] time since the match started.
/// </summary>
public class MatchManager : MonoBehaviour
{
    public Transform ListNotEnds;
    public Transform ListEnds;
    public GameObject items;

    /// <summary>
    /// Only rows made by CreateMatchItem are in this map, so the refresh methods never reach any
    /// other row.
    /// </summary>
    private Dictionary<string, GameObject> rows = new Dictionary<string, GameObject>();

    public void ReadMatch()
    {
        clearlist(ListNotEnds);
        clearlist(ListEnds);
        // The map is replaced because its old entries point at rows that were just destroyed.
        rows = new Dictionary<string, GameObject>();
        foreach (KeyValuePair<string, Match> kvp in OnlineGameControl.Matches)
        {
            // Only done == 1 goes to the finished list; every other value, 3 included, goes to the
            // unfinished list.
            CreateMatchItem(kvp.Value.done == 1 ? ListEnds : ListNotEnds, kvp.Value);
        }
    }

    public void insertToNotEnds(Match m)
    {
        CreateMatchItem(ListNotEnds, m);
    }

    public void updateNewMessage(Match m)
    {
        if (!rows.ContainsKey(m.idm))
            return;
        GameObject badge = rows[m.idm].transform.GetChild(4).gameObject;
        // A count of 0 or less hides the badge, but its text is still set.
        badge.SetActive(m.newMessage > 0);
        badge.transform.GetChild(0).GetComponent<Text>().text = m.newMessage.ToString();
    }

    public void refreshInfoMatch(Match m)
    {
        if (!rows.ContainsKey(m.idm))
            return;
        Transform row = rows[m.idm].transform;
        row.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Avatar/" + m.avatarP2);
        row.GetChild(1).GetComponent<Text>().text = Fa.faConvert3(m.usernameP2);
        row.GetChild(2).gameObject.SetActive(m.vipP2);
    }

    public void refreshStateMatch()
    {
        foreach (KeyValuePair<string, GameObject> kvp in rows)
        {
            if (OnlineGameControl.Matches.ContainsKey(kvp.Key))
                kvp.Value.transform.GetChild(3).GetComponent<Text>().text = stateText(OnlineGameControl.Matches[kvp.Key]);
        }
    }

    public void refreshTimeMatch()
    {
        foreach (KeyValuePair<string, GameObject> kvp in rows)
        {
            if (OnlineGameControl.Matches.ContainsKey(kvp.Key))
                kvp.Value.transform.GetChild(5).GetComponent<Text>().text = timeText(OnlineGameControl.Matches[kvp.Key]);
        }
    }

    private void CreateMatchItem(Transform panel, Match m)
    {
        GameObject instance = Instantiate(items, Vector3.zero, transform.rotation);
        instance.name = m.idm;
        // The row must be in the map before refreshInfoMatch and updateNewMessage run, because
        // both look it up by idm and return early when it is missing.
        rows[m.idm] = instance;
        instance.GetComponent<MatchListItem>().setData(m.idm, GetComponent<MenuOnline>());
        refreshInfoMatch(m);
        instance.transform.GetChild(3).GetComponent<Text>().text = stateText(m);
        updateNewMessage(m);
        instance.transform.GetChild(5).GetComponent<Text>().text = timeText(m);
        // After parenting, scale and local position are reset so the row sits at the panel origin
        // at its own size.
        instance.transform.SetParent(panel);
        instance.transform.position = Vector3.zero;
        instance.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        instance.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    /// <summary>Finished: won or lost; played and waiting for the opponent; else the player's turn.</summary>
    private string stateText(Match m)
    {
        switch (m.done)
        {
            case 1:
                return Fa.faConvert3(m.winner == OnlineGameControl.username ? "بردی" : "باختی");
            case 3:
                return Fa.faConvert3("منتظر حریف");
            default:
                return Fa.faConvert3("نوبت شما");
        }
    }

    private string timeText(Match m)
    {
        // The server's clock in milliseconds, advanced by the seconds the app has run. For a start
        // 150000 ms earlier this gives 2 minutes; 90 minutes gives 1 hour; 3000 minutes gives 2
        // days, with every division rounding down.
        long now = OnlineGameControl.timeServer + (long)(OnlineGameControl.timeRunning * 1000);
        long minutes = (now - m.dtstartP1) / 60000;
        if (minutes < 60)
            return Fa.faConvert3(minutes + " دقیقه پیش");
        if (minutes < 24 * 60)
            return Fa.faConvert3(minutes / 60 + " ساعت پیش");
        return Fa.faConvert3(minutes / (24 * 60) + " روز پیش");
    }

    private void clearlist(Transform list)
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during this
        // loop and every index stays valid.
        for (int t = 0; t < list.childCount; t++)
        {
            Destroy(list.GetChild(t).gameObject);
        }
    }
}

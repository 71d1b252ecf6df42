/*
 * Builds the leaderboard screens from rank tables held as static dictionaries on
 * OnlineGameControl. ReadRanks picks one table by id, clears the scrolling list, turns on the
 * matching tab menu and calls CreateButtonplayer once per entry to instantiate and fill a row
 * prefab. refreshListRanks repeats this for the id last kept in idfm. awardRanks fills three fixed
 * top-place slots from the award table, and showUserInfo fills the player popup, whose GameObject
 * is also handed to each row's RankItem. Every entry is a List<string> read by position, so its
 * field order must match what all three fillers expect.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;

public class RankManager : MonoBehaviour {
    public static bool getFM = false;
    public GameObject userInfo;

    public GameObject rankspanel;
    public Transform Listfri;
    public GameObject items;
    /// <summary>
    /// Number of rows created by the last ReadRanks call; reset to zero at its start.
    /// </summary>
    int numlistp = 0;

    ShowStateCity statecity = new ShowStateCity();
    public static string[] freindsOnlinelist = { };

    MenuOnline menuOnline;

    /// <summary>
    /// Id of the table last shown (1 daily, 2 ostan, 3 city, 4 country); starting at 1 means a
    /// refresh before any ReadRanks call shows the daily table.
    /// </summary>
    public int idfm = 1;
    public GameObject[] dailyMenu;
    public GameObject ostanMenu;
    public GameObject cityMenu;
    public GameObject countryMenu;
    public GameObject rankAward_obj;
    public GameObject[] rankAward_list;

    GameObject instance;

    void Start()
    {
        this.menuOnline = this.gameObject.GetComponent<MenuOnline>();

        // Cells are 72% of screen width wide with a 780:160 width-to-height ratio; a
        // 1000-pixel-wide screen gives 720 by about 147.7.
        float panelsize = ((Screen.width * 72f) / 100f);
        float panelsizey = (panelsize * 160) / 780;
        Vector2 newrectsize = new Vector2(panelsize, panelsizey);
        this.Listfri.GetComponent<GridLayoutGroup>().cellSize = newrectsize;
    }

    public void showUserInfo(string username, string avatarID, string vip, string cup, string gameWin, string gameLoose, string ostan, string city)
    {
        // Records the shown player's name in shared static state before the popup is filled.
        OnlineGameControl.usernameInfo = username;
        // The popup is addressed purely by child index, so reordering its hierarchy breaks these
        // paths; child 2 holds avatar, name and VIP badge, child 3 the stats and location texts.
        userInfo.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().sprite = Resources.Load("Avatar/" + avatarID, typeof(Sprite)) as Sprite;
        userInfo.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = username;

        if (vip == "1")
            userInfo.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(true);
        else
            userInfo.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(false);

        userInfo.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = cup;
        userInfo.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(1).GetComponent<Text>().text = gameWin;
        userInfo.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(2).GetComponent<Text>().text = gameLoose;

        userInfo.transform.GetChild(0).GetChild(3).GetChild(1).GetChild(0).GetComponent<Text>().text = statecity.getstate(ostan);
        userInfo.transform.GetChild(0).GetChild(3).GetChild(1).GetChild(1).GetComponent<Text>().text = statecity.getcity(ostan, city);

        // Child 4's button is disabled when the name is a key in the friends table, either friend
        // request table or the block table.
        if (OnlineGameControl.Freinds.ContainsKey(username) || OnlineGameControl.reqFreinds.ContainsKey(username) || OnlineGameControl.myreqFreinds.ContainsKey(username) || OnlineGameControl.blockFreinds.ContainsKey(username))
            userInfo.transform.GetChild(0).GetChild(4).GetComponent<Button>().interactable = false;
        else
            userInfo.transform.GetChild(0).GetChild(4).GetComponent<Button>().interactable = true;

        // Child 5's button is disabled while a match request exists in either direction or the
        // player is blocked.
        if (OnlineGameControl.myreqMatch.ContainsKey(username) || OnlineGameControl.requestMatch.ContainsKey(username) || OnlineGameControl.blockFreinds.ContainsKey(username))
            userInfo.transform.GetChild(0).GetChild(5).GetComponent<Button>().interactable = false;
        else
            userInfo.transform.GetChild(0).GetChild(5).GetComponent<Button>().interactable = true;

        userInfo.SetActive(true);
    }

    public void refreshListRanks()
    {        
        ReadRanks(idfm);
    }

    public void awardRanks()
    {        
        List<string> ranksData = new List<string>();
        // Keys are place numbers as strings; only 1 to 3 are drawn, each into rankAward_list[key -
        // 1], so key "2" fills the second slot and key "7" is skipped. A non-numeric key makes
        // int.Parse throw and ends the loop.
        foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.awardRank)
        {
            ranksData = OnlineGameControl.awardRank[kvp.Key];
            if ((int.Parse(kvp.Key) < 4) && (int.Parse(kvp.Key) > 0))
            {
                // The current player's own entry gets the same highlight color that
                // CreateButtonplayer uses for list rows.
                if (ranksData[1] == OnlineGameControl.username)
                {
                    rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(0).GetComponent<Image>().color = new Color(0.1613564f, 0.4037825f, 0.9245283f);
                    rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(2).GetChild(0).GetComponent<Image>().color = new Color(0.1613564f, 0.4037825f, 0.9245283f);
                }
                // Field layout: 0 place text, 1 username, 2 avatar id, 3 and 4 state and city
                // codes, 5 VIP flag, 6 to 8 integers for RankItem, 9 the value shown in child 8.
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(1).GetComponent<Text>().text = ranksData[0];
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(3).GetComponent<Text>().text = ranksData[1];
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load("Avatar/" + ranksData[2], typeof(Sprite)) as Sprite;
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(4).GetComponent<Text>().text = statecity.getstate(ranksData[3]);
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(5).GetComponent<Text>().text = statecity.getcity(ranksData[3], ranksData[4]);
                rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(8).GetComponent<Text>().text = ranksData[9];               
                // In award slots the VIP badge is the third child from the end, unlike list rows
                // where it is the last child.
                if (ranksData[5] == "1")
                {
                    rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(rankAward_list[int.Parse(kvp.Key) - 1].transform.childCount - 3).gameObject.SetActive(true);
                    rankAward_list[int.Parse(kvp.Key) - 1].GetComponent<RankItem>().setInformation(ranksData[1], ranksData[2], int.Parse(ranksData[6]), int.Parse(ranksData[7]), int.Parse(ranksData[8]), ranksData[3], ranksData[4], true, userInfo);
                }
                else
                {
                    rankAward_list[int.Parse(kvp.Key) - 1].transform.GetChild(rankAward_list[int.Parse(kvp.Key) - 1].transform.childCount - 3).gameObject.SetActive(false);
                    rankAward_list[int.Parse(kvp.Key) - 1].GetComponent<RankItem>().setInformation(ranksData[1], ranksData[2], int.Parse(ranksData[6]), int.Parse(ranksData[7]), int.Parse(ranksData[8]), ranksData[3], ranksData[4], false, userInfo);
                }
            }            
            ranksData = new List<string>();
        }
        // Slots are never reset here, so a slot whose key is absent keeps whatever it showed
        // before.
        rankAward_obj.SetActive(true);
    }
    
    /// <summary>
    /// Shows one rank table: 1 daily, 2 ostan, 3 city, 4 country. Any other id leaves every tab
    /// menu hidden and the list empty while still opening the panel.
    /// </summary>
    public void ReadRanks(int id)
    {
        // The scrollbar is set to 1 both before rebuilding and again at the end, after the new
        // rows have changed the content size.
        Listfri.parent.parent.GetChild(1).GetComponent<Scrollbar>().value = 1;
        idfm = id;
        // Unity's Destroy takes effect at the end of the frame, so the old rows still sit under
        // Listfri while the new ones are added during this call.
        clearlist();

        List<string> ranksData = new List<string>();

        numlistp = 0;
        // All tab menus are hidden first so only the branch taken below turns its own menu back
        // on.
        for (int mk=0; mk< dailyMenu.Length; mk++)
        {
            dailyMenu[mk].SetActive(false);
        }
        ostanMenu.SetActive(false);
        cityMenu.SetActive(false);
        countryMenu.SetActive(false);
        rankspanel.SetActive(true);
        switch (id)
        {
            case 1:
                for (int mk = 0; mk < dailyMenu.Length; mk++)
                {
                    dailyMenu[mk].SetActive(true);
                }
                // Rows appear in the dictionary's enumeration order; nothing here sorts them.
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.dailyRank)
                {
                    ranksData = OnlineGameControl.dailyRank[kvp.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), ranksData, id);
                    numlistp += 1;
                    ranksData = new List<string>();
                }
                break;
            case 2:
                ostanMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.ostanRank)
                {
                    ranksData = OnlineGameControl.ostanRank[kvp.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), ranksData, id);
                    numlistp += 1;
                    ranksData = new List<string>();
                }
                break;
            case 3:
                cityMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.cityRank)
                {
                    ranksData = OnlineGameControl.cityRank[kvp.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), ranksData, id);
                    numlistp += 1;
                    ranksData = new List<string>();
                }
                break;
            case 4:
                countryMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.countryRank)
                {
                    ranksData = OnlineGameControl.countryRank[kvp.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), ranksData, id);
                    numlistp += 1;
                    ranksData = new List<string>();
                }
                break;
        }
        Listfri.parent.parent.GetChild(1).GetComponent<Scrollbar>().value = 1;        
    }

    /// <summary>
    /// Instantiates one row prefab named after ranks[1], fills its texts and avatar, and passes
    /// ranks[6] to ranks[8] as integers to its RankItem; position and idf are not read.
    /// </summary>
    public void CreateButtonplayer(Transform panel, Vector3 position, List<string> ranks, int idf)
    {
        instance = Instantiate(items, Vector3.zero, this.transform.rotation);
        instance.name = ranks[1]; 
        if (ranks[1] == OnlineGameControl.username)
        {
            instance.transform.GetChild(0).GetComponent<Image>().color = new Color(0.1613564f, 0.4037825f, 0.9245283f);
            instance.transform.GetChild(2).GetChild(0).GetComponent<Image>().color = new Color(0.1613564f, 0.4037825f, 0.9245283f);
        }
        instance.transform.GetChild(1).GetComponent<Text>().text = ranks[0];
        instance.transform.GetChild(3).GetComponent<Text>().text = ranks[1];
        instance.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load("Avatar/"+ranks[2], typeof(Sprite)) as Sprite;
        instance.transform.GetChild(4).GetComponent<Text>().text = statecity.getstate(ranks[3]);
        instance.transform.GetChild(5).GetComponent<Text>().text = statecity.getcity(ranks[3], ranks[4]);
        // Child 8 shows the last element, which in a ten-field entry is the same index 9 that
        // awardRanks reads.
        instance.transform.GetChild(8).GetComponent<Text>().text = ranks[ranks.Count-1];
        // The VIP badge is the prefab's last child; it is only switched on here, never off.
        if (ranks[5] == "1")
        {
            instance.transform.GetChild(instance.transform.childCount-1).gameObject.SetActive(true);
            instance.GetComponent<RankItem>().setInformation(ranks[1], ranks[2], int.Parse(ranks[6]), int.Parse(ranks[7]), int.Parse(ranks[8]), ranks[3], ranks[4], true, userInfo);
        }
        else
            instance.GetComponent<RankItem>().setInformation(ranks[1], ranks[2], int.Parse(ranks[6]), int.Parse(ranks[7]), int.Parse(ranks[8]), ranks[3], ranks[4], false,userInfo);

        // After parenting, the GridLayoutGroup on the list sizes and places the row from the
        // cellSize set in Start; localScale is reset because SetParent keeps the world transform
        // by default.
        instance.transform.SetParent(panel);
        instance.transform.position = Vector3.zero;
        instance.GetComponent<RectTransform>().sizeDelta = new Vector3((Screen.width / 3f), 300, 0);
        instance.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        instance.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop and
    /// every index is visited.
    /// </summary>
    public void clearlist()
    {
        if (Listfri.childCount > 0)
        {
            for (int t = 0; t < Listfri.childCount; t++)
            {
                Destroy(Listfri.GetChild(t).gameObject);
            }
        }
    }

}

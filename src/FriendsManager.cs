/*
 * Builds and refreshes the friend screens as grids of rows cloned from one prefab, fed by the
 * username-keyed dictionaries on OnlineGameControl. ReadFriends picks one of four dictionaries by
 * tab id, shows that tab's header menu and fills Listfri. ReadFriendsearch fills ListfriSearch
 * from the search results instead. Every row's children are reached by fixed index, and of
 * children 12 to 16 exactly one action group is left active per row. runSearch and idfm record
 * which view is showing, so refreshListFreinds can redraw the right one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendsManager : MonoBehaviour
{
    public static bool getFMS = false;
    public static bool getFM = false;

    public GameObject friendspanel;
    public Transform Listfri;
    public Transform ListfriSearch;
    public GameObject items;
    /// <summary>
    /// Counts the dictionary entries walked by the last ReadFriends or ReadFriendsearch, including
    /// an entry for the player's own username, which gets no row.
    /// </summary>
    private int numlistp = 0;
    private MenuOnline menuOnline;

    /// <summary>
    /// Tab id last passed to ReadFriends; refreshListFreinds reuses it to rebuild the same tab.
    /// </summary>
    public int idfm = 0;

    public static string[] freindsOnlinelist = new string[0];

    public GameObject friendMenu;
    public GameObject requestMenu;
    public GameObject myrequestMenu;
    public GameObject blockMenu;

    /// <summary>
    /// Set between showSearch and hideSearch; while set, refreshListFreinds updates the search rows
    /// in place instead of rebuilding the tab list.
    /// </summary>
    private bool runSearch = false;
    ShowStateCity statecity = new ShowStateCity();
    /// <summary>
    /// Most recently created row, shared by both row builders and only meaningful within one call.
    /// </summary>
    GameObject instance;
    /// <summary>
    /// Sizes both grids to three cells across the screen with a 225 by 285 aspect; for a 900 pixel
    /// wide screen each cell is 300 wide and 300 * 285 / 225 = 380 tall.
    /// </summary>
    void Start()
    {
        menuOnline = gameObject.GetComponent<MenuOnline>();
        float cellWidth = (Screen.width ) / 3f;
        float cellHeight = (cellWidth * 285.0f) / 225.0f;
        Vector2 cellSize = new Vector2(cellWidth, cellHeight);
        Listfri.GetComponent<GridLayoutGroup>().cellSize = cellSize;
        ListfriSearch.GetComponent<GridLayoutGroup>().cellSize = cellSize;
    }
    public void showSearch()
    {
        this.runSearch = true;
        // Old results are dropped and their rows destroyed, so the search grid stays empty until
        // ReadFriendsearch runs again.
        OnlineGameControl.SearchFreinds.Clear();
        clearlists();
    }
    public void hideSearch()
    {
        this.runSearch = false;
    }
    public void refreshListFreinds()
    {
        if (!this.runSearch)
        {
            ReadFriends(this.idfm);
        }
        else
        {
            // Search rows are kept and only their action groups are recomputed, so a relationship
            // change shows without running another search.
            refreshSearchButtons();
        }
    }
    /// <summary>
    /// Tab ids map to dictionaries as 0 Freinds, 1 reqFreinds, 2 myreqFreinds and 3 blockFreinds,
    /// each keyed by username with a player record as its value; rows appear in the dictionary's
    /// enumeration order.
    /// </summary>
    public void ReadFriends(int id)
    {

        idfm = id;
        clearlist();
        List<string> temp = new List<string>();
        numlistp = 0;
        // All four header menus are hidden so only the one chosen by the switch is left showing;
        // an id outside 0 to 3 leaves the panel open with no header and no rows.
        friendMenu.SetActive(false);
        requestMenu.SetActive(false);
        myrequestMenu.SetActive(false);
        blockMenu.SetActive(false);

        friendspanel.SetActive(true);
        switch (id)
        {
            case 0:
                friendMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> item in OnlineGameControl.Freinds)
                {
                    temp = OnlineGameControl.Freinds[item.Key];
                    // The tab id is passed on so every row shows the action group for this list,
                    // child 12 plus the id.
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), temp, id);
                    numlistp++;
                    temp = new List<string>();
                }
                break;
            case 1:
                requestMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> item in OnlineGameControl.reqFreinds)
                {
                    temp = OnlineGameControl.reqFreinds[item.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), temp, id);
                    numlistp++;
                    temp = new List<string>();
                }
                break;
            case 2:
                myrequestMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> item in OnlineGameControl.myreqFreinds)
                {
                    temp = OnlineGameControl.myreqFreinds[item.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), temp, id);
                    numlistp++;
                    temp = new List<string>();
                }
                break;
            case 3:
                blockMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> item in OnlineGameControl.blockFreinds)
                {
                    temp = OnlineGameControl.blockFreinds[item.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), temp, id);
                    numlistp++;
                    temp = new List<string>();
                }
                break;
        }
    }
    /// <summary>
    /// Unlike ReadFriends, this leaves the header menus and idfm alone and only replaces the rows
    /// of the search grid.
    /// </summary>
    public void ReadFriendsearch()
    {
        clearlists();
        List<string> temp = new List<string>();
        numlistp = 0;
        foreach (KeyValuePair<string, List<string>> item in OnlineGameControl.SearchFreinds)
        {
            temp = OnlineGameControl.SearchFreinds[item.Key];
            CreateButtonplayers(ListfriSearch, new Vector3(0, 0, 1), temp);
            numlistp++;
            temp = new List<string>();
        }
    }

    /// <summary>
    /// Clones the row prefab for one player record and parents it under panel. Record entries are
    /// read by position: [0] username, [1] avatar sprite name under Resources/Avatar, [2] and [3]
    /// given to ShowStateCity for the state and city labels, [4] to [6] copied into children 6 to
    /// 8, and a final entry that turns on the row's last child when it equals "1".
    /// </summary>
    public void CreateButtonplayer(Transform panel, Vector3 position, List<string> friends, int idf)
    {
        // The player's own record gets no row; every other record must hold at least seven entries
        // for the reads below.
        if (friends[0] != OnlineGameControl.username)
        {
            instance =
               GameObject.Instantiate(items, Vector3.zero, transform.rotation);
            // The row is named after the username. refreshSearchButtons later looks the relationship up
            // by this name, so the name must stay equal to friends[0].
            instance.name = friends[0];

            instance.transform.GetChild(3).GetComponent<Text>().text = friends[0];
            instance.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Avatar/" + friends[1]);
            instance.transform.GetChild(4).GetComponent<Text>().text = statecity.getstate(friends[2]);
            instance.transform.GetChild(5).GetComponent<Text>().text = statecity.getcity(friends[2], friends[3]);
            instance.transform.GetChild(6).GetComponent<Text>().text = friends[4];
            instance.transform.GetChild(7).GetComponent<Text>().text = friends[5];
            instance.transform.GetChild(8).GetComponent<Text>().text = friends[6];
            // The flag is always the last entry, whatever the record length; the last child is
            // never switched off here, so otherwise it keeps the prefab's state.
            if (friends[friends.Count - 1] == "1")
                instance.transform.GetChild(instance.transform.childCount - 1).gameObject.SetActive(true);

            // Case n activates child 12 + n and hides the others; child 16 is used only by search
            // rows, and an idf outside 0 to 3 leaves children 12 to 16 as the prefab has them.
            switch (idf)
            {
                case 0:
                    instance.transform.GetChild(12).gameObject.SetActive(true);
                    instance.transform.GetChild(13).gameObject.SetActive(false);
                    instance.transform.GetChild(14).gameObject.SetActive(false);
                    instance.transform.GetChild(15).gameObject.SetActive(false);
                    instance.transform.GetChild(16).gameObject.SetActive(false);
                    break;
                case 1:
                    instance.transform.GetChild(12).gameObject.SetActive(false);
                    instance.transform.GetChild(13).gameObject.SetActive(true);
                    instance.transform.GetChild(14).gameObject.SetActive(false);
                    instance.transform.GetChild(15).gameObject.SetActive(false);
                    instance.transform.GetChild(16).gameObject.SetActive(false);
                    break;
                case 2:
                    instance.transform.GetChild(12).gameObject.SetActive(false);
                    instance.transform.GetChild(13).gameObject.SetActive(false);
                    instance.transform.GetChild(14).gameObject.SetActive(true);
                    instance.transform.GetChild(15).gameObject.SetActive(false);
                    instance.transform.GetChild(16).gameObject.SetActive(false);
                    break;
                case 3:
                    instance.transform.GetChild(12).gameObject.SetActive(false);
                    instance.transform.GetChild(13).gameObject.SetActive(false);
                    instance.transform.GetChild(14).gameObject.SetActive(false);
                    instance.transform.GetChild(15).gameObject.SetActive(true);
                    instance.transform.GetChild(16).gameObject.SetActive(false);
                    break;

            }
            // SetParent keeps the world transform by default, so scale and positions are reset
            // afterwards to place the row in the grid's local space at unit scale, a third of the
            // screen wide and 300 high.
            instance.transform.SetParent(panel);
            instance.transform.position = Vector3.zero;
            instance.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width / 3f, 300, 0);
            instance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            instance.GetComponent<RectTransform>().localPosition = Vector3.zero;

        }
    }
    /// <summary>
    /// Unity defers Destroy to the end of the frame, so childCount and child indices stay fixed
    /// during this loop and every row is visited.
    /// </summary>
    public void clearlist()
    {
        if (Listfri.childCount > 0)
        {
            for (int i = 0; i < Listfri.childCount; i++)
            {
                Destroy(Listfri.GetChild(i).gameObject);
            }
        }
    }


    /// <summary>
    /// Builds a search row with the same record layout and rules as CreateButtonplayer, but picks
    /// the action group from the player's current relationship instead of a tab id.
    /// </summary>
    public void CreateButtonplayers(Transform panel, Vector3 position, List<string> friends)
    {
        if (friends[0] != OnlineGameControl.username)
        {
            instance =
               GameObject.Instantiate(items, Vector3.zero, transform.rotation);
            instance.name = friends[0];

            instance.transform.GetChild(3).GetComponent<Text>().text = friends[0];
            instance.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Avatar/" + friends[1]);
            instance.transform.GetChild(4).GetComponent<Text>().text = statecity.getstate(friends[2]);
            instance.transform.GetChild(5).GetComponent<Text>().text = statecity.getcity(friends[2], friends[3]);
            instance.transform.GetChild(6).GetComponent<Text>().text = friends[4];
            instance.transform.GetChild(7).GetComponent<Text>().text = friends[5];
            instance.transform.GetChild(8).GetComponent<Text>().text = friends[6];
            if (friends[friends.Count - 1] == "1")
                instance.transform.GetChild(instance.transform.childCount - 1).gameObject.SetActive(true);

            // Checks run in a fixed order, so a username in more than one dictionary takes the
            // first match; one in both Freinds and blockFreinds shows child 12, and one in none of
            // them shows child 16.
            if (OnlineGameControl.Freinds.ContainsKey(friends[0]))
            {
                instance.transform.GetChild(12).gameObject.SetActive(true);
                instance.transform.GetChild(13).gameObject.SetActive(false);
                instance.transform.GetChild(14).gameObject.SetActive(false);
                instance.transform.GetChild(15).gameObject.SetActive(false);
                instance.transform.GetChild(16).gameObject.SetActive(false);
            }
            else if (OnlineGameControl.reqFreinds.ContainsKey(friends[0]))
            {
                instance.transform.GetChild(12).gameObject.SetActive(false);
                instance.transform.GetChild(13).gameObject.SetActive(true);
                instance.transform.GetChild(14).gameObject.SetActive(false);
                instance.transform.GetChild(15).gameObject.SetActive(false);
                instance.transform.GetChild(16).gameObject.SetActive(false);
            }
            else if (OnlineGameControl.myreqFreinds.ContainsKey(friends[0]))
            {
                instance.transform.GetChild(12).gameObject.SetActive(false);
                instance.transform.GetChild(13).gameObject.SetActive(false);
                instance.transform.GetChild(14).gameObject.SetActive(true);
                instance.transform.GetChild(15).gameObject.SetActive(false);
                instance.transform.GetChild(16).gameObject.SetActive(false);
            }
            else if (OnlineGameControl.blockFreinds.ContainsKey(friends[0]))
            {
                instance.transform.GetChild(12).gameObject.SetActive(false);
                instance.transform.GetChild(13).gameObject.SetActive(false);
                instance.transform.GetChild(14).gameObject.SetActive(false);
                instance.transform.GetChild(15).gameObject.SetActive(true);
                instance.transform.GetChild(16).gameObject.SetActive(false);
            }
            else
            {
                instance.transform.GetChild(12).gameObject.SetActive(false);
                instance.transform.GetChild(13).gameObject.SetActive(false);
                instance.transform.GetChild(14).gameObject.SetActive(false);
                instance.transform.GetChild(15).gameObject.SetActive(false);
                instance.transform.GetChild(16).gameObject.SetActive(true);
            }


            instance.transform.SetParent(panel);
            instance.transform.position = Vector3.zero;
            instance.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width / 3f, 300, 0);
            instance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            instance.GetComponent<RectTransform>().localPosition = Vector3.zero;

        }
    }
    /// <summary>
    /// Recomputes the action group of every existing search row with the same priority as
    /// CreateButtonplayers, looking each player up by the row's object name; all other row content
    /// is left unchanged.
    /// </summary>
    void refreshSearchButtons()
    {
        string usern = "";
        if (ListfriSearch.transform.childCount > 0)
        {

            // Iterating a Transform walks its direct children, which are the rows.
            foreach (Transform row in ListfriSearch.transform)
            {
                usern = row.gameObject.name;
                if (OnlineGameControl.Freinds.ContainsKey(usern))
                {
                    row.GetChild(12).gameObject.SetActive(true);
                    row.GetChild(13).gameObject.SetActive(false);
                    row.GetChild(14).gameObject.SetActive(false);
                    row.GetChild(15).gameObject.SetActive(false);
                    row.GetChild(16).gameObject.SetActive(false);
                }
                else if (OnlineGameControl.reqFreinds.ContainsKey(usern))
                {
                    row.GetChild(12).gameObject.SetActive(false);
                    row.GetChild(13).gameObject.SetActive(true);
                    row.GetChild(14).gameObject.SetActive(false);
                    row.GetChild(15).gameObject.SetActive(false);
                    row.GetChild(16).gameObject.SetActive(false);
                }
                else if (OnlineGameControl.myreqFreinds.ContainsKey(usern))
                {
                    row.GetChild(12).gameObject.SetActive(false);
                    row.GetChild(13).gameObject.SetActive(false);
                    row.GetChild(14).gameObject.SetActive(true);
                    row.GetChild(15).gameObject.SetActive(false);
                    row.GetChild(16).gameObject.SetActive(false);
                }
                else if (OnlineGameControl.blockFreinds.ContainsKey(usern))
                {
                    row.GetChild(12).gameObject.SetActive(false);
                    row.GetChild(13).gameObject.SetActive(false);
                    row.GetChild(14).gameObject.SetActive(false);
                    row.GetChild(15).gameObject.SetActive(true);
                    row.GetChild(16).gameObject.SetActive(false);
                }
                else
                {
                    row.GetChild(12).gameObject.SetActive(false);
                    row.GetChild(13).gameObject.SetActive(false);
                    row.GetChild(14).gameObject.SetActive(false);
                    row.GetChild(15).gameObject.SetActive(false);
                    row.GetChild(16).gameObject.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Same deferred-destroy loop as clearlist, applied to the search grid.
    /// </summary>
    public void clearlists()
    {
        if (ListfriSearch.childCount > 0)
        {
            for (int i = 0; i < ListfriSearch.childCount; i++)
            {
                Destroy(ListfriSearch.GetChild(i).gameObject);
            }
        }
    }
}

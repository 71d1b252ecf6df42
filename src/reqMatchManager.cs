/*
 * Lists pending match requests as a grid of row prefabs, either incoming ones from
 * OnlineGameControl.requestMatch or outgoing ones from myreqMatch. ReadRequests clears the grid,
 * shows the menu for the chosen list and calls CreateButtonplayer for each entry, which skips the
 * current player's own name. refreshListRequests rebuilds whichever list idfm last named. Entries
 * are List<string> rows read by position.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;

public class ReqMatchManager : MonoBehaviour
{
    public static bool getFM = false;

    public GameObject requestspanel;
    public Transform Listfri;
    public GameObject items;
    int numlistp = 0;
    ShowStateCity statecity = new ShowStateCity();
    public static string[] freindsOnlinelist = { };

    MenuOnline menuOnline;

    /// <summary>
    /// Last list shown: 0 incoming, 1 outgoing. Left unset it is 0, so a refresh before any
    /// ReadRequests shows incoming requests.
    /// </summary>
    public int idfm;
    public GameObject requestMenu;
    public GameObject myrequestMenu;

    GameObject instance;
    private bool runSearch;

    void Start()
    {
        this.menuOnline = this.gameObject.GetComponent<MenuOnline>();
        // Cells are a third of screen width with a 225:285 width-to-height ratio; a 900-pixel
        // screen gives 300 by 380.
        float panelsize = Screen.width / 3f;
        float panelsizey = (panelsize * 285) / 225;
        Vector2 newrectsize = new Vector2(panelsize, panelsizey);
        this.Listfri.GetComponent<GridLayoutGroup>().cellSize = newrectsize;
    }

    public void refreshListRequests()
    {
        ReadRequests(idfm);
    }
    
    /// <summary>
    /// Any id other than 0 or 1 opens the panel with both menus hidden and an empty grid.
    /// </summary>
    public void ReadRequests(int id)
    {
        idfm = id;
        clearlist();

        List<string> friends = new List<string>();

        // Counts entries handed to CreateButtonplayer, including any it skips.
        numlistp = 0;
        requestMenu.SetActive(false);
        myrequestMenu.SetActive(false);
        requestspanel.SetActive(true);
        switch (id)
        {
            case 0:
                requestMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.requestMatch)
                {
                    friends = OnlineGameControl.requestMatch[kvp.Key];                    
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), friends, id);
                    numlistp += 1;
                    friends = new List<string>();
                }
                break;
            case 1:
                myrequestMenu.SetActive(true);
                foreach (KeyValuePair<string, List<string>> kvp in OnlineGameControl.myreqMatch)
                {
                    friends = OnlineGameControl.myreqMatch[kvp.Key];
                    CreateButtonplayer(Listfri, new Vector3(0, 0, 1), friends, id);
                    numlistp += 1;
                    friends = new List<string>();
                }
                break;
        }
    }

    /// <summary>
    /// Row layout: 0 username, 1 avatar id, 2 and 3 state and city codes, 4 to 6 texts for children
    /// 6 to 8, last element the VIP flag.
    /// </summary>
    public void CreateButtonplayer(Transform panel, Vector3 position, List<string> friends, int idf)
    {
        // Entries naming the current player produce no row at all.
        if (friends[0] != OnlineGameControl.username)
        {
            instance = Instantiate(items, Vector3.zero, this.transform.rotation);
            instance.name = friends[0];
            instance.transform.GetChild(3).GetComponent<Text>().text = friends[0];
            instance.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load("Avatar/" + friends[1], typeof(Sprite)) as Sprite;
            instance.transform.GetChild(4).GetComponent<Text>().text = statecity.getstate(friends[2]);
            instance.transform.GetChild(5).GetComponent<Text>().text = statecity.getcity(friends[2], friends[3]);
            instance.transform.GetChild(6).GetComponent<Text>().text = friends[4];
            instance.transform.GetChild(7).GetComponent<Text>().text = friends[5];
            instance.transform.GetChild(8).GetComponent<Text>().text = friends[6];
            if (friends[friends.Count - 1] == "1")
            {
                instance.transform.GetChild(instance.transform.childCount-1).gameObject.SetActive(true);
            }
            // Child 12 is shown for incoming rows and child 13 for outgoing ones; any other idf
            // leaves both as the prefab has them.
            switch (idf)
            {
                case 0:
                    instance.transform.GetChild(12).gameObject.SetActive(true);
                    instance.transform.GetChild(13).gameObject.SetActive(false);
                    break;
                case 1:
                    instance.transform.GetChild(12).gameObject.SetActive(false);
                    instance.transform.GetChild(13).gameObject.SetActive(true);
                    break;
            }
            

            // The GridLayoutGroup then sizes and places the row from the cellSize set in Start.
            instance.transform.SetParent(panel);
            instance.transform.position = Vector3.zero;
            instance.GetComponent<RectTransform>().sizeDelta = new Vector3((Screen.width / 3f) , 300, 0);
            instance.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            instance.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop and
    /// every row is removed.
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

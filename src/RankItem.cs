/*
 * Backs one entry in a ranking list. setInformation stores that player's stats and a reference to
 * the shared profile panel, and showUserInfo later copies the stats into the panel and shows it.
 * The panel is reached only by child index, so the order of its children is part of the contract.
 * Two of the panel's buttons are enabled or disabled from the friend and match tables in
 * OnlineGameControl. The viewed name is written to OnlineGameControl.usernameInfo.
 */
using System.Runtime;

using DG.Tweening;
using SocketIO;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement; //Needed for loading scenes
using UnityEngine.UI;

public class RankItem : MonoBehaviour {

    private string username = "";
    private string avatarID = "1";
    private int gameWin = 0;
    private int gameLoose = 0;
    private int cup = 0;
    private string ostan = "1";
    private string city = "1";
    private bool vip = false;
    private GameObject showUser;
    private ShowStateCity statecity = new ShowStateCity();

    /// <summary>
    /// Must run before showUserInfo; until then showUser is null and showUserInfo does nothing.
    /// </summary>
    public void setInformation(string us, string av, int gw, int gl, int cu, string os, string ct, bool vp, GameObject go)
    {
        this.username = us;
        this.avatarID = av;
        this.gameWin = gw;
        this.gameLoose = gl;
        this.cup = cu;
        this.vip = vp;
        this.ostan = os;
        this.city = ct;
        this.showUser = go;
    }

    public void showUserInfo()
    {
        // The player's own row, matched against OnlineGameControl.username, never opens the panel.
        if(showUser != null && this.username != OnlineGameControl.username)
        {
            OnlineGameControl.usernameInfo = this.username;
            // Child 0 is the panel body, and its child 2 holds the avatar image, the name text and
            // the VIP badge in that order. The sprite is loaded from Resources/Avatar/<id>; if no
            // sprite exists there, the cast yields null.
            showUser.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().sprite = Resources.Load("Avatar/" + this.avatarID, typeof(Sprite)) as Sprite;
            showUser.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = this.username;

            if (vip)
            {
                showUser.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(true);
            }
            else
            {

                showUser.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(false);
            }

            // Child 3 groups the stats: its child 0 holds the cup, win and loss texts, and its
            // child 1 holds the state and city texts from statecity.
            showUser.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = this.cup.ToString();
            showUser.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(1).GetComponent<Text>().text = this.gameWin.ToString();
            showUser.transform.GetChild(0).GetChild(3).GetChild(0).GetChild(2).GetComponent<Text>().text = this.gameLoose.ToString();
            showUser.transform.GetChild(0).GetChild(3).GetChild(1).GetChild(0).GetComponent<Text>().text = statecity.getstate(this.ostan);
            showUser.transform.GetChild(0).GetChild(3).GetChild(1).GetChild(1).GetComponent<Text>().text = statecity.getcity(this.ostan, this.city);

            // Child 4's button is disabled when the username appears in any of the four friend
            // tables.
            if (OnlineGameControl.Freinds.ContainsKey(this.username) || OnlineGameControl.reqFreinds.ContainsKey(this.username) || OnlineGameControl.myreqFreinds.ContainsKey(this.username) || OnlineGameControl.blockFreinds.ContainsKey(this.username))
            {
                showUser.transform.GetChild(0).GetChild(4).GetComponent<Button>().interactable = false;
            }
            else
            {

                showUser.transform.GetChild(0).GetChild(4).GetComponent<Button>().interactable = true;
            }

            // Child 5's button is disabled while the username is in either match-request table or
            // in the block table.
            if (OnlineGameControl.myreqMatch.ContainsKey(this.username) || OnlineGameControl.requestMatch.ContainsKey(this.username) || OnlineGameControl.blockFreinds.ContainsKey(this.username))
            {
                showUser.transform.GetChild(0).GetChild(5).GetComponent<Button>().interactable = false;
            }
            else
            {

                showUser.transform.GetChild(0).GetChild(5).GetComponent<Button>().interactable = true;
            }


            showUser.SetActive(true);
        }

    }

}

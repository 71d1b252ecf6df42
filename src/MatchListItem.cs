/*
 * One match row in a list; setData must run first, since showMatch uses the stored menu before any
 * check. A click opens the match only while its id is still a key in OnlineGameControl.Matches.
 */
using UnityEngine;
using UnityEngine.UI;
public class MatchListItem : MonoBehaviour
{
    string idm = "";
    private MenuOnline menuOnline;
    public void setData(string id, MenuOnline m)
    {
        menuOnline = m;
        idm = id;
    }
    public void showMatch()
    {
        menuOnline.playSount(2);
        if (OnlineGameControl.Matches.ContainsKey(idm))
        {
            OnlineGameControl.curMatch = OnlineGameControl.Matches[idm];

            menuOnline.showMatch();
        }
    }
    public void showUserProfile()
    {
        if (OnlineGameControl.Matches.ContainsKey(idm) && OnlineGameControl.Matches[idm].avatarP2 != "0")
            menuOnline.getProfileUser(OnlineGameControl.Matches[idm].usernameP2);
    }
}

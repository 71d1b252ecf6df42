/*
 * Routes a button press on a friend or match request item to MenuOnline, found on the "Main
 * Camera" object. The item's GameObject name is used as the other user's id, and idaction selects
 * the call. Values not listed in the switch do nothing.
 */
using UnityEngine;

public class FreindRequestItem : MonoBehaviour
{
    private MenuOnline menuOnline = new MenuOnline();
    public void actionButton(int idaction)
    {
        // The lookup runs on every press, replacing the field's initial value.
        menuOnline = GameObject.Find("Main Camera").GetComponent<MenuOnline>();
        string fuuid = gameObject.name;
        switch (idaction)
        {
            case 0:
                menuOnline.sendRequestFreind(fuuid);
                break;
            // Actions 1, 2 and 3 answer a friend request with codes 3, 1 and 2 respectively.
            case 1:
                menuOnline.replayRquestFreind(fuuid, 3);
                break;
            case 2:
                menuOnline.replayRquestFreind(fuuid, 1);
                break;
            case 3:
                menuOnline.replayRquestFreind(fuuid, 2);
                break;
            case 4:
                menuOnline.blockFreind(fuuid);
                break;
            case 5:
                menuOnline.unblockFreind(fuuid);
                break;
            case 6:
                menuOnline.removeFreind(fuuid);
                break;
            case 7:
                menuOnline.requestMatchSend(fuuid);
                break;
            case 8:
                menuOnline.removeRequestFreind(fuuid);
                break;
            // Actions 21, 22 and 23 send requestMatchAck with codes 1, 2 and 3.
            case 21: //goall
                menuOnline.requestMatchAck(fuuid, 1);
                break;
            case 22: //nogoall
                // The decline is sent only while fuuid is still in requestMatch, but the item is
                // destroyed either way.
                if (OnlineGameControl.requestMatch.ContainsKey(fuuid))
                {
                    menuOnline.requestMatchAck(fuuid, 2);
                }
                Destroy(gameObject);
                break;
            case 23: //cancel
                // The cancel is sent only while fuuid is in myreqMatch; the item is removed
                // regardless.
                if (OnlineGameControl.myreqMatch.ContainsKey(fuuid))
                {
                    menuOnline.requestMatchAck(fuuid, 3);
                }
                Destroy(gameObject);
                break;
            case 33: //profile
                menuOnline.getProfileUser(fuuid);
                break;
        }

    }
}

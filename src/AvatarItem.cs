/*
 * Sends a purchase to MenuOnline on the Main Camera, using this GameObject's name as the avatar
 * key.
 */
using UnityEngine;

public class AvatarItem : MonoBehaviour
{
    public void buyAvatar()
    {
        try
        {
            string st = gameObject.name;
            GameObject.Find("Main Camera").GetComponent<MenuOnline>().buyAvatar(st);
        }
        catch (System.Exception e)
        {

        }
    }


}

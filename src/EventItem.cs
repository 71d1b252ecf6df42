/*
 * Keeps the link set by setUrl and opens it through Application.OpenURL.
 */
using UnityEngine;

public class EventItem : MonoBehaviour
{
    private string url = "";
    public void setUrl(string u)
    {
        url = u;
    }

    public void go2url()
    {
        Application.OpenURL(url);
    }
}

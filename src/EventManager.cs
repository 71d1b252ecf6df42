/*
 * Fills Lists with one panel per entry of OnlineGameControl.allEvent, ordered by idEvent from
 * highest to lowest, then shows eventpanelEnds. Each readEvents call first clears the old panels.
 * CreateButtonplayer sets the title, message and date text through Fa.faConvert3 and sizes the
 * fonts from OnlineGameControl.fontSize. A link button appears only when the event has both a url
 * and button text, and its url is handed to the item's EventItem.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EventManager : MonoBehaviour
{
    public GameObject eventpanelEnds;
    public GameObject items;
    public Transform Lists;
    private MenuOnline menuOnline;
    GameObject instance;

    // Start is called before the first frame update
    void Start()
    {
        menuOnline = gameObject.GetComponent<MenuOnline>();
    }

    public void readEvents()
    {
        clearlist();

        List<eventItem> le = new List<eventItem>();

        foreach (KeyValuePair<string, eventItem> kvp in OnlineGameControl.allEvent)
        {
            le.Add(kvp.Value);
        }
        // Copying the values into a list allows this sort, so the event with the highest idEvent
        // is created first and sits at the top.
        le = le.OrderByDescending(c => c.idEvent).ToList();
        for (int e = 0; e < le.Count; e++)
        {


            CreateButtonplayer(Lists, new Vector3(0, 0, 1),
                 le[e], le[e].idEvent.ToString());

        }
        eventpanelEnds.SetActive(true);
    }

    public void CreateButtonplayer(Transform panel, Vector3 position, eventItem eventInfo, string idf)
    {
        instance = Instantiate(items, Vector3.zero, transform.rotation);
        // The panel is named with the event's idEvent as a string.
        instance.name = idf;
        instance.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Fa.faConvert3(eventInfo.title);
        // The title is 5 points larger than the message and date text.
        instance.transform.GetChild(0).GetChild(0).GetComponent<Text>().fontSize = OnlineGameControl.fontSize + 5;
        // The title row gets a preferred height of one sixteenth of screen height, e.g. 120 on a
        // 1920-high screen.
        instance.transform.GetChild(0).GetComponent<LayoutElement>().preferredHeight = Screen.height / 16f;
        instance.transform.GetChild(1).GetComponent<Text>().text = Fa.faConvert3(eventInfo.message);
        instance.transform.GetChild(1).GetComponent<Text>().fontSize = OnlineGameControl.fontSize;
        instance.transform.GetChild(2).GetComponent<Text>().text = Fa.faConvert3(eventInfo.dateStr);
        instance.transform.GetChild(2).GetComponent<Text>().fontSize = OnlineGameControl.fontSize;
        // If either url or butText is "none", the button child and the EventItem url are left
        // untouched.
        if (eventInfo.url != "none" && eventInfo.butText != "none")
        {
            instance.transform.GetChild(3).GetComponent<LayoutElement>().preferredHeight = Screen.height / 16f;
            instance.transform.GetChild(3).gameObject.SetActive(true);
            instance.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = Fa.faConvert3(eventInfo.butText);
            instance.GetComponent<EventItem>().setUrl(eventInfo.url);
        }

        instance.transform.SetParent(panel);
        instance.transform.position = Vector3.zero;
        instance.transform.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        instance.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public void clearlist()
    {
        if (Lists.childCount > 0)
        {
            for (int i = 0; i < Lists.childCount; i++)
            {
                // Destroy is deferred to end of frame, so the loop still visits every child.
                Destroy(Lists.GetChild(i).gameObject);
            }
        }
    }
}

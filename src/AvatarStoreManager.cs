/*
 * Builds and filters a grid of avatar store items under Listfri from OnlineGameControl.Avatars.
 * ReadAvatars creates one item per avatar on its first call, and on later calls it only
 * reactivates the items that already exist. ReadAvatarsGender then hides the items whose avatar
 * type doesn't match the chosen filter. Each item is named after its avatar id, which is how the
 * gender filter and buyOk find it again. The price badge is the item's second child; it is hidden
 * for free or owned avatars, and buyOk hides it after a purchase.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AvatarStoreManager : MonoBehaviour
{
    public static string[] freindsOnlinelist = new string[] { };
    public GameObject requestspanel;
    public GameObject mensObject;
    public GameObject womenObject;
    public Transform Listfri;
    public GameObject items;
    int numlistp;
    private MenuOnline menuOnline;
    private bool firstLoad;
    public int idfm;
    GameObject instance;

    // Start is called before the first frame update
    void Start()
    {
        menuOnline = gameObject.GetComponent<MenuOnline>();

        // Cell width is screen width divided by 4.5, and height keeps a 152:192 ratio; on a
        // 1080-wide screen, wP = 240 and hP = 192*240/152 ≈ 303.2.
        var wP = Screen.width / 4.5f;
        var hP = (192 * wP) / 152f;
        Vector2 itemSize = new Vector2(wP, hP);

        Listfri.GetComponent<GridLayoutGroup>().cellSize = itemSize;
    }

    public void ReadAvatars()
    {
        // Resets the scrollbar to value 1 each time the list opens; the scrollbar is the second
        // child of Listfri's grandparent.
        Listfri.parent.parent.GetChild(1).GetComponent<Scrollbar>().value = 1;

        // Both gender buttons go back to white, so neither filter shows as selected.
        mensObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        womenObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        requestspanel.SetActive(true);

        // firstLoad makes the list build only once per component; later calls skip Avatars and
        // reactivate every item, which undoes any gender filter.
        if (!firstLoad)
        {
            firstLoad = true;
            clearlist();
            numlistp = 0;

            foreach (KeyValuePair<string, avatarInfo> kvp in OnlineGameControl.Avatars)
            {
                CreateButtonplayer(Listfri, new Vector3(0, 0, 1),
                     kvp.Value);
                numlistp++;
            }
        }
        else
        {
            for (int i = 0; i < Listfri.childCount; i++)
            {
                Listfri.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    public void ReadAvatarsGender(int s)
    {
        Listfri.parent.parent.GetChild(1).GetComponent<Scrollbar>().value = 1;
        requestspanel.SetActive(true);


        // s = 1 turns the men button green and s = 2 the women button; any other value leaves both
        // white but still filters by that value below.
        if (s == 1)
        {
            mensObject.GetComponent<Image>().color = new Color(0, 1, 0, 1);

            womenObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else if (s == 2)
        {
            mensObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            womenObject.GetComponent<Image>().color = new Color(0, 1, 0, 1);
        }
        else
        {
            mensObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            womenObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }



        if (Listfri.childCount > 0)
        {
            for (int i = 0; i < Listfri.childCount; i++)
            {

                if (OnlineGameControl.Avatars.ContainsKey(Listfri.GetChild(i).gameObject.name))
                {
                    var tem = OnlineGameControl.Avatars[Listfri.GetChild(i).gameObject.name];
                    // Type 0 avatars show under every filter; with s = 2, types 2 and 0 stay
                    // visible and type 1 is hidden.
                    if (tem.type == s || tem.type == 0)
                        Listfri.GetChild(i).gameObject.SetActive(true);
                    else
                        Listfri.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    // An item whose name is not a key in Avatars is hidden.
                    Listfri.GetChild(i).gameObject.SetActive(false);
                }


            }
        }
    }

    public void CreateButtonplayer(Transform panel, Vector3 position, avatarInfo avatar)
    {
        instance = Instantiate(items, Vector3.zero, transform.rotation);
        // ReadAvatarsGender and buyOk look items up by this name, so it must stay equal to the
        // avatar id.
        instance.name = avatar.id;
        instance.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("Avatar/" + avatar.id, typeof(Sprite)) as Sprite;
        // The badge is hidden when the price is 0 or the id is in allAvatar; otherwise its first
        // child shows the price as text.
        if (avatar.price == 0 || OnlineGameControl.allAvatar.Contains(avatar.id))
        {
            instance.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            instance.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = avatar.price + "";

        }
        // After parenting, scale and positions are reset so the GridLayoutGroup alone decides
        // where the item goes.
        instance.transform.SetParent(panel);
        instance.transform.position = Vector3.zero;
        instance.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width / 3f, 300, 0);
        instance.transform.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        instance.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public void clearlist()
    {
        // Destroy takes effect at end of frame, so childCount doesn't shrink during the loop and
        // every child is reached.
        if (Listfri.childCount > 0)
        {
            for (int i = 0; i < Listfri.childCount; i++)
            {
                Destroy(Listfri.GetChild(i).gameObject);
            }
        }
    }




    /// <summary>
    /// Hides the price badge of the first item named id; nothing happens when no item matches.
    /// </summary>
    public void buyOk(string id)
    {
        if (Listfri.childCount > 0)
        {
            for (int i = 0; i < Listfri.childCount; i++)
            {
                if (Listfri.GetChild(i).gameObject.name == id)
                {
                    Listfri.GetChild(i).GetChild(1).gameObject.SetActive(false);

                    break;
                }
            }
        }
    }
}

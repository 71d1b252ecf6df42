/*
 * Lets the player choose a province and then one of its cities from a grid of buttons built at run
 * time, and stores the choice in static fields of OnlineGameControl. Two static tables hold the
 * data: StateDic maps a province id string to its name, and setDicCity refills CityDic for one
 * province at a time, mapping a city id to a four-string list. ShowListState and ShowListCity
 * clear the grid, refill a table, create one button per entry and open PanelStateCity. A button
 * click runs selectbts or selectbtc, which store the id, write the name into the TextUi labels and
 * close the panel; the updateCity flag decides whether the live ids or only the Temp ids change.
 * Both tables are static and getstate and getcity refill them too, so any call that refills
 * CityDic changes what a later city click will look up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// Needs a MenuOnline component on the same GameObject, because selectbts and selectbtc fetch it
/// with GetComponent to play a sound; if it is missing, that call throws before any id is stored.
/// TextUi must hold at least six labels (indices 0 to 5), Listbt must carry a GridLayoutGroup and a
/// RectTransform, and PanelStateCity needs a child at index 1 before resizelistPanel is called. The
/// three buttons and the label pairs 0/1, 2/3 and 4/5 are handled in step with one another
/// throughout the class.
/// </summary>
public class ShowStateCity : MonoBehaviour
{

  
    /// <summary>
    /// Parent of every generated state or city button. Start sets its GridLayoutGroup cell size,
    /// clearlist destroys its children and sets its width, and resizelist sets its height from the
    /// button count, so it acts as the content area of the list.
    /// </summary>
    public Transform Listbt;
    /// <summary>
    /// Font given to the Text label of each generated button; a new Text component gets no font
    /// from this class other than this one.
    /// </summary>
    public Font uifont;
    /// <summary>
    /// Opened at the end of ShowListState and ShowListCity and closed at the end of selectbts and
    /// selectbtc, so it stays visible only while a choice is pending. resizelistPanel reshapes its
    /// second child.
    /// </summary>
    public GameObject PanelStateCity;
    /// <summary>
    /// Paired with labels 0 and 1: ActiveListCity(0) disables it and clears label 1, and selectbtc
    /// enables it again once a city is chosen.
    /// </summary>
    public Button RegBtn;
    /// <summary>
    /// Paired with labels 2 and 3: ActiveListCity(2) disables it and clears label 3, and selectbtc
    /// enables it again after a city pick.
    /// </summary>
    public Button UpdateBtn;
    /// <summary>
    /// Six labels used as three province/city pairs: even indices 0, 2 and 4 receive the province
    /// name in selectbts, odd indices 1, 3 and 5 receive the city name in selectbtc. Fewer than six
    /// entries makes those writes throw ArgumentOutOfRangeException.
    /// </summary>
    public List<Text> TextUi;
    /// <summary>
    /// Paired with labels 4 and 5: ActiveListCity(3) disables it and clears label 5, and selectbtc
    /// enables it along with the other two buttons.
    /// </summary>
    public Button RegBtn2;
    /// <summary>
    /// Count of buttons made by the most recent StateDiclist or Citylist call; both reset it to
    /// zero first and hand it to resizelist to size the list height.
    /// </summary>
    int numlistp;

    /// <summary>
    /// Province id ("0" to "31") to province name. Static, so every instance and every caller of
    /// getstate shares one table; setDicStateDic clears and refills it each time it runs.
    /// </summary>
    public static Dictionary<string, string> StateDic=new Dictionary<string, string>();
    /// <summary>
    /// City id to a list of four strings for the province most recently passed to setDicCity.
    /// Static and shared: Start, ShowListCity and getcity each replace its contents, and selectbtc
    /// reads whatever it holds at click time.
    /// </summary>
    public static Dictionary<string, List<string>> CityDic = new Dictionary<string, List<string>>();

    // Use this for initialization
    void Start ()
	{

	    // Sets each grid cell to 100 units high and to the screen width divided by 3.5 wide; on a
	    // 1080-pixel-wide screen that is 1080 / 3.5 = 308.57 units. Start throws if Listbt has no
	    // GridLayoutGroup.
	    Listbt.GetComponent<GridLayoutGroup>().cellSize = new Vector2((float)(Screen.width / 3.5), 100);
	    // Fills StateDic before the province lookup below; both tables must be filled here because
	    // the code in Start reads them straight away.
	    setDicStateDic();
	    // Loads the cities of the stored province. An id that matches no case leaves CityDic
	    // empty, so the ContainsKey check below fails and the stored names are not shown.
	    setDicCity(OnlineGameControl.IDState);

	    // These are placeholder prompts, set before any choice is made. When the stored city is
	    // one of the stored province's, the block below overwrites labels 2 and 3.
	    TextUi[0].text = Fa.faConvert3("استان را انتخاب کنید");
	    TextUi[1].text = Fa.faConvert3("شهر را انتخاب کنید");
	    // IDCity must not be null, because Dictionary.ContainsKey throws on a null key. The check
	    // also protects the StateDic lookup: CityDic can only be non-empty when IDState matched
	    // one of the cases "0" to "31", and StateDic holds all of those keys.
	    if (CityDic.ContainsKey(OnlineGameControl.IDCity))
	    {
	      // Example: IDState "7" and IDCity "5" select the Tehran entry, so label 3 receives that
	      // entry's index-2 name and label 2 receives StateDic["7"].
	      List<string> templist= CityDic[OnlineGameControl.IDCity];
	      TextUi[3].text = Fa.faConvert(templist[2]);
                TextUi[2].text = Fa.faConvert(StateDic[OnlineGameControl.IDState]);
	    }
          // Labels 4 and 5 start with placeholder prompts whatever ids are stored, unlike labels 2
          // and 3 above.
          TextUi[4].text = Fa.faConvert3("استان را انتخاب کنید");
          TextUi[5].text = Fa.faConvert3("شهر را انتخاب کنید");


    }
    /// <summary>
    /// Opens the province picker: clears the old buttons, rebuilds StateDic, creates one button for
    /// each of the ids "0" to "30" and shows the panel. A button click later reaches selectbts with
    /// that id.
    /// </summary>
    public void ShowListState()
    {
      // Destroys the previous buttons and sets the list height to zero, so city buttons from an
      // earlier call do not stay in the grid next to the province buttons.
      clearlist();
      // Refills StateDic so the buttons come from the full 32-entry table even if something
      // cleared it since Start.
      setDicStateDic();
      StateDiclist();
        // Shown only after the buttons exist, so the panel never opens with an empty grid for a
        // valid table.
        PanelStateCity.SetActive(true);
    }
    /// <summary>
    /// Opens the city picker for one province. The province id comes from IDState in normal mode or
    /// from IDStateTemp when updateCity is set, so in update mode the list follows the province
    /// picked in the update flow, not the saved one.
    /// </summary>
    public void ShowListCity()
    {
        clearlist();
        // Normal mode: lists cities of the saved province. selectbts also copies the id into
        // IDStateTemp in this mode, so both ids agree here after a normal pick.
        if (!OnlineGameControl.updateCity)
        {
            setDicCity(OnlineGameControl.IDState);
        }
        else
        {
            // Update mode: lists cities of the tentatively picked province. If that id matches no
            // case, CityDic is left empty and the grid shows no buttons.
            setDicCity(OnlineGameControl.IDStateTemp);
        }
        // Builds one button per CityDic entry; this relies on setDicCity having just filled
        // CityDic for the same province.
        Citylist();
        PanelStateCity.SetActive(true);
    }

    /// <summary>
    /// Resets one province/city pair after the province changes: it clears the city label and
    /// disables the matching action button until selectbtc enables it again. Values other than 0, 2
    /// and 3 change nothing.
    /// </summary>
    public void ActiveListCity(int sc)
    {
        switch (sc)
        {
            // Clears label 1 and disables RegBtn.
            case 0:
                TextUi[1].text = "";
                RegBtn.interactable = false;
                break;
            // Case 1 leaves every label and button as they are.
            case 1:
                break;
            // Clears label 3 and disables UpdateBtn.
            case 2:
                TextUi[3].text = "";
                UpdateBtn.interactable = false;
                break;
            // Clears label 5 and disables RegBtn2.
            case 3:
                TextUi[5].text = "";
                RegBtn2.interactable = false;
                break;
        }
    }

    /// <summary>
    /// Fills StateDic with 32 provinces under keys "0" to "31". Keys are decimal strings, so
    /// lookups must use the same text form: "7" matches, "07" does not.
    /// </summary>
    void setDicStateDic()
    {
      // Needed because Dictionary.Add throws ArgumentException on a key that already exists, and
      // this method runs again from Start, ShowListState and getstate on the same static table.
      StateDic.Clear();
      StateDic.Add("0", "آذربایجان شرقی");
      StateDic.Add("1", "آذربایجان غربی");
      StateDic.Add("2", "اردبیل");
      StateDic.Add("3", "اصفهان");
      StateDic.Add("4", "البرز");
      StateDic.Add("5", "ایلام");
      StateDic.Add("6", "بوشهر");
      StateDic.Add("7", "تهران");
      StateDic.Add("8", "چهارمحال و بختیاری");
      StateDic.Add("9", "خراسان جنوبی");
      StateDic.Add("10", "خراسان رضوی");
      StateDic.Add("11", "خراسان شمالی");
      StateDic.Add("12", "خوزستان");
      StateDic.Add("13", "زنجان");
      StateDic.Add("14", "سمنان");
      StateDic.Add("15", "سیستان و بلوچستان");
      StateDic.Add("16", "فارس");
      StateDic.Add("17", "قزوین");
      StateDic.Add("18", "قم");
      StateDic.Add("19", "کردستان");
      StateDic.Add("20", "کرمان");
      StateDic.Add("21", "کرمانشاه");
      // This name contains an embedded line break, so its button label and any TextUi label
      // showing it wrap at that point.
      StateDic.Add("22", "کهگیلویه و\nبویراحمد");
      StateDic.Add("23", "گلستان");
      StateDic.Add("24", "گیلان");
      StateDic.Add("25", "لرستان");
      StateDic.Add("26", "مازندران");
      StateDic.Add("27", "مرکزی");
      StateDic.Add("28", "هرمزگان");
      StateDic.Add("29", "همدان");
      StateDic.Add("30", "یزد");
      // Key "31" holds only a dash. StateDiclist stops one short of the count and so never makes a
      // button for it, while setDicCity("31") gives a single dash city; getstate("31") still
      // returns the dash.
      StateDic.Add("31", "-");

    }

    /// <summary>
    /// Replaces CityDic with the cities of one province, chosen by its id string. Each entry maps a
    /// city id to a list with index 0 repeating the key, index 1 a Latin-letter name, index 2 the
    /// name shown in labels and buttons, and index 3 a further string. Keys in every case run
    /// without gaps from "0" upward, which Citylist needs.
    /// </summary>
    void setDicCity(string IDState)
    {
      // Holds the list being built for the current entry; a fresh list is made before each entry
      // so that the entries do not share one list.
      List<string> TempList=new List<string>();
        // Cleared before adding because Add throws on a key that is already present, and because
        // the cities of the previously loaded province must not stay mixed in.
        CityDic.Clear();

      // A matching id fills CityDic; any other id, null included, matches no case and leaves
      // CityDic empty. Every case adds a key "0", so the default city id "0" that selectbts stores
      // after a province change always resolves.
      switch (IDState)
      {
        // 18 cities, keys "0" to "17"; resizelist gives ceil(18 / 4) = 5 rows, 5 × 125 = 625 units
        // of height.
        case "0": //آذربایجان شرقی
          TempList = new List<string>();
          // Index 0 repeats the dictionary key; Citylist passes this value to the button as its
          // id, and selectbtc looks it up again in CityDic, so it must equal the key given to Add.
          TempList.Add("0");
          // Index 1, the Latin-letter name; Start, Citylist, selectbtc and getcity read only
          // indices 0 and 2.
          TempList.Add("Oskou");
          // Index 2 is the name shown on the button and written into labels 1, 3 and 5 after
          // passing through Fa.faConvert.
          TempList.Add("اسکو");
          TempList.Add("ﺋﯚﺳﻜﯚ");
          // The dictionary keeps a reference to this list, so the list must not be reused for the
          // next entry.
          CityDic.Add("0", TempList);

          // A new list for the next entry; adding to the previous object would change the entry
          // already stored under "0".
          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Ahar");
          TempList.Add("اهر");
          TempList.Add("ﺋﻪھﻪر");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Azarshahr");
          TempList.Add("آذرشهر");
          TempList.Add("ئازادشار");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bostanabad");
          TempList.Add("بستان آباد");
          TempList.Add("ﺑﻪستان ئاوا");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Bonab");
          TempList.Add("بناب");
          TempList.Add("ﺑﯚناب");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          // Key "5" of province "0" is the Tabriz entry, so IDState "0" with IDCity "5" makes
          // Start show its index-2 name in label 3.
          TempList.Add("Tabriz");
          TempList.Add("تبریز");
          TempList.Add("ﺗﻪﺑﺮ\uE005ﺰ");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Jolfa");
          TempList.Add("جلفا");
          TempList.Add("ﺟﯚلفا");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Sarab");
          TempList.Add("سراب");
          TempList.Add("ﺳﻪراب");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Shabestar");
          TempList.Add("شبستر");
          TempList.Add("ﺷﻪﺑﻪﺳﺘﻪر");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Ajabshir");
          TempList.Add("عجب شیر");
          TempList.Add("ﻋﻪﺟﻪب ﺷ\uE006ﺮ");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Kaleybar");
          TempList.Add("کلیبر");
          TempList.Add("ﻛﻪﻟ\uE006ﺒﻪر");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Maragheh");
          TempList.Add("مراغه");
          TempList.Add("ﻣﻪراﻏﻪ");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Marand");
          TempList.Add("مرند");
          TempList.Add("ﻣﻪرەند");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Malekan");
          TempList.Add("ملکان");
          TempList.Add("ﻣﻪﻟﻪکان");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Mianeh");
          TempList.Add("میانه");
          TempList.Add("میاﻧﻪ");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Varzaqan");
          TempList.Add("ورزقان");
          TempList.Add("ورزەقان");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Heris");
          TempList.Add("هریس");
          TempList.Add("ھﻪرﺳ\uE006ﻦ");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Hashtrud");
          TempList.Add("هشترود");
          TempList.Add("ھﻪشترۆد");
          CityDic.Add("17", TempList);

          TempList = new List<string>();

          // Leaves the switch with CityDic holding keys "0" to "17" for province "0".
          break;
        // 17 cities, keys "0" to "16"; ceil(17 / 4) = 5, list height 625.
        case "1":   //آذربایجان غربی
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Urmia");
          TempList.Add("ارومیه");
          TempList.Add("ورﻣ\uE004");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Oshnaviyeh ");
          TempList.Add("اشنویه");
          TempList.Add("ﺷﻨﯚ");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Bukan");
          TempList.Add("بوکان");
          TempList.Add("ﺑﯚکان");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Poldasht");
          TempList.Add("پلدشت");
          TempList.Add("ﭘﯚلدەشت");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Piranshahr");
          TempList.Add("پیرانشهر");
          TempList.Add("پیرانشار");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Takab");
          TempList.Add("تکاب");
          TempList.Add("ﺗﻪکاب");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Chaldoran");
          TempList.Add("چالدران");
          TempList.Add("چا\uE008ﺪ\uE005ﺮان");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Chayareh");
          TempList.Add("چایپاره");
          TempList.Add("چایپارە");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Khoy");
          TempList.Add("خوی");
          TempList.Add("ﺧﯚی");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Sardasht");
          TempList.Add("سردشت");
          TempList.Add("ﺳﻪردەشت");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Salmas");
          TempList.Add("سلماس");
          TempList.Add("ﺳﻪ\uE008ﻤﺎس");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Shahindej");
          TempList.Add("شاهین دژ");
          TempList.Add("ساﯾﻨﻘﻪ\uE008ﺎ");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Showt");
          TempList.Add("شوط");
          TempList.Add("ﺷﻪوت");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Maku");
          TempList.Add("ماکو");
          TempList.Add("ماﻛﯚ");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Mahabad");
          TempList.Add("مهاباد");
          TempList.Add("ﻣﻪھاباد");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Miandoab");
          TempList.Add("میاندوآب");
          TempList.Add("میاندواو");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Naghadeh");
          TempList.Add("نقده");
          TempList.Add("ﻧﻪﻏﻪده");
          CityDic.Add("16", TempList);

          TempList = new List<string>();

          break;
        // 10 cities, keys "0" to "9"; ceil(10 / 4) = 3, list height 375.
        case "2":   //اردبیل
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Ardabil");
          TempList.Add("اردبیل");
          TempList.Add("ﺋﻪردەو\uE005\uE007");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bilasavar");
          TempList.Add("بیله سوار");
          TempList.Add("ﺑ\uE006ﻠﻪ سوار");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Parsabad");
          TempList.Add("پارس آباد");
          TempList.Add("پارس ئاوا");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Khalkhal");
          TempList.Add("خلخال");
          TempList.Add("ﺧﺎ\uE008ﺨﺎڵ");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Sarein");
          TempList.Add("سرعین");
          TempList.Add("ﺳﻪرﻋ\uE006ﻦ");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Kowsar");
          TempList.Add("کوثر");
          TempList.Add("ﻛﻪۆﺳﻪر");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Germi");
          TempList.Add("گرمی");
          TempList.Add("ﮔﻪرمی");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Meshginshahr");
          TempList.Add("مشگین شهر");
          TempList.Add("مشگین ﺷﻪهر");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Namin");
          TempList.Add("نمین");
          TempList.Add("ﻧﻪمین");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Nir");
          TempList.Add("نیر");
          TempList.Add("ﻧ\uE006ﺮ");
          CityDic.Add("9", TempList);

          TempList = new List<string>();

          break;
        // 24 cities, keys "0" to "23"; 24 / 4 is exactly 6, so the list height is 6 × 125 = 750.
        case "3":          //اصفهان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Ardestan");
          TempList.Add("اردستان");
          TempList.Add("ﺋﻪردەستان");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Isfahan");
          TempList.Add("اصفهان");
          TempList.Add("ﺋﻪﺳﻔﻪهان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Aran o Bidgol");
          TempList.Add("آران و بیدگل");
          TempList.Add("ئاران و بیدگوڵ");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Borkhar");
          TempList.Add("برخوار");
          TempList.Add("برخوار");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Buin va Miandasht");
          TempList.Add("بوئین و میاندشت");
          TempList.Add("بوین و میاندەشت");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Tiran and Karvan");
          TempList.Add("تیران و کرون");
          TempList.Add("تیران و کرون");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Chadegan");
          TempList.Add("چادگان");
          TempList.Add("چادگان");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Khomeyni Shahr");
          TempList.Add("خمینی شهر");
          TempList.Add("ﺧﯚﻣﻪ\uE005ﻨﯽ ﺷﻪهر");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Khvansar");
          TempList.Add("خوانسار");
          TempList.Add("خوانسار");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Khur and Biabanak");
          TempList.Add("خور و بیابانک");
          TempList.Add("ﺧﯚر و بیابانک");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Dehaqan");
          TempList.Add("دهاقان");
          TempList.Add("دهاقان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Semirom");
          TempList.Add("سمیرم");
          TempList.Add("سمیرۆم");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Shahin Shahr");
          TempList.Add("شاهین شهر");
          TempList.Add("شاهین ﺷﻪهر");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Shahreza");
          TempList.Add("شهرضا");
          TempList.Add("ﺷﻪهررەزا");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Fereydan");
          TempList.Add("فریدن");
          TempList.Add("ﻓﻪریدان");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Fereydunshahr");
          TempList.Add("فریدونشهر");
          TempList.Add("ﻓﻪریدوﻧﺸﻪهر");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Falavarjan");
          TempList.Add("فلاورجان");
          TempList.Add("فلاورجان");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Kashan");
          TempList.Add("کاشان");
          TempList.Add("کاشان");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Golpayegan");
          TempList.Add("گلپایگان");
          TempList.Add("گو\uE008ﭙﺎیگان");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Lenjan");
          TempList.Add("لنجان");
          TempList.Add("ﻟ\uE006ﻨﺠﺎن");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Mobarakeh");
          TempList.Add("مبارکه");
          TempList.Add("موبارکه");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          TempList.Add("21");
          TempList.Add("Nain");
          TempList.Add("نایین");
          TempList.Add("نا\uE005ﻦ");
          CityDic.Add("21", TempList);

          TempList = new List<string>();
          TempList.Add("22");
          TempList.Add("Najafabad");
          TempList.Add("نجف آباد");
          TempList.Add("ﻧﻪﺟﻪف ئاوا");
          CityDic.Add("22", TempList);

          TempList = new List<string>();
          TempList.Add("23");
          TempList.Add("Natanz");
          TempList.Add("نطنز");
          TempList.Add("ﻧﻪﺗﻪنز");
          CityDic.Add("23", TempList);

          TempList = new List<string>();

          break;
        // 6 cities, keys "0" to "5"; ceil(6 / 4) = 2, list height 250.
        case "4":        //البرز
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Eshtehard");
          TempList.Add("اشتهارد");
          TempList.Add("ئشتهارد");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Savojbolagh");
          TempList.Add("ساوجبلاغ");
          TempList.Add("ساوجبلاغ");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Taleqan");
          TempList.Add("طالقان");
          TempList.Add("تالقان");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Fardis");
          TempList.Add("فردیس");
          TempList.Add("ﻓﻪردیس");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Karaj");
          TempList.Add("کرج");
          TempList.Add("ﮐﻪرج");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Nazarabad");
          TempList.Add("نظرآباد");
          TempList.Add("ﻧﻪزەر ئاوا");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          break;
        // 10 cities, keys "0" to "9"; list height 3 × 125 = 375.
        case "5":             //ایلام
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Ilam");
          TempList.Add("ایلام");
          TempList.Add("ئیلام");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Eyvan");
          TempList.Add("ایوان");
          TempList.Add("ﺋﻪیوان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Abdanan");
          TempList.Add("آبدانان");
          TempList.Add("ئاودانان");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Badreh");
          TempList.Add("بدره");
          TempList.Add("ﺑﻪدره");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Chardavol");
          TempList.Add("چرداول");
          TempList.Add("ﭼﻪداوڕ");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Darreh Shahr");
          TempList.Add("دره شهر");
          TempList.Add("دەڕەشار");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Dehloran");
          TempList.Add("دهلران");
          TempList.Add("د\uE005ﻠﻮڕان");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Sirvan");
          TempList.Add("سیروان");
          TempList.Add("سیروان");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Malekshahi");
          TempList.Add("ملکشاهی");
          TempList.Add("ﻣﻪ\uE008ﮕﺸﺎی");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Mehran");
          TempList.Add("مهران");
          TempList.Add("ﻣ\uE006ﮫﺮان");
          CityDic.Add("9", TempList);

          TempList = new List<string>();

          break;
        // 10 cities, keys "0" to "9"; list height 375.
        case "6":   //بوشهر
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Bushehr");
          TempList.Add("بوشهر");
          TempList.Add("بووﺷﻪهر");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Tangestan");
          TempList.Add("تنگستان");
          TempList.Add("ﺗﻪنگستان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Jam");
          TempList.Add("جم");
          TempList.Add("ﺟﻪم");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Dashtestan");
          TempList.Add("دشتستان");
          TempList.Add("دەشتستان");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Dashti");
          TempList.Add("دشتی");
          TempList.Add("دەشتی");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Dayyer");
          TempList.Add("دیر");
          TempList.Add("دیر");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Deylam");
          TempList.Add("دیلم");
          TempList.Add("د\uE005ﻠﻪم");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Asaluyeh");
          TempList.Add("عسلویه");
          TempList.Add("ﻋﻪﺳﻪلویه");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Kangan");
          TempList.Add("کنگان");
          TempList.Add("ﻛﻪنگان");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Ganaveh");
          TempList.Add("گناوه");
          TempList.Add("ﮔﻪناوه");
          CityDic.Add("9", TempList);

          TempList = new List<string>();

          break;
        // 16 cities, keys "0" to "15"; 16 / 4 = 4 rows, list height 500. Key "5" holds the Tehran
        // entry.
        case "7":     //تهران
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Eslamshahr");
          TempList.Add("اسلامشهر");
          TempList.Add("ئیسلام ﺷﻪهر");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Baharestan");
          TempList.Add("بهارستان");
          TempList.Add("ﺑﻪهارستان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Pakdasht");
          TempList.Add("پاکدشت");
          TempList.Add("پاکدەشت");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Pardis");
          TempList.Add("پردیس");
          TempList.Add("ﭘﻪردیس");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Pishva");
          TempList.Add("پیشوا");
          TempList.Add("ﭘ\uE006ﺸﻮا");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Tehran");
          TempList.Add("تهران");
          TempList.Add("تاران");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Damavand");
          TempList.Add("دماوند");
          TempList.Add("دەماوند");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Robat Karim");
          TempList.Add("رباط کریم");
          TempList.Add("رۆبات ﻛﻪریم");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Rey");
          TempList.Add("ری");
          TempList.Add("رەی");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Shemiranat");
          TempList.Add("شمیرانات");
          TempList.Add("شمیرانات");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Shahriar");
          TempList.Add("شهریار");
          TempList.Add("ﺷﻪهریار");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Firuzkuh");
          TempList.Add("فیروزکوه");
          TempList.Add("ﻓ\uE006ﺮوزکوو");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Qods");
          TempList.Add("قدس");
          TempList.Add("قوودس");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Qarchak");
          TempList.Add("قرچک");
          TempList.Add("ﻗﻪرﭼﻪک");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Malard");
          TempList.Add("ملارد");
          TempList.Add("ﻣﻪلارد");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Varamin");
          TempList.Add("ورامین");
          TempList.Add("وەرامین");
          CityDic.Add("15", TempList);
          TempList = new List<string>();

          break;
        // 9 cities, keys "0" to "8"; ceil(9 / 4) = 3, list height 375.
        case "8":                 //چهارمحال و بختیاری
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Ardal");
          TempList.Add("اردل");
          TempList.Add("ﺋﻪردل");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Borujen");
          TempList.Add("بروجن");
          TempList.Add("بروﺟﻪن");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Ben");
          TempList.Add("بن");
          TempList.Add("ﺑ\uE006ﻦ");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Saman");
          TempList.Add("سامان");
          TempList.Add("سامان");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Shahr-e Kord");
          TempList.Add("شهرکرد");
          TempList.Add("ﺷﻪهرەکورد");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Farsan");
          TempList.Add("فارسان");
          TempList.Add("فارسان");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Kuhrang");
          TempList.Add("کوهرنگ");
          TempList.Add("کوهرەنگ");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Kiar");
          TempList.Add("کیار");
          TempList.Add("کیار");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Lordegan");
          TempList.Add("لردگان");
          TempList.Add("لوردەگان");
          CityDic.Add("8", TempList);

          TempList = new List<string>();

          break;
        // 11 cities, keys "0" to "10"; ceil(11 / 4) = 3, list height 375.
        case "9":    //خراسان جنوبی
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Boshruyeh");
          TempList.Add("بشرویه");
          TempList.Add("بوشرویه");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Birjand");
          TempList.Add("بیرجند");
          TempList.Add("بیرﺟﻪند");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Khusf");
          TempList.Add("خوسف");
          TempList.Add("ﺧﯚﺳﭫ");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Darmian");
          TempList.Add("درمیان");
          TempList.Add("دەرمیان");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Zirkuh");
          TempList.Add("زیرکوه");
          TempList.Add("زیرکوو");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Sarayan");
          TempList.Add("سرایان");
          TempList.Add("ﺳﻪرایان");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Sarbisheh");
          TempList.Add("سربیشه");
          TempList.Add("ﺳﻪرﺑ\uE006ﺸﻪ");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Tabas");
          TempList.Add("طبس");
          TempList.Add("تبس");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Ferdows");
          TempList.Add("فردوس");
          TempList.Add("فردووس");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Qaen");
          TempList.Add("قائنات");
          TempList.Add("قائنات");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Nehbandan");
          TempList.Add("نهبندان");
          TempList.Add("نهبندان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();

       
          break;
        // 28 cities, keys "0" to "27"; 28 / 4 = 7, list height 875.
        case "10":   //خراسان رضوی
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Bakharz");
          TempList.Add("باخرز");
          TempList.Add("باخرز");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bajestan");
          TempList.Add("بجستان");
          TempList.Add("بجستان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Bardaskan");
          TempList.Add("بردسکن");
          TempList.Add("ﺑﻪردﺳﻜﻪن");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Binalod");
          TempList.Add("بینالود");
          TempList.Add("بینالود");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Taybad");
          TempList.Add("تایباد");
          TempList.Add("تایباد");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Torbat-e Jam");
          TempList.Add("تربت جام");
          TempList.Add("تورﺑﻪت جام");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Torbat-e Heydarieh");
          TempList.Add("تربت حیدریه");
          TempList.Add("تورﺑﻪت ﺣ\uE006ﺪریه");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Joghatai");
          TempList.Add("جغتای");
          TempList.Add("جوغاتای");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Jowayin");
          TempList.Add("جوین");
          TempList.Add("جوین");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Chenaran");
          TempList.Add("چناران");
          TempList.Add("چناران");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Khalilabad");
          TempList.Add("خلیل آباد");
          TempList.Add("خلیل ئاوا");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Khaf");
          TempList.Add("خواف");
          TempList.Add("خاف");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Khoshab");
          TempList.Add("خوشاب");
          TempList.Add("خوشاب");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Davarzan");
          TempList.Add("داورزن");
          TempList.Add("داورزن");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Dargaz");
          TempList.Add("درگز");
          TempList.Add("دەرﮔﻪز");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Roshtkhar");
          TempList.Add("رشتخوار");
          TempList.Add("رشتخوار");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Zaveh");
          TempList.Add("زاوه");
          TempList.Add("زاوه");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Sabzevar");
          TempList.Add("سبزوار");
          TempList.Add("ﺳﻪبزەوار");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Sarakhs");
          TempList.Add("سرخس");
          TempList.Add("ﺳﻪرەخس");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Fariman");
          TempList.Add("فریمان");
          TempList.Add("فریمان");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Firuzeh");
          TempList.Add("فیروزه");
          TempList.Add("فیروزه");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          TempList.Add("21");
          TempList.Add("Quchan");
          TempList.Add("قوچان");
          TempList.Add("قوچان");
          CityDic.Add("21", TempList);

          TempList = new List<string>();
          TempList.Add("22");
          TempList.Add("Kashmar");
          TempList.Add("کاشمر");
          TempList.Add("کاشمر");
          CityDic.Add("22", TempList);

          TempList = new List<string>();
          TempList.Add("23");
          TempList.Add("Kalat");
          TempList.Add("کلات");
          TempList.Add("ﮐﻪلات");
          CityDic.Add("23", TempList);

          TempList = new List<string>();
          TempList.Add("24");
          TempList.Add("Gonabad");
          TempList.Add("گناباد");
          TempList.Add("ﮔﯚناباد");
          CityDic.Add("24", TempList);

          TempList = new List<string>();
          TempList.Add("25");
          TempList.Add("Mashhad");
          TempList.Add("مشهد");
          TempList.Add("ﻣﻪﺷﮫﻪد");
          CityDic.Add("25", TempList);

          TempList = new List<string>();
          TempList.Add("26");
          TempList.Add("Mahvelat");
          TempList.Add("مه ولات");
          TempList.Add("ﻣﻪولات");
          CityDic.Add("26", TempList);

          TempList = new List<string>();
          TempList.Add("27");
          TempList.Add("Nishapur");
          TempList.Add("نیشابور");
          TempList.Add("نیشابوور");
          CityDic.Add("27", TempList);

          TempList = new List<string>();

          break;
        // 8 cities, keys "0" to "7"; 8 / 4 = 2, list height 250.
        case "11":        //خراسان شمالی
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Esfarayen");
          TempList.Add("اسفراین");
          TempList.Add("ئسفراین");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bojnord");
          TempList.Add("بجنورد");
          TempList.Add("ﺑﯚجنوورد");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Jajarm");
          TempList.Add("جاجرم");
          TempList.Add("جاجرم");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Raz and Jargalan");
          TempList.Add("راز و جرگلان");
          TempList.Add("راز و جرگلان");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Shirvan");
          TempList.Add("شیروان");
          TempList.Add("شیروان");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Faruj");
          TempList.Add("فاروج");
          TempList.Add("فاروج");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Garmeh");
          TempList.Add("گرمه");
          TempList.Add("ﮔﻪرمه");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Maneh and Samalqan");
          TempList.Add("مانه و سملقان");
          TempList.Add("مانه و سملقان");
          CityDic.Add("7", TempList);
          TempList = new List<string>();

          break;
        // 27 cities, keys "0" to "26"; ceil(27 / 4) = 7, list height 875.
        case "12":    //خوزستان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Omidiyeh");
          TempList.Add("امیدیه");
          TempList.Add("ئوﻣ\uE006ﺪیه");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Andika");
          TempList.Add("اندیکا");
          TempList.Add("ﺋﻪندیکا");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Andimeshk");
          TempList.Add("اندیمشک");
          TempList.Add("ﺋﻪندیمشک");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Ahvaz");
          TempList.Add("اهواز");
          TempList.Add("ﺋﻪهواز");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Izeh");
          TempList.Add("ایذه");
          TempList.Add("ئیزه");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Abadan");
          TempList.Add("آبادان");
          TempList.Add("ئابادان");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Aghajari");
          TempList.Add("آغاجاری");
          TempList.Add("ئاغاجاری");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Bagh-e Malek");
          TempList.Add("باغ ملک");
          TempList.Add("باغ ملک");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Bavi");
          TempList.Add("باوی");
          TempList.Add("باوی");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Mahshahr");
          TempList.Add("ماهشهر");
          TempList.Add("ماهﺷﻪر");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Behbahan");
          TempList.Add("بهبهان");
          TempList.Add("بهبهان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Hamidiyeh");
          TempList.Add("حمیدیه");
          TempList.Add("حمیدیه");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Khorramshahr");
          TempList.Add("خرمشهر");
          TempList.Add("خورم ﺷﻪهر");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Dezful");
          TempList.Add("دزفول");
          TempList.Add("دزفول");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Dasht-e Azadegan");
          TempList.Add("دشت آزادگان");
          TempList.Add("دەشت ئازادگان");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Ramshir");
          TempList.Add("رامشیر");
          TempList.Add("رامشیر");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Ramhormoz");
          TempList.Add("رامهرمز");
          TempList.Add("رامهرمز");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Shadegan");
          TempList.Add("شادگان");
          TempList.Add("شادگان");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Shush");
          TempList.Add("شوش");
          TempList.Add("شوش");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Shushtar");
          TempList.Add("شوشتر");
          TempList.Add("شوﺷﺘﻪر");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Karun");
          TempList.Add("کارون");
          TempList.Add("کارون");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          TempList.Add("21");
          TempList.Add("Gotvand");
          TempList.Add("گتوند");
          TempList.Add("گوتوند");
          CityDic.Add("21", TempList);

          TempList = new List<string>();
          TempList.Add("22");
          TempList.Add("Lali");
          TempList.Add("لالی");
          TempList.Add("لالی");
          CityDic.Add("22", TempList);

          TempList = new List<string>();
          TempList.Add("23");
          TempList.Add("Masjed Soleyman");
          TempList.Add("مسجدسلیمان");
          TempList.Add("مسجدسولیمان");
          CityDic.Add("23", TempList);

          TempList = new List<string>();
          TempList.Add("24");
          TempList.Add("Haftkel");
          TempList.Add("هفتگل");
          TempList.Add("ھﻔﺘﮕﯚڵ");
          CityDic.Add("24", TempList);

          TempList = new List<string>();
          TempList.Add("25");
          TempList.Add("Hendijan");
          TempList.Add("هندیجان");
          TempList.Add("هندیجان");
          CityDic.Add("25", TempList);

          TempList = new List<string>();
          TempList.Add("26");
          TempList.Add("Hoveyzeh");
          TempList.Add("هویزه");
          TempList.Add("هویزه");
          CityDic.Add("26", TempList);

          TempList = new List<string>();

          break;
        // 8 cities, keys "0" to "7"; list height 250.
        case "13":             //زنجان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Abhar");
          TempList.Add("ابهر");
          TempList.Add("ﺋﻪﺑﮫﻪر");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Ijrud");
          TempList.Add("ایجرود");
          TempList.Add("ئیجرود");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Khodabandeh");
          TempList.Add("خدابنده");
          TempList.Add("خدابنده");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Khorramdarreh");
          TempList.Add("خرمدره");
          TempList.Add("خورمدەره");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Zanjan");
          TempList.Add("زنجان");
          TempList.Add("زەنگان");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Soltaniyeh");
          TempList.Add("سلطانیه");
          TempList.Add("سولتانیه");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Tarom");
          TempList.Add("طارم");
          TempList.Add("تاروم");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Mahneshan");
          TempList.Add("ماهنشان");
          TempList.Add("ماهنشان");
          CityDic.Add("7", TempList);

          TempList = new List<string>();

          break;
        // 8 cities, keys "0" to "7"; list height 250.
        case "14":     //سمنان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Aradan");
          TempList.Add("آرادان");
          TempList.Add("ئارادان");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Damghan");
          TempList.Add("دامغان");
          TempList.Add("دامغان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Sorkheh");
          TempList.Add("سرخه");
          TempList.Add("سورخه");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Semnan");
          TempList.Add("سمنان");
          TempList.Add("سمنان");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Shahrud");
          TempList.Add("شاهرود");
          TempList.Add("شاروود");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Garmsar");
          TempList.Add("گرمسار");
          TempList.Add("ﮔﻪرمسار");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Mehdishahr");
          TempList.Add("مهدی شهر");
          TempList.Add("ﻣ\uE006ﮫﺪی ﺷﻪهر");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Meyami");
          TempList.Add("میامی");
          TempList.Add("میامی");
          CityDic.Add("7", TempList);

          TempList = new List<string>();

          break;
        // 19 cities, keys "0" to "18"; ceil(19 / 4) = 5, list height 625.
        case "15":      //سیستان و بلوچستان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Iranshahr");
          TempList.Add("ایرانشهر");
          TempList.Add("ئیراﻧﺸﻪهر");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Chabahar");
          TempList.Add("چاه بهار");
          TempList.Add("چاﺑﻪهار");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Khash");
          TempList.Add("خاش");
          TempList.Add("خاش");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Dalgan");
          TempList.Add("دلگان");
          TempList.Add("د\uE008ﮕﺎن");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Zabol");
          TempList.Add("زابل");
          TempList.Add("زابول");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Zahedan");
          TempList.Add("زاهدان");
          TempList.Add("زاهدان");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Zehak");
          TempList.Add("زهک");
          TempList.Add("زهک");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Saravan");
          TempList.Add("سراوان");
          TempList.Add("ﺳﻪراوان");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Sarbaz");
          TempList.Add("سرباز");
          TempList.Add("ﺳﻪباز");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Sib and Suran");
          TempList.Add("سیب و سوران");
          TempList.Add("سیب و ﺳﯚران");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Fanuj");
          TempList.Add("فنوج");
          TempList.Add("فنوج");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Qasr-e Qand");
          TempList.Add("قصرقند");
          TempList.Add("ﻗﻪﺳﺮﻗﻪﻧﺪ");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Konarak");
          TempList.Add("کنارک");
          TempList.Add("کنارک");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Mehrestan");
          TempList.Add("مهرستان");
          TempList.Add("مهرستان");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Mirjaveh");
          TempList.Add("میرجاوه");
          TempList.Add("میرجاوه");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Nik Shahr");
          TempList.Add("نیک شهر");
          TempList.Add("نیک ﺷﻪهر");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Nimruz");
          TempList.Add("نیمروز");
          TempList.Add("نیمروز");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Hamun");
          TempList.Add("هامون");
          TempList.Add("هامون");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Hirmand");
          TempList.Add("هیرمند");
          TempList.Add("هیرمند");
          CityDic.Add("18", TempList);

          TempList = new List<string>();

          break;
        // 29 cities, keys "0" to "28", the largest table here; ceil(29 / 4) = 8, list height 1000.
        case "16":   //فارس
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Arsanjan");
          TempList.Add("ارسنجان");
          TempList.Add("ﺋﻪرسنجان");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Estahban");
          TempList.Add("استهبان");
          TempList.Add("ﺋﺴﺘﮫبان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Eqlid");
          TempList.Add("اقلید");
          TempList.Add("ﺋﻪقلید");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Abadeh");
          TempList.Add("آباده");
          TempList.Add("ئاباده");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Bavanat");
          TempList.Add("بوانات");
          TempList.Add("باﭬﻨﺎت");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Pasargad");
          TempList.Add("پاسارگاد");
          TempList.Add("پاسارگاد");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Jahrom");
          TempList.Add("جهرم");
          TempList.Add("ﺟﻪهرۆم");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Kharameh");
          TempList.Add("خرامه");
          TempList.Add("ﺧﻪرامه");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Khorrambid");
          TempList.Add("خرمبید");
          TempList.Add("ﺧﯚرﻣﻪبید");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Khonj");
          TempList.Add("خنج");
          TempList.Add("ﺧﯚنج");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Darab");
          TempList.Add("داراب");
          TempList.Add("داراب");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Rostam");
          TempList.Add("رستم");
          TempList.Add("رۆﺳﺘﻪم");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Zarrin Dasht");
          TempList.Add("زریندشت");
          TempList.Add("زەریندەشت");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Sepidan");
          TempList.Add("سپیدان");
          TempList.Add("سپیدان");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Sarvestan");
          TempList.Add("سروستان");
          TempList.Add("ﺳﻪروستان");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Shiraz");
          TempList.Add("شیراز");
          TempList.Add("شیراز");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Farashband");
          TempList.Add("فراشبند");
          TempList.Add("فراﺷﺒﻪند");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Fasa");
          TempList.Add("فسا");
          TempList.Add("ﻓﻪﺳﺎ");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Firuzabad");
          TempList.Add("فیروزآباد");
          TempList.Add("فیروزئاوا");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Qir and Karzin");
          TempList.Add("قیروکارزین");
          TempList.Add("ﻗ\uE006ﯿﺮوکارز\uE005ﻦ");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Kazerun");
          TempList.Add("کازرون");
          TempList.Add("کازرۆن");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          TempList.Add("21");
          TempList.Add("Kavar");
          TempList.Add("کوار");
          TempList.Add("کوار");
          CityDic.Add("21", TempList);

          TempList = new List<string>();
          TempList.Add("22");
          TempList.Add("Gerash");
          TempList.Add("گراش");
          TempList.Add("ﮔ\uE006ﺮاش");
          CityDic.Add("22", TempList);

          TempList = new List<string>();
          TempList.Add("23");
          TempList.Add("Larestan");
          TempList.Add("لارستان");
          TempList.Add("لارستان");
          CityDic.Add("23", TempList);

          TempList = new List<string>();
          TempList.Add("24");
          TempList.Add("Lamerd");
          TempList.Add("لامرد");
          TempList.Add("لاﻣﻪرد");
          CityDic.Add("24", TempList);

          TempList = new List<string>();
          TempList.Add("25");
          TempList.Add("Marvdasht");
          TempList.Add("مرودشت");
          TempList.Add("مرۆدەشت");
          CityDic.Add("25", TempList);

          TempList = new List<string>();
          TempList.Add("26");
          TempList.Add("Mamasani");
          TempList.Add("ممسنی");
          TempList.Add("ﻣﻪﻣﻪﺳﻪنی");
          CityDic.Add("26", TempList);

          TempList = new List<string>();
          TempList.Add("27");
          TempList.Add("Mohr");
          TempList.Add("مهر");
          TempList.Add("مهر");
          CityDic.Add("27", TempList);

          TempList = new List<string>();
          TempList.Add("28");
          TempList.Add("Nayriz");
          TempList.Add("نیریز");
          TempList.Add("ﻧﻪ\uE005ﺮیز");
          CityDic.Add("28", TempList);

          TempList = new List<string>();
          break;
        // 6 cities, keys "0" to "5"; list height 250.
        case "17":       //قزوین
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Alborz");
          TempList.Add("البرز");
          TempList.Add("ﺋﻪلبورز");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Abyek");
          TempList.Add("آبیک");
          TempList.Add("ئابیک");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Avaj");
          TempList.Add("آوج");
          TempList.Add("ئاوج");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Buin Zahra");
          TempList.Add("بوئین زهرا");
          TempList.Add("ﺑﯚین زهرا");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Takestan");
          TempList.Add("تاکستان");
          TempList.Add("تاکستان");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Qazvin");
          TempList.Add("قزوین");
          TempList.Add("ﻗﻪزوین");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          break;
        // One city under key "0"; ceil(1 / 4) = 1, list height 125. After a province change
        // selectbts stores IDCity "0", which here is the only choice.
        case "18":  //قم
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Qom");
          TempList.Add("قم");
          TempList.Add("قوم");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          break;
        // 10 cities, keys "0" to "9"; list height 375.
        case "19":  //کردستان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Baneh");
          TempList.Add("بانه");
          TempList.Add("بانه");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bijar");
          TempList.Add("بیجار");
          TempList.Add("بیجاڕ");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Dehgolan");
          TempList.Add("دهگلان");
          TempList.Add("د\uE005ﯚلان");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Divandarreh");
          TempList.Add("دیواندره");
          TempList.Add("دیواندەڕه");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Sarvabad");
          TempList.Add("سروآباد");
          TempList.Add("ﺳﻪو\uE008ﺎوا");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Saqqez");
          TempList.Add("سقز");
          TempList.Add("ﺳﻪقز");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Sanandaj");
          TempList.Add("سنندج");
          TempList.Add("سنه");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Qorveh");
          TempList.Add("قروه");
          TempList.Add("قوروه");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Kamyaran");
          TempList.Add("کامیاران");
          TempList.Add("کاﻣ\uE006ﺮان");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Mariwan");
          TempList.Add("مریوان");
          TempList.Add("ﻣﻪریوان");
          CityDic.Add("9", TempList);

          TempList = new List<string>();

          break;
        // 23 cities, keys "0" to "22"; ceil(23 / 4) = 6, list height 750.
        case "20": //کرمان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Arzuiyeh");
          TempList.Add("ارزوئیه");
          TempList.Add("ﺋﻪرزویه");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Anar");
          TempList.Add("انار");
          TempList.Add("ﺋﻪنار");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Baft");
          TempList.Add("بافت");
          TempList.Add("بافت");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bardsir");
          TempList.Add("بردسیر");
          TempList.Add("ﺑﻪردسیر");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Bam");
          TempList.Add("بم");
          TempList.Add("ﺑﻪم");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Jiroft");
          TempList.Add("جیرفت");
          TempList.Add("جیرۆفت");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Rabor");
          TempList.Add("رابر");
          TempList.Add("رابر");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Ravar");
          TempList.Add("راور");
          TempList.Add("راوەر");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Rafsanjan");
          TempList.Add("رفسنجان");
          TempList.Add("رەفسنجان");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Rudbar-e Jonubi");
          TempList.Add("رودبار جنوب");
          TempList.Add("رودباری باشوور");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Rigan");
          TempList.Add("ریگان");
          TempList.Add("ر\uE005ﮕﺎن");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Zarand");
          TempList.Add("زرند");
          TempList.Add("زەرند");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Sirjan");
          TempList.Add("سیرجان");
          TempList.Add("سیرجان");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Shahr-e Babak");
          TempList.Add("شهربابک");
          TempList.Add("ﺷﻪهر باﺑﻪک");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Anbarabad");
          TempList.Add("عنبرآباد");
          TempList.Add("ﻋﻪنبرئاوا");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Faryab");
          TempList.Add("فاریاب");
          TempList.Add("فاریاب");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Fahraj");
          TempList.Add("فهرج");
          TempList.Add("فهرج");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Qaleh Ganj");
          TempList.Add("قلعه گنج");
          TempList.Add("قلعه ﮔﻪنج");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Kerman");
          TempList.Add("کرمان");
          TempList.Add("کرمان");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Kuhbanan");
          TempList.Add("کوهبنان");
          TempList.Add("کوهبنان");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Kahnuj");
          TempList.Add("کهنوج");
          TempList.Add("کهنوج");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          TempList.Add("21");
          TempList.Add("Manujan");
          TempList.Add("منوجان");
          TempList.Add("منوجان");
          CityDic.Add("21", TempList);

          TempList = new List<string>();
          TempList.Add("22");
          TempList.Add("Narmashir");
          TempList.Add("نرماشیر");
          TempList.Add("ﻧﻪرماﺷ\uE006ﺮ");
          CityDic.Add("22", TempList);

          TempList = new List<string>();
          break;
        // 14 cities, keys "0" to "13"; ceil(14 / 4) = 4, list height 500.
        case "21":            //کرمانشاه
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Eslamabad-e Gharb");
          TempList.Add("اسلام آبادغرب");
          TempList.Add("ﺋﯿﺴﻠﺎم ئاوا");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Paveh");
          TempList.Add("پاوه");
          TempList.Add("پاوه");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Salas-e Babajani");
          TempList.Add("ثلاث باباجانی");
          TempList.Add("ﺳﻪﻟﺎسی باوەجانی");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Javanrud");
          TempList.Add("جوانرود");
          TempList.Add("جواﻧ\uE001ۆ");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Dalahu");
          TempList.Add("دالاهو");
          TempList.Add("دا\uE008ﺎھﯚ");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Ravansar");
          TempList.Add("روانسر");
          TempList.Add("ڕواﻧﺴﻪر");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Sarpol-e Zahab");
          TempList.Add("سرپل ذهاب");
          TempList.Add("ﺳﻪرﭘ\uE006\uE007 زەهاو");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Sahneh");
          TempList.Add("صحنه");
          TempList.Add("ﺳﻪﺣﻨﻪ");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Sonqor");
          TempList.Add("سنقر");
          TempList.Add("سونقوڕ کولیایی");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Qasr-e Shirin");
          TempList.Add("قصر شیرین");
          TempList.Add("ﻗﻪﺳﺮی شیرین");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Kermanshah");
          TempList.Add("کرمانشاه");
          TempList.Add("کرماشان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Kangavar");
          TempList.Add("کنگاور");
          TempList.Add("ﻛﻪنگاوەر");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Gilan-e Gharb");
          TempList.Add("گیلانغرب");
          TempList.Add("ﮔﯿﻪ\uE008ﺎنی ڕۆژاوا");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Harsin");
          TempList.Add("هرسین");
          TempList.Add("ھﻪرسین");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          break;
        // 8 cities, keys "0" to "7"; list height 250.
        case "22": //کهگیلویه و بویراحمد
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Basht");
          TempList.Add("باشت");
          TempList.Add("باشت");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bahmai");
          TempList.Add("بهمئی");
          TempList.Add("ﺑﻪهمئی");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Charam");
          TempList.Add("چرام");
          TempList.Add("چرام");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Dana");
          TempList.Add("دنا");
          TempList.Add("د\uE005ﻨﺎ");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Dehdasht");
          TempList.Add("دهدشت");
          TempList.Add("دهدەشت");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Gachsaran");
          TempList.Add("گچساران");
          TempList.Add("ﮔﻪچساران");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Landeh");
          TempList.Add("لنده");
          TempList.Add("ﻟﻪنده");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Yasuj");
          TempList.Add("یاسوج");
          TempList.Add("یاسوج");
          CityDic.Add("7", TempList);

          TempList = new List<string>();

          break;
        // 15 cities, keys "0" to "14"; ceil(15 / 4) = 4, list height 500.
        case "23":                //گلستان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Azadshahr");
          TempList.Add("آزادشهر");
          TempList.Add("ئازادﺷﻪهر");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Aqqala");
          TempList.Add("آق قلا");
          TempList.Add("ئاق ﻗﻪﻟﺎ");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Bandar-e Gaz");
          TempList.Add("بندرگز");
          TempList.Add("ﺑﻪﻧﺪەر ﮔﻪز");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bandar Torkaman");
          TempList.Add("بندرترکمن");
          TempList.Add("ﺑﻪﻧﺪەر توﻛﻪﻣﻪن");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Ramian");
          TempList.Add("رامیان");
          TempList.Add("رامیان");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Aliabad-e Katul");
          TempList.Add("علی آباد کتول");
          TempList.Add("ﻋﻪلی ئاوای ﻛﻪتول");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Fazel Abad");
          TempList.Add("فاضل آباد");
          TempList.Add("فازڵ ئاوا");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Kordkuy");
          TempList.Add("کردکوی");
          TempList.Add("کوردکوی");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Kalaleh");
          TempList.Add("کلاله");
          TempList.Add("ﻛﻪلاله");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Galikash");
          TempList.Add("گالیکش");
          TempList.Add("گاﻟﯿﻜﻪش");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Gorgan");
          TempList.Add("گرگان");
          TempList.Add("گورگان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Gomishan");
          TempList.Add("گمیشان");
          TempList.Add("گوﻣ\uE006ﺸﺎن");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Gonbad-e Kavus");
          TempList.Add("گنبد کاووس");
          TempList.Add("ﮔﯚنبد کاووس");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Maraveh Tappeh");
          TempList.Add("مراوه تپه");
          TempList.Add("مراوه تپه");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Minudasht");
          TempList.Add("مینودشت");
          TempList.Add("مینودەشت");
          CityDic.Add("14", TempList);

          TempList = new List<string>();

          break;
        // 16 cities, keys "0" to "15"; list height 500.
        case "24":              //گیلان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Amlash");
          TempList.Add("املش");
          TempList.Add("ﺋﻪﻣﻠ\uE006ﺶ");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Astara");
          TempList.Add("آستارا");
          TempList.Add("ئاستارا");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Astaneh-ye Ashrafiyeh");
          TempList.Add("آستانه اشرفیه");
          TempList.Add("ئاستانه ﺋﻪشرفیه");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bandar-e Anzali");
          TempList.Add("بندر انزلی");
          TempList.Add("ﺑﻪﻧﺪەر ﺋﻪنزلی");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Rasht");
          TempList.Add("رشت");
          TempList.Add("رەﺷﺖ");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Rezvanshahr");
          TempList.Add("رضوانشهر");
          TempList.Add("رەزواﻧﺸﻪهر");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Rudbar");
          TempList.Add("رودبار");
          TempList.Add("رودبار");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Rudsar");
          TempList.Add("رودسر");
          TempList.Add("رودﺳﻪر");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Siahkal");
          TempList.Add("سیاهکل");
          TempList.Add("سیاھﻪﻛﻪل");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Shaft");
          TempList.Add("شفت");
          TempList.Add("شفت");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Sowme'eh Sara");
          TempList.Add("صومعه سرا");
          TempList.Add("ﺳﻮﻣﻪﻋﻪﺳﻪرا");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Talesh");
          TempList.Add("طوالش");
          TempList.Add("تا\uE008ﺶ");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Fuman");
          TempList.Add("فومن");
          TempList.Add("فوﻣﻪن");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Lahijan");
          TempList.Add("لاهیجان");
          TempList.Add("لاهیجان");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Langarud");
          TempList.Add("لنگرود");
          TempList.Add("ﻟﻪﻧﮕﻪرود");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Masal");
          TempList.Add("ماسال");
          TempList.Add("ماسال");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          break;
        // 9 cities, keys "0" to "8"; list height 375.
        case "25":              //لرستان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Azna");
          TempList.Add("ازنا");
          TempList.Add("ﺋﻪزنا");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Aligudarz");
          TempList.Add("الیگودرز");
          TempList.Add("ﺋﻪلیگوودەرز");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Aleshtar");
          TempList.Add("الشتر");
          TempList.Add("ﺋﻪﻟﻪﺷﺘﻪر");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Borujerd");
          TempList.Add("بروجرد");
          TempList.Add("برووﺟﻪرد");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Pol-e Dokhtar");
          TempList.Add("پلدختر");
          TempList.Add("پوﻟﺪوﺧﺘﻪر");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Khorramabad");
          TempList.Add("خرم آباد");
          TempList.Add("خوڕماباد");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Dorud");
          TempList.Add("دورود");
          TempList.Add("دووروود");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Kuhdasht");
          TempList.Add("کوهدشت");
          TempList.Add("کوودەشت");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Nurabad");
          TempList.Add("نورآباد");
          TempList.Add("نوور ئاوا");
          CityDic.Add("8", TempList);

          TempList = new List<string>();

          break;
        // 21 cities, keys "0" to "20"; ceil(21 / 4) = 6, list height 750.
        case "26":                 //مازندران
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Amol");
          TempList.Add("آمل");
          TempList.Add("ئاﻣﯚل");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Babol");
          TempList.Add("بابل");
          TempList.Add("ﺑﺎﺑﯚل");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Babolsar");
          TempList.Add("بابلسر");
          TempList.Add("ﺑﺎﺑﯚﻟﺴﻪر");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Behshahr");
          TempList.Add("بهشهر");
          TempList.Add("ﺑﻪﺷﻪهر");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Tonekabon");
          TempList.Add("تنکابن");
          TempList.Add("ﺗﯚنکاﺑﯚن");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Juybar");
          TempList.Add("جویبار");
          TempList.Add("جویبار");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Chalus");
          TempList.Add("چالوس");
          TempList.Add("چالوس");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Ramsar");
          TempList.Add("رامسر");
          TempList.Add("راﻣﺴﻪر");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Sari");
          TempList.Add("ساری");
          TempList.Add("ساری");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Savadkuh");
          TempList.Add("سوادکوه");
          TempList.Add("ﺳﻪوادکوه");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Simorgh");
          TempList.Add("سیمرغ");
          TempList.Add("ﺳﯿﻤﯚرغ");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Abbasabad");
          TempList.Add("عباس آباد");
          TempList.Add("ﻋﻪباس ئاوا");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Fereydunkenar");
          TempList.Add("فریدونکنار");
          TempList.Add("ﻓﻪر\uE005ﺪونکنار");
          CityDic.Add("12", TempList);

          TempList = new List<string>();
          TempList.Add("13");
          TempList.Add("Qaem Shahr");
          TempList.Add("قائم شهر");
          TempList.Add("قائم ﺷﻪهر");
          CityDic.Add("13", TempList);

          TempList = new List<string>();
          TempList.Add("14");
          TempList.Add("Kelardasht");
          TempList.Add("کلاردشت");
          TempList.Add("ﻛﻪﻟﺎردەشت");
          CityDic.Add("14", TempList);

          TempList = new List<string>();
          TempList.Add("15");
          TempList.Add("Galugah");
          TempList.Add("گلوگاه");
          TempList.Add("ﮔﻪ\uE008ﯚگاه");
          CityDic.Add("15", TempList);

          TempList = new List<string>();
          TempList.Add("16");
          TempList.Add("Mahmudabad");
          TempList.Add("محمودآباد");
          TempList.Add("ﻣﻪحمودئاوا");
          CityDic.Add("16", TempList);

          TempList = new List<string>();
          TempList.Add("17");
          TempList.Add("Miandorud");
          TempList.Add("میان دورود");
          TempList.Add("میان دۆرود");
          CityDic.Add("17", TempList);

          TempList = new List<string>();
          TempList.Add("18");
          TempList.Add("Neka");
          TempList.Add("نکا");
          TempList.Add("نکا");
          CityDic.Add("18", TempList);

          TempList = new List<string>();
          TempList.Add("19");
          TempList.Add("Nur");
          TempList.Add("نور");
          TempList.Add("نوور");
          CityDic.Add("19", TempList);

          TempList = new List<string>();
          TempList.Add("20");
          TempList.Add("Nowshahr");
          TempList.Add("نوشهر");
          TempList.Add("نوﺷﻪهر");
          CityDic.Add("20", TempList);

          TempList = new List<string>();
          break;
        // 12 cities, keys "0" to "11"; 12 / 4 = 3, list height 375.
        case "27"://مرکزی
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Arak");
          TempList.Add("اراک");
          TempList.Add("ﺋﻪراک");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Ashtian");
          TempList.Add("آشتیان");
          TempList.Add("ئاشتیان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Tafresh");
          TempList.Add("تفرش");
          TempList.Add("ﺗﻪفر\uE005ﺶ");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Khomeyn");
          TempList.Add("خمین");
          TempList.Add("ﺧﯚﻣﻪین");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Khondab");
          TempList.Add("خنداب");
          TempList.Add("ﺧﻪنداب");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Delijan");
          TempList.Add("دلیجان");
          TempList.Add("د\uE008ﯿﺠﺎن");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Zarandieh");
          TempList.Add("زرندیه");
          TempList.Add("زەرەندیه");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Saveh");
          TempList.Add("ساوه");
          TempList.Add("ساوه");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Shazand");
          TempList.Add("شازند");
          TempList.Add("شازەند");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Farahan");
          TempList.Add("فراهان");
          TempList.Add("فراهان");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Komijan");
          TempList.Add("کمیجان");
          TempList.Add("ﻛﯚمیجان");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Mahallat");
          TempList.Add("محلات");
          TempList.Add("ﻣﻪﺣﻪلات");
          CityDic.Add("11", TempList);

          TempList = new List<string>();

          break;
        // 13 cities, keys "0" to "12"; ceil(13 / 4) = 4, list height 500.
        case "28":        //هرمزگان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("AbuMusa");
          TempList.Add("ابوموسی");
          TempList.Add("ﺋﻪبوموسی");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bastak");
          TempList.Add("بستک");
          TempList.Add("ﺑﻪستک");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Bashagard");
          TempList.Add("بشاگرد");
          TempList.Add("ﺑﻪشاگرد");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bandar Abbas");
          TempList.Add("بندرعباس");
          TempList.Add("ﺑﻪﻧﺪەرﻋﻪباس");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Bandar Lengeh");
          TempList.Add("بندرلنگه");
          TempList.Add("ﺑﻪﻧﺪەرﻟﻪنگه");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Parsian");
          TempList.Add("پارسیان");
          TempList.Add("پارسیان");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Jask");
          TempList.Add("جاسک");
          TempList.Add("جاسک");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Hajjiabad");
          TempList.Add("حاجی اباد");
          TempList.Add("حاجی ئاوا");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Khamir");
          TempList.Add("خمیر");
          TempList.Add("ﺧﻪمیر");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Rudan");
          TempList.Add("رودان");
          TempList.Add("رودان");
          CityDic.Add("9", TempList);

          TempList = new List<string>();
          TempList.Add("10");
          TempList.Add("Sirik");
          TempList.Add("سیریک");
          TempList.Add("سیریک");
          CityDic.Add("10", TempList);

          TempList = new List<string>();
          TempList.Add("11");
          TempList.Add("Qeshm");
          TempList.Add("قشم");
          TempList.Add("قشم");
          CityDic.Add("11", TempList);

          TempList = new List<string>();
          TempList.Add("12");
          TempList.Add("Minab");
          TempList.Add("میناب");
          TempList.Add("ﻣ\uE006ﻨﺎب");
          CityDic.Add("12", TempList);

          TempList = new List<string>();

          break;
        // 9 cities, keys "0" to "8"; list height 375.
        case "29":      //همدان
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Asadabad");
          TempList.Add("اسدآباد");
          TempList.Add("ﺋﻪسدئاوا");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Bahar");
          TempList.Add("بهار");
          TempList.Add("ﺑﻪهار");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Tuyserkan");
          TempList.Add("تویسرکان");
          TempList.Add("تویسرکان");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Razan");
          TempList.Add("رزن");
          TempList.Add("رزن");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Famenin");
          TempList.Add("فامنین");
          TempList.Add("فامنین");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Kabudarahang");
          TempList.Add("کبودرآهنگ");
          TempList.Add("کبودرئاهنگ");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Malayer");
          TempList.Add("ملایر");
          TempList.Add("ملایر");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Nahavand");
          TempList.Add("نهاوند");
          TempList.Add("نهاوند");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Hamedan");
          TempList.Add("همدان");
          TempList.Add("ھﻪﻣﻪدان");
          CityDic.Add("8", TempList);

          TempList = new List<string>();

          break;
        // 10 cities, keys "0" to "9"; list height 375.
        case "30":         //یزد
          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("Abarkuh");
          TempList.Add("ابرکوه");
          TempList.Add("ﺋﻪبرکوه");
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          TempList.Add("1");
          TempList.Add("Ardakan");
          TempList.Add("اردکان");
          TempList.Add("ﺋﻪردکان");
          CityDic.Add("1", TempList);

          TempList = new List<string>();
          TempList.Add("2");
          TempList.Add("Ashkezar");
          TempList.Add("اشکذر");
          TempList.Add("ﺋﻪﺷﻜﺰر");
          CityDic.Add("2", TempList);

          TempList = new List<string>();
          TempList.Add("3");
          TempList.Add("Bafq");
          TempList.Add("بافق");
          TempList.Add("بافق");
          CityDic.Add("3", TempList);

          TempList = new List<string>();
          TempList.Add("4");
          TempList.Add("Behabad");
          TempList.Add("بهاباد");
          TempList.Add("ﺑ\uE006ﮫﺎباد");
          CityDic.Add("4", TempList);

          TempList = new List<string>();
          TempList.Add("5");
          TempList.Add("Taft");
          TempList.Add("تفت");
          TempList.Add("ﺗﻪفت");
          CityDic.Add("5", TempList);

          TempList = new List<string>();
          TempList.Add("6");
          TempList.Add("Khatam");
          TempList.Add("خاتم");
          TempList.Add("خاﺗﻪم");
          CityDic.Add("6", TempList);

          TempList = new List<string>();
          TempList.Add("7");
          TempList.Add("Mehriz");
          TempList.Add("مهریز");
          TempList.Add("مهریز");
          CityDic.Add("7", TempList);

          TempList = new List<string>();
          TempList.Add("8");
          TempList.Add("Meybod");
          TempList.Add("میبد");
          TempList.Add("ﻣﯿﺒﯚد");
          CityDic.Add("8", TempList);

          TempList = new List<string>();
          TempList.Add("9");
          TempList.Add("Yazd");
          TempList.Add("یزد");
          TempList.Add("ﯾﻪزد");
          CityDic.Add("9", TempList);

          TempList = new List<string>();

          break;
        // Matches the dash entry under StateDic key "31": one city under key "0" whose four
        // strings are all dashes, so a label filled from it shows a dash.
        case "31": ///reset

          TempList = new List<string>();
          TempList.Add("0");
          TempList.Add("-");
          TempList.Add("-");
          TempList.Add("-");
          // Stored under "0" like the first city of every other case, so IDCity "0" still resolves
          // after this id is chosen.
          CityDic.Add("0", TempList);

          TempList = new List<string>();
          break;
      }
  }

  /// <summary>
  /// Creates one button per province and sizes the list to fit. Province buttons are found by
  /// position in the loop, so StateDic must hold consecutive keys from "0".
  /// </summary>
  void StateDiclist()
    {
      // Reset so the count covers only the buttons made in this call.
      numlistp = 0;
        // Runs to Count - 1, so with 32 entries it builds buttons for ids "0" to "30" and leaves
        // out the dash entry at "31".
        for (int i = 0; i < StateDic.Count-1; i++)
        {
            // The id string is passed as the method argument, which CreateButtonstate captures for
            // its click handler, so a click reaches selectbts with that id; the shown name is the
            // StateDic value passed through Fa.faConvert.
            CreateButtonstate(Listbt, new Vector3(0, 0, 0), i.ToString(), Fa.faConvert(StateDic[i.ToString()]), i.ToString());
            numlistp++;
        }
       // With 31 buttons: 31 / 4 = 7.75, rounded up to 8, times 125 gives a list height of 1000.
       resizelist(numlistp);
    }

   /// <summary>
   /// Creates one button per entry in the current CityDic and sizes the list. It does not load
   /// CityDic itself, so the caller must run setDicCity for the intended province first, as
   /// ShowListCity does.
   /// </summary>
   void Citylist()
   {
     numlistp = 0;
     // Reassigned on each pass from CityDic, so the list created here is never the one passed to a
     // button.
     List<string> templist=new List<string>();
     // Looks entries up by index converted to text, which works only because every case adds keys
     // "0" to n-1 without gaps; a missing key would throw KeyNotFoundException partway through and
     // leave part of the grid built.
     for (int i = 0; i < CityDic.Count; i++)
     {
       // Reads the stored list for key i; with an empty CityDic the loop body never runs and
       // resizelist(0) sets the height to zero.
       templist=CityDic[i.ToString()];

           // Index 0 becomes the click id and index 2 the shown text; selectbtc later looks the id
           // up in CityDic, so it must match the key used here.
           CreateButtoncity(Listbt, new Vector3(0, 0, 1), templist[0], Fa.faConvert(templist[2]), templist[0]);
           
       templist=new List<string>();     
      numlistp++;
     }
       // Example: 18 buttons give ceil(18 / 4) = 5 rows and a list height of 625.
       resizelist(numlistp);
   }
   /// <summary>
   /// Builds one clickable province button under panel with a stretched Text child. The click
   /// handler is bound to method, which StateDiclist sets to the province id, so each button sends
   /// its own id to selectbts.
   /// </summary>
   public void CreateButtonstate(Transform panel, Vector3 position, string method, string statecityname, string statecityid)
    {
      // A new GameObject starts with a plain Transform at the scene root; it only becomes a UI
      // element once it is parented below and a RectTransform is added.
      GameObject button = new GameObject();
      button.name = statecityname;
      // Assigning parent keeps the world position, so the local position is reset further down to
      // place the button under the grid.
      button.transform.parent = panel;
      // Adding a RectTransform replaces the plain Transform, giving the object the anchor and size
      // fields set below.
      button.AddComponent<RectTransform>();
      button.AddComponent<Image>();
      button.AddComponent<Button>();
      // The position fields are zeroed after parenting; the GridLayoutGroup on Listbt then places
      // the button in the next free cell.
      button.transform.position = Vector3.zero;
      button.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
      button.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
      button.GetComponent<RectTransform>().localPosition = Vector3.zero;
      // Width is a quarter of the screen, for example 1080 / 4 = 270 units, and height 100; a
      // GridLayoutGroup on the parent sets child sizes to its cell size, which Start set.
      button.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width / 4f, 100, 0);
      button.GetComponent<Image>().color = new Color(0.215686f, 0.32549f, 0.498039f);
      // The lambda captures the method parameter of this call, not a shared loop variable, so
      // every button keeps the id it was created with.
      button.GetComponent<Button>().onClick.AddListener(() => { selectbts(method); });
     
      // Child label that holds the visible name; it is named "text" on every button.
      GameObject label = new GameObject();
      label.name = "text";
      label.transform.parent = button.transform;
      label.AddComponent<RectTransform>();
      label.AddComponent<Text>();
      label.transform.position = Vector3.zero;
      label.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
      // Anchors 0 to 1 on both axes stretch the label over the whole button; with the -10
      // sizeDelta below it sits 5 units inside each edge.
      label.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
      label.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
      label.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
      label.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
      label.GetComponent<RectTransform>().localPosition = Vector3.zero;
      // With stretched anchors a sizeDelta of -10 makes the label 10 units smaller than the button
      // in each direction, 5 on every side.
      label.GetComponent<RectTransform>().sizeDelta = new Vector3(-10, -10, 0);
      // Without a font the label would not render its text; every generated label uses the font
      // set in uifont.
      label.GetComponent<Text>().font = uifont;
      // Best-fit shrinks long names between 35 and 10 points so they fit inside the button instead
      // of overflowing.
      label.GetComponent<Text>().resizeTextForBestFit = true;
      label.GetComponent<Text>().resizeTextMaxSize = 35;
      label.GetComponent<Text>().resizeTextMinSize = 10;
      // Centers the name in both directions; names with a line break, such as StateDic key "22",
      // keep their two lines centered as a block.
      label.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
      label.GetComponent<Text>().color = new Color(1f, 1f, 1f);
      //This Sets the color of the Text Component
      label.GetComponent<Text>().text = statecityname;        
        //Sets the Text in the Text Component

    }

   /// <summary>
   /// Builds one city button with the same look and label layout as CreateButtonstate; the only
   /// change in behavior is that a click calls selectbtc with method, which Citylist sets to the
   /// city id from index 0.
   /// </summary>
   public void CreateButtoncity(Transform panel, Vector3 position, string method, string statecityname, string statecityid)
   {
     GameObject button = new GameObject();
     button.name = statecityname;
     button.transform.parent = panel;
     button.AddComponent<RectTransform>();
     button.AddComponent<Image>();
     button.AddComponent<Button>();
     // Citylist passes (0, 0, 1) here, but the localPosition assignment three lines down puts the
     // button back at its parent's origin before the grid lays it out.
     button.transform.position = position;
     button.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
     button.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
     button.GetComponent<RectTransform>().localPosition = Vector3.zero;
     // Same quarter-screen width and 100-unit height as the province buttons, for example 270 by
     // 100 on a 1080-pixel-wide screen.
     button.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width/4f,100);
     button.GetComponent<Image>().color = new Color(0.215686f, 0.32549f, 0.498039f);
     // Captures method per call, so each city button keeps its own id; the id is looked up in
     // CityDic only when the button is clicked.
     button.GetComponent<Button>().onClick.AddListener(() => { selectbtc(method); });

     GameObject label = new GameObject();
     label.name = "text";
     label.transform.parent = button.transform;
     label.AddComponent<RectTransform>();
     label.AddComponent<Text>();
     // Overridden by the localPosition reset below, so the label ends at the button's center
     // whatever position was passed.
     label.transform.position = position;
     label.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
     label.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
     label.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
     label.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
     label.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
     label.GetComponent<RectTransform>().localPosition = Vector3.zero;
     // Same 5-unit inset on each side as the province labels, from stretched anchors and a -10
     // sizeDelta.
     label.GetComponent<RectTransform>().sizeDelta = new Vector2(-10, -10);
     label.GetComponent<Text>().font = uifont;
     label.GetComponent<Text>().resizeTextForBestFit = true;
     label.GetComponent<Text>().resizeTextMaxSize = 35;
     label.GetComponent<Text>().resizeTextMinSize = 10;
     label.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
     label.GetComponent<Text>().color = new Color(1f, 1f, 1f);
     //This Sets the color of the Text Component
     label.GetComponent<Text>().text = statecityname;       
     //Sets the Text in the Text Component

   }

    /// <summary>
    /// Click handler of a province button. In normal mode a new province becomes the saved one and
    /// resets the saved city to "0"; in update mode only the Temp ids change. In both modes the
    /// province name goes into labels 0, 2 and 4 and the panel closes. Clearing the city label and
    /// disabling the action button is left to ActiveListCity.
    /// </summary>
    public void selectbts(string id)
    {
      // Throws if this GameObject has no MenuOnline component, in which case nothing below runs
      // and no id is stored.
      GetComponent<MenuOnline>().playSount(2);
      // updateCity selects which set of static ids a pick may change: the saved IDState/IDCity
      // pair or only the Temp pair.
      if (!OnlineGameControl.updateCity)
      {
        // Re-picking the current province changes no id, so a city already chosen for it survives;
        // only the labels below are rewritten.
        if (OnlineGameControl.IDState != id)
          {
            OnlineGameControl.IDState = id;
            OnlineGameControl.IDStateTemp = id;
            // City "0" exists in every case of setDicCity, so after a province change the saved
            // city always points at a valid entry of the new province.
            OnlineGameControl.IDCity = "0";
        }
      }
      else
      {
        // Compared against the Temp id, not the saved one, so switching provinces inside the
        // update flow resets only IDCityTemp.
        if (OnlineGameControl.IDStateTemp != id)
        {
          OnlineGameControl.IDStateTemp = id;
          // Resets the tentative city to the first city of the new province; IDState and IDCity
          // keep their saved values.
          OnlineGameControl.IDCityTemp = "0";
        }
      }

        // The id comes from a button built from StateDic, so the key is present unless StateDic
        // was refilled with other keys since the buttons were built.
        TextUi[0].text = Fa.faConvert(StateDic[id]);
        TextUi[2].text = Fa.faConvert(StateDic[id]);
          TextUi[4].text = Fa.faConvert(StateDic[id]);
          // Closes the picker once a choice is made; the stale province buttons stay under Listbt
          // until the next clearlist.
          PanelStateCity.SetActive(false);
    }
    /// <summary>
    /// Click handler of a city button. It reads the city entry from CityDic at click time, stores
    /// the id as the saved and tentative city in normal mode or only as the tentative city in
    /// update mode, writes the name into labels 1, 3 and 5, closes the panel and enables all three
    /// action buttons.
    /// </summary>
    public void selectbtc(string id)
    {
        GetComponent<MenuOnline>().playSount(2);
      // Looked up at click time, so CityDic must still hold the province the buttons were built
      // for; a getcity or setDicCity call for another province in between changes which entry this
      // id finds, or throws KeyNotFoundException if the key is gone.
      List<string> templist = CityDic[id];
        // Normal mode keeps the saved and tentative city ids equal; update mode leaves IDCity as
        // it was.
        if (!OnlineGameControl.updateCity)
        {
             OnlineGameControl.IDCity = id;
            OnlineGameControl.IDCityTemp = id;
        }
        else
        {
          OnlineGameControl.IDCityTemp = id;
        }

              // Index 2 of the entry is the shown name; all three city labels receive it, matching
              // selectbts, which fills all three province labels.
              TextUi[1].text = Fa.faConvert(templist[2]);
                TextUi[3].text = Fa.faConvert(templist[2]);
          TextUi[5].text = Fa.faConvert(templist[2]);
          PanelStateCity.SetActive(false);
          // All three action buttons are enabled together, whichever of them ActiveListCity
          // disabled earlier.
          RegBtn.interactable = true;
          UpdateBtn.interactable = true;
          RegBtn2.interactable = true;


    }
    /// <summary>
    /// Removes every generated button under Listbt and sets the list height to zero and its width
    /// to the screen width less 100, for example 980 on a 1080-pixel-wide screen.
    /// </summary>
    public void clearlist()
    {
     
        // With no children the loop would not run anyway; the width and height are still reset
        // below.
        if (Listbt.childCount > 0)
        {
            // Destroy only takes effect at the end of the frame, so childCount and the child order
            // do not change during the loop and each index reaches a different child.
            for (int i = 0; i < Listbt.childCount; i++)
            {
                Destroy(Listbt.GetChild(i).gameObject);
            }
        }
        // Height zero until resizelist sets it again from the number of new buttons.
        Listbt.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-100, 0);
    }

    /// <summary>
    /// Sets the list height to 125 units per group of four buttons, rounded up, and resets its
    /// anchored position to zero. For example num = 10 gives 10 / 4 = 2.5, rounded up to 3, times
    /// 125 = 375; num = 0 gives a height of 0.
    /// </summary>
    private void resizelist(int num)
    {
        // Division by 4f keeps the fraction; integer division would drop it and 10 buttons would
        // get 2 rows instead of 3.
        double numtn = num / 4f;
        // Rounds up so a partly filled last group still gets its full 125 units: 2.5 becomes 3, 8
        // / 4 = 2 stays 2.
        numtn = Math.Ceiling(double.Parse(numtn.ToString()));

        // Scales the group count to units, for example 3 × 125 = 375.
        numtn = numtn * 125;
        // Resets the content's anchored position so the new list starts at its anchored origin,
        // not at the offset left from the previous list.
        Listbt.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        // Width matches the one clearlist set, the screen width less 100; the height is the value
        // computed above.
        Listbt.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width - 100, float.Parse(numtn.ToString()), 0);

        numtn = 0;
    }

    /// <summary>
    /// Reshapes the second child of PanelStateCity: 0 stretches it over nearly all of the panel, 1
    /// stops its top edge at 90 percent of the panel's height. Other values change nothing.
    /// GetChild throws if the panel has fewer than two children.
    /// </summary>
    public void resizelistPanel(int num)
    {
        switch (num)
        {
            case 0:
                // Anchors from 0 to 0.9999 on both axes with a zero sizeDelta and offset make the
                // child fill almost the whole panel.
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchorMin = new Vector3(0.0f,0, 0);
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchorMax = new Vector3(0.9999f, 0.9999f, 0);
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
                break;
            case 1:
            {
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchorMin = new Vector3(0.0f, 0, 0);
                // The top anchor at 0.9 leaves the upper 10 percent of the panel uncovered; the
                // other three edges are the same as in case 0.
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchorMax = new Vector3(0.9999f, 0.9F, 0);
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                PanelStateCity.transform.GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector3(0, 0, 0);
                  break;
            }

        }

    }

    /// <summary>
    /// Returns the display form of a province name. StateDic is refilled first, so the method works
    /// before Start has run; an unknown id throws KeyNotFoundException.
    /// </summary>
    public string getstate(string state)
    {
        // Refilling is harmless for the province picker, because StateDic always receives the same
        // 32 entries.
        setDicStateDic();
        return Fa.faConvert(StateDic[state]);
    }

    /// <summary>
    /// Returns the display form of one city's name. It refills the shared CityDic for the given
    /// province, so a city list that is open for another province will find this province's table
    /// when its buttons are clicked.
    /// </summary>
    public string getcity(string state,string city)
    {
        // An unknown province id leaves CityDic empty, and the lookup below then throws
        // KeyNotFoundException.
        setDicCity(state);
        // Example: state "7" and city "5" load the sixteen cities of that case and return the
        // index-2 name of the Tehran entry.
        List<string> TempList = CityDic[city];
        return Fa.faConvert(TempList[2]);
    }
}

/*
 * Builds the online menu's screens: message popups picked by an integer code, the animated
 * opponent search, the coin, gem and avatar stores, the profile, wallet, VIP and shop labels, and
 * the sound and music settings. Most methods read shared static state in OnlineGameControl and
 * GlobalDataScript and copy it into UI references held as fields of this MonoBehaviour, so a label
 * only changes when the matching UpdateGui code or helper is called after that state changes.
 * Requests to the server go through socket.Emit with a CHK field made by passing the username,
 * wrapped in fixed text, through encrypt. Start must run first, because it assigns socket, coiGem,
 * soundSource, musicSource and allSounds, which the other methods use.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using System.IO.Compression;
public partial class MenuOnline : MonoBehaviour
{
    //----------------------------show message------------------------------
    public void showMessage(int s)
    {
        // Code 0 hides the popup; every other listed code except 2 and 10 shows it and sets both
        // title and body. A code with no case, such as a negative number or anything above 20,
        // matches nothing and leaves the popup as it was.
        switch (s)
        {
            case 0: //remove message
                {
                    message_obj.SetActive(false);
                    break;
                }
            case 1://NO INSTALL MARKET 
                {
                    message_obj.SetActive(true);
                    // Starts empty so that a GlobalDataScript.store value outside 1 to 4 still
                    // builds the body text, just with no store name inside the sentence.
                    string market = "";
                    switch (GlobalDataScript.store)
                    {
                        case 1: market = "کافه بازار"; break;
                        case 2: market = "مایکت"; break;
                        case 3: market = "ایران اپس"; break;
                        case 4: market = "Google Play"; break;
                    }
                    // The store name from the switch above is joined into the middle of the body
                    // sentence before conversion, so the whole sentence goes through Fa.faConvert3
                    // in one call.
                    title_message.text = Fa.faConvert3("خطای اتصال به فروشگاه");
                    text_message.text = Fa.faConvert3("لطفا " + market + " را نصب کنید و یا اگر نصب دارید آن را بروزرسانی نمایید و یا اگر از نسخه آخر آن استفاده می کنید وارد حساب کاربری خود شوید. در صورت مشکل مجدد بازی را حذف و مجدد نصب نمایید");
                    break;
                }
            case 3://LINK USER
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا");
                    text_message.text = Fa.faConvert3("شما  با این اکانت لاگین شده اید و آنلاین هستید.هر اکانت فقط روی یک دستگاه می تواند آنلاین باشد.");
                    break;
                }
            case 4://CHANGE PASS
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("تغییر رمز عبور");
                    text_message.text = Fa.faConvert3("رمز عبور با موفیت تغییر کرد.");
                    break;
                }
            case 5://NO FIND EMAIL USER
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا");
                    text_message.text = Fa.faConvert3("کاربری با این ایمیل یافت نشد.");
                    break;
                }
            case 6://SEND EMAIL USER
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("بازیابی رمز عبور");
                    text_message.text = Fa.faConvert3("نام کاربری و رمز عبور به ایمیل وارد شده ارسال شد.");
                    break;
                }
            case 7:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("امکان گفت و گو در حال حاضر وجود ندارد. لطفاً در زمان دیگری انجام دهید.");
                    break;
                }
            case 8:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("ثبت خرید");
                    text_message.text = Fa.faConvert3("خرید شما با موفقیت ثبت شد.");
                    break;
                }
            case 9:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("هنوز حریف شما مشخص نشده است.");
                    break;
                }
            case 11:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("هنوز حریف شما مشخص نشده است.");
                    break;
                }
            case 12: //BLOCKING USER
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("مسدود شدن اکانت");
                    text_message.text = Fa.faConvert3("اکانت شما بدلیل اختلال در بازی مسدود شده است");
                    break;
                }
            case 13: //USERNAME IS REPEATED
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("این نام کاربری قبلاً استفاده شده است.");
                    break;
                }
            case 14: //EMAIL IS REPEATED
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("این ایمیل قبلاً استفاده شده است.");
                    break;
                }
            case 15:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("بازیابی اطلاعات");
                    text_message.text = Fa.faConvert3("اطلاعات آفلاین با موفقیت بازیابی شد.");
                    break;
                }
            case 16:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا!");
                    text_message.text = Fa.faConvert3("شما هنوز استان و شهر خود را مشخص نکرده اید. برای این کار نیاز هست که ابتدا ثبت نام کنید.");
                    break;
                }
            case 17:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا");
                    text_message.text = Fa.faConvert3("گفت و گویی برای گزارش وجود ندارد");
                    break;
                }
            case 18:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا");
                    text_message.text = Fa.faConvert3("قبلاً این گفت و گو رو گزارش کردید");
                    break;
                }
            case 19:
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("خطا");
                    text_message.text = Fa.faConvert3("خطا در ارسال گزارش. لطفاً دوباره تلاش کنید.");
                    break;
                }
            // Codes 2 and 10 are accepted but neither show nor hide the popup, so whatever state
            // message_obj is in stays unchanged.
            case 2:
            case 10:
                {
                    break;
                }
            case 20://COMPLETE REPORT
                {
                    message_obj.SetActive(true);
                    title_message.text = Fa.faConvert3("گزارش گفت و گو");
                    text_message.text = Fa.faConvert3("گزارش شما ارسال شد و در سریعترین زمان ممکن بررسی و رسیدگی خواهد شد. با تشکر از همکاری شما کاربر عزیز");
                    break;
                }
        }

    }
    /// <summary>
    /// Has the same effect as showMessage(0), but takes no argument.
    /// </summary>
    public void closeMessage()
    {
        message_obj.SetActive(false);
    }


    //----------------------------search loading animation------------------------------
    IEnumerator startSearchGame()
    {
        // Time budget in seconds for the animation. Each avatar frame waits 0.2 s and subtracts
        // 0.2, so a search left running ends after about 150 frames, about 30 seconds.
        float waitShow = 30;
        // The outer loop starts the avatars array again from index 0 each time the inner loop
        // reaches its end, so the images repeat in order until the flag is cleared or the budget
        // runs out.
        while (showSearchanim && waitShow >= 0)
        {
            for (int i = 0; i < avatars.Length; i++)
            {
                // Checked before every frame, so clearing showSearchanim elsewhere stops the cycle
                // within one 0.2 s step and no further images are set.
                if (showSearchanim == false || waitShow < 0)
                {
                    break;
                }
                else
                {
                    // The cycling image sits at child 0 of searchGame's child 2; changing the
                    // panel's hierarchy changes which object this path reaches.
                    searchGame.transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite = avatars[i];
                    yield return new WaitForSeconds(0.2f);
                    waitShow -= 0.2f;
                }
            }
        }
        // The panel is hidden only when the budget is nearly or fully spent. If the loop ended
        // because showSearchanim was cleared early, say after 10 s with waitShow near 20, the
        // panel is left for other code to handle.
        if (waitShow <= 1)
        {
            searchGame.SetActive(false);
        }
    }


    //----------------------------show profile manager------------------------------
    public void showObjectManage(int s)
    {
        // Cases 1 and 2 each turn on one store panel and turn the other two off, so only one of
        // the three is visible. Any other value changes nothing.
        switch (s)
        {
            //SHOW STORE COIN
            case 1:
                {
                    store_avatar.SetActive(false);
                    store_gem.SetActive(false);
                    store_coin.SetActive(true);
                    // show() is called only after the panel has been made active.
                    store_coin.GetComponent<CoinShop>().show();
                    break;
                }
            //SHOW STORE GEM
            case 2:
                {
                    store_avatar.SetActive(false);
                    store_coin.SetActive(false);
                    store_gem.SetActive(true);
                    store_gem.GetComponent<GemShop>().show();
                    break;
                }
            case 3:
                {
                    // The avatar store opens only when the avatar list is already filled. If it is
                    // empty, this call only sends a request to the server and does not open the
                    // panel.
                    if (OnlineGameControl.Avatars.Count > 0)
                    {
                        store_avatar.SetActive(true);
                        store_coin.SetActive(false);
                        store_gem.SetActive(false);
                        // Copies the avatar in use into tempAvatar, so the store starts from the
                        // current avatar.
                        OnlineGameControl.tempAvatar = OnlineGameControl.IDAvatar;
                        setAvatarImage(3, OnlineGameControl.IDAvatar);
                        // The last child of store_avatar is switched off every time the store
                        // opens, whatever state it was left in before.
                        store_avatar.transform.GetChild(store_avatar.transform.childCount - 1).gameObject.SetActive(false);
                        GetComponent<AvatarStoreManager>().ReadAvatars();
                    }
                    else
                    {
                        readAvatarServer();
                    }
                    break;
                }
        }
    }
    void readAvatarServer()
    {
        // Sets the wait flag and zeroes its timer before the request is sent.
        ShowWait = true;
        timewait = 0;
        JSONObject dataSocket = new JSONObject(JSONObject.Type.OBJECT);
        // The CHK value is the username placed between a fixed prefix and suffix and then passed
        // through encrypt; it is sent with the "RedAv" event.
        dataSocket.AddField("CHK", encrypt("Q>a6" + OnlineGameControl.username + "v4T9"));
        socket.Emit("RedAv", dataSocket);
    }


    /// <summary>
    /// Shows the two reward strings exactly as given: index 0 gets the coin text and index 1 the
    /// gem text.
    /// </summary>
    void showVipReward(string coinAwrd, string gemAwrd)
    {
        vipAwardObj.SetActive(true);
        vipAwardText[0].text = coinAwrd;
        vipAwardText[1].text = gemAwrd;
    }

    public void startGameSearch()
    {
        // A random match needs at least 100 coins. With 99 the coin store opens instead, and
        // showFreeCoin is set only when the free-coin video timer has reached 0 or below; with 100
        // or more the search starts.
        if (OnlineGameControl.coin < 100)
        {
            showObjectManage(1);
            if (OnlineGameControl.timecoinVideo <= 0)
            {
                showFreeCoin = true;
            }
        }
        else
        {
            JSONObject dataSocket = new JSONObject(JSONObject.Type.OBJECT);
            dataSocket.AddField("CHK", encrypt("B2o<" + OnlineGameControl.username + "X>8q"));
            // The "RandMtch" request is sent before the search panel is reset, with a CHK value
            // built the same way as in readAvatarServer but with its own prefix and suffix.
            socket.Emit("RandMtch", dataSocket);
            showSearchanim = true;
            // Clears the three text children of child 2, shows searchGame's child 4 and hides
            // child 5 of child 2, so the panel always opens in the same state whatever a previous
            // search left behind.
            searchGame.transform.GetChild(2).GetChild(2).GetComponent<Text>().text = "";
            searchGame.transform.GetChild(2).GetChild(3).GetComponent<Text>().text = "";
            searchGame.transform.GetChild(2).GetChild(4).GetComponent<Text>().text = "";
            searchGame.transform.GetChild(4).gameObject.SetActive(true);
            searchGame.transform.GetChild(2).GetChild(5).gameObject.SetActive(false);
            searchGame.SetActive(true);
            // showSearchanim is set before the coroutine starts; if it were false, startSearchGame
            // would leave its loop at once.
            StartCoroutine(startSearchGame());
        }
    }



    //----------------------------SET DATA FROM PROFILE------------------------------

    public void defaultOstanCity()
    {
        // Users of type 1 get the avatar profile panel and their email. Their state and city IDs
        // are copied into the temp fields and updateCity is set before the labels are refreshed
        // through UpdateGui(12). Every other type gets profileObj[1] only.
        if (OnlineGameControl.typeUser == 1)
        {
            profileObj[0].SetActive(true);      //avatar
            EmailProfile.text = OnlineGameControl.email;
            //show temp
            OnlineGameControl.IDStateTemp = OnlineGameControl.IDState;
            OnlineGameControl.IDCityTemp = OnlineGameControl.IDCity;
            OnlineGameControl.updateCity = true;
            UpdateGui(12);
        }
        else
        {
            profileObj[1].SetActive(true);      //ostan post
        }
    }
    public void calcPercentAnswer()
    {
        // With no answers recorded both bars are hidden, and the divisions below, which use the
        // total as divisor, are never reached.
        if (OnlineGameControl.trueQuestion + OnlineGameControl.falseQuestion > 0)
        {
            //active UI
            sliderAnswer[0].SetActive(true);
            sliderAnswer[4].SetActive(true);
            //calc ansewer false
            if (OnlineGameControl.falseQuestion > 0)
            {
                // The wrong-answer share is rounded to a whole percent. With 1 right and 2 wrong:
                // 200 / 3 = 66.67, shown as 67%. Math.Round rounds a .5 to the even neighbour, so
                // 1 wrong out of 8 gives 12.5 and shows 12%.
                int percentfalse = (int)Math.Round(double.Parse((OnlineGameControl.falseQuestion * 100).ToString()) / double.Parse((OnlineGameControl.trueQuestion + OnlineGameControl.falseQuestion).ToString()));

                // sliderAnswer holds two copies of the same bar: indices 0 to 3 and 4 to 7, each a
                // slider, a fill image, a right-answer text and a wrong-answer text. The fill
                // turns red when any answer is wrong and white when none is.
                sliderAnswer[1].GetComponent<Image>().color = new Color(1, 0, 0, 1);
                sliderAnswer[3].GetComponent<Text>().text = percentfalse + "%";

                sliderAnswer[5].GetComponent<Image>().color = new Color(1, 0, 0, 1);
                sliderAnswer[7].GetComponent<Text>().text = percentfalse + "%";
            }
            else
            {
                sliderAnswer[1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                sliderAnswer[3].GetComponent<Text>().text = "";
                sliderAnswer[5].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                sliderAnswer[7].GetComponent<Text>().text = "";
            }
            //calc ansewer true
            if (OnlineGameControl.trueQuestion > 0)
            {
                //caluclate
                int percentTrue = (int)Math.Round(double.Parse((OnlineGameControl.trueQuestion * 100).ToString()) / double.Parse((OnlineGameControl.trueQuestion + OnlineGameControl.falseQuestion).ToString()));
                // Rounded the same way as the wrong share: 7 right out of 8 gives 87.5, shown as
                // 88%, next to 12% wrong.
                sliderAnswer[2].GetComponent<Text>().text = percentTrue + "%";
                sliderAnswer[6].GetComponent<Text>().text = percentTrue + "%";
                // The bar takes a fraction from 0 to 1, not a percentage: 3 right out of 4 gives
                // 0.75. When every answer is wrong, it is set to 0 below.
                float percentBar = (float.Parse(OnlineGameControl.trueQuestion.ToString())) / (float.Parse((OnlineGameControl.trueQuestion + OnlineGameControl.falseQuestion).ToString()));
                sliderAnswer[0].GetComponent<Slider>().value = percentBar;
                sliderAnswer[4].GetComponent<Slider>().value = percentBar;
            }
            else
            {
                sliderAnswer[2].GetComponent<Text>().text = "";
                sliderAnswer[6].GetComponent<Text>().text = "";
                sliderAnswer[0].GetComponent<Slider>().value = 0;
                sliderAnswer[4].GetComponent<Slider>().value = 0;
            }
        }
        else
        {
            //block UI
            sliderAnswer[0].SetActive(false);
            sliderAnswer[4].SetActive(false);
        }
    }
    /// <summary>
    /// Refreshes one group of labels chosen by code. Case 0 rebuilds the whole home and profile
    /// screen; the other codes update one part, and codes with no case, including 2 and 9, change
    /// nothing.
    /// </summary>
    void UpdateGui(int s)
    {
        ShowStateCity showStateCity;
        //TITLE GUI
        switch (s)
        {
            //-------------------------home and profile UI---------------------
            case 0:
                {
                    // Case 0 sets the video reward amounts, profile border, font sizes, shop
                    // prices, match list, profile text, game statistics, VIP days, wallet, offer
                    // badges, event badge and answer percentages, in that order.
                    gemAwardVideo.text = OnlineGameControl.gemVideo.ToString();
                    coinAwardVideo.text = OnlineGameControl.coinVideo.ToString();
                    //border profile
                    if (OnlineGameControl.typeUser == 1)
                    {
                        //avatr profile
                        profileObj[2].SetActive(true);
                        profileObj[3].SetActive(false);
                    }
                    else
                    {
                        //random profile
                        profileObj[2].SetActive(false);
                        profileObj[3].SetActive(true);
                    }
                    //font date dynamic size
                    for (int i = 0; i < txtFontSize.Length; i++)
                    {
                        txtFontSize[i].fontSize = OnlineGameControl.fontSize;
                    }
                    EmailProfile.text = OnlineGameControl.email;
                    // buytxtGui is filled in pairs of amount and price: 0 to 9 for coin1 to coin5,
                    // 10 to 19 for gem1 to gem5, and 20 to 27 for vip1 to vip4, whose amount is in
                    // days. allBuy is read for each of these fourteen keys.
                    buytxtGui[0].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin1"].countBuy + " سکه ");
                    buytxtGui[1].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin1"].mony + " تومان ");
                    buytxtGui[2].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin2"].countBuy + " سکه ");
                    buytxtGui[3].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin2"].mony + " تومان ");
                    buytxtGui[4].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin3"].countBuy + " سکه ");
                    buytxtGui[5].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin3"].mony + " تومان ");
                    buytxtGui[6].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin4"].countBuy + " سکه ");
                    buytxtGui[7].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin4"].mony + " تومان ");
                    buytxtGui[8].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin5"].countBuy + " سکه ");
                    buytxtGui[9].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["coin5"].mony + " تومان ");
                    buytxtGui[10].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem1"].countBuy + " الماس ");
                    buytxtGui[11].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem1"].mony + " تومان ");
                    buytxtGui[12].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem2"].countBuy + " الماس ");
                    buytxtGui[13].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem2"].mony + " تومان ");
                    buytxtGui[14].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem3"].countBuy + " الماس ");
                    buytxtGui[15].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem3"].mony + " تومان ");
                    buytxtGui[16].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem4"].countBuy + " الماس ");
                    buytxtGui[17].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem4"].mony + " تومان ");
                    buytxtGui[18].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem5"].countBuy + " الماس ");
                    buytxtGui[19].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["gem5"].mony + " تومان ");
                    buytxtGui[20].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip1"].countBuy + " روز ");
                    buytxtGui[21].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip1"].mony + " تومان ");
                    buytxtGui[22].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip2"].countBuy + " روز ");
                    buytxtGui[23].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip2"].mony + " تومان ");
                    buytxtGui[24].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip3"].countBuy + " روز ");
                    buytxtGui[25].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip3"].mony + " تومان ");
                    buytxtGui[26].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip4"].countBuy + " روز ");
                    buytxtGui[27].text = Fa.faConvert3(" " + OnlineGameControl.allBuy["vip4"].mony + " تومان ");
                    // Indices 28 and 29 take vipGem and vipCoin as they are, without
                    // Fa.faConvert3.
                    buytxtGui[28].text = OnlineGameControl.vipGem;
                    buytxtGui[29].text = OnlineGameControl.vipCoin;
                    GetComponent<MatchManager>().ReadMatch();
                    //profie user    
                    showStateCity = new ShowStateCity();
                    setAvatarImage(-1, OnlineGameControl.IDAvatar);
                    for (int i = 0; i < allUsername.Length; i++)
                    {
                        allUsername[i].text = Fa.faConvert3(OnlineGameControl.username);
                    }
                    for (int i = 0; i < allOstan.Length; i++)
                    {
                        allOstan[i].text = showStateCity.getstate(OnlineGameControl.IDState);
                    }
                    for (int i = 0; i < allCity.Length; i++)
                    {
                        allCity[i].text = showStateCity.getcity(OnlineGameControl.IDState, OnlineGameControl.IDCity);
                    }
                    // gamesInfo holds two copies of the statistics: 0 and 5 are wins, 1 and 6
                    // losses, 2, 3 and 7 cups, and 4 and 8 VIP days. Indices 4 and 8 get "0" here
                    // and are overwritten by the VIP check just below.
                    gamesInfo[0].text = OnlineGameControl.gameWin.ToString();                     //Win Game
                    gamesInfo[1].text = OnlineGameControl.gameLoose.ToString();                   //Loss Game
                    gamesInfo[2].text = OnlineGameControl.cup.ToString();                   //Cup Game
                    gamesInfo[3].text = OnlineGameControl.cup.ToString();                   //Cup Game
                    gamesInfo[5].text = OnlineGameControl.gameWin.ToString();                     //Win Game
                    gamesInfo[6].text = OnlineGameControl.gameLoose.ToString();                   //Loss Game
                    gamesInfo[7].text = OnlineGameControl.cup.ToString();                   //Cup Game
                    gamesInfo[4].text = "0";
                    gamesInfo[8].text = "0";
                    //check user buy vip
                    for (int i = 0; i < vipObjects.Length; i++)
                    {
                        vipObjects[i].SetActive(OnlineGameControl.haveVip);
                    }
                    if (OnlineGameControl.haveVip)
                    {
                        // The VIP end time and the server time are compared in milliseconds, and
                        // 86,400,000 ms is one day. With 36 hours left, 129,600,000 / 86,400,000
                        // is cut to 1, and adding 1 shows 2 days, so any part of a day left counts
                        // as a whole day.
                        int _day = (int)((OnlineGameControl.vip - OnlineGameControl.timeServer) / (24 * 60 * 60 * 1000)) + 1;
                        gamesInfo[4].text = _day.ToString();            //dayVip
                        gamesInfo[8].text = _day.ToString();            //dayVip
                    }
                    else
                    {
                        gamesInfo[4].text = "";            //dayVip
                        gamesInfo[8].text = "";            //dayVip
                    }
                    //All Coin
                    for (int i = 0; i < allCoin.Length; i++)
                    {
                        allCoin[i].text = OnlineGameControl.coin.ToString();
                    }
                    //All gem
                    for (int i = 0; i < allGem.Length; i++)
                    {
                        allGem[i].text = OnlineGameControl.gem.ToString();
                    }
                    //check offer
                    if (coinOffer) { fixUIObject[2].SetActive(true); }
                    if (gemOffer) { fixUIObject[3].SetActive(true); }
                    if (vipOffer) { fixUIObject[4].SetActive(true); }
                    if (customOffer) { fixUIObject[5].SetActive(true); }
                    //new event
                    if (eventNew > 0)
                    {
                        newEventObject.SetActive(true);
                        newEventObject.transform.GetChild(0).gameObject.SetActive(true);
                        newEventObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = eventNew.ToString();
                    }
                    else if (OnlineGameControl.allEvent.Count > 0)
                    {
                        newEventObject.SetActive(true);
                        newEventObject.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        newEventObject.SetActive(false);
                    }
                    calcPercentAnswer();
                    break;
                }
            //-------------------------shop---------------------
            //SHOP COIN //UP COIN ON GAME
            case 1:
                {
                    // Case 1 refreshes coins only, case 10 gems only, case 4 both, case 3 both
                    // plus the first four statistics, and case 11 the VIP days plus both balances.
                    for (int i = 0; i < allCoin.Length; i++)
                    {
                        allCoin[i].text = OnlineGameControl.coin.ToString();
                    }
                    break;
                }
            //SHOP GEM USER
            case 2:
            //MAIN GUI
            case 9:
                {
                    break;
                }
            //UPLOAD PROFILE USER
            case 13:
                {
                    // Unlike case 0, the avatar frame is shown without checking typeUser.
                    profileObj[2].SetActive(true);
                    profileObj[3].SetActive(false);
                    EmailProfile.text = OnlineGameControl.email;
                    for (int i = 0; i < allUsername.Length; i++)
                    {
                        allUsername[i].text = Fa.faConvert3(OnlineGameControl.username);
                    }
                    showStateCity = new ShowStateCity();
                    for (int i = 0; i < allOstan.Length; i++)
                    {
                        allOstan[i].text = showStateCity.getstate(OnlineGameControl.IDState);
                    }
                    for (int i = 0; i < allCity.Length; i++)
                    {
                        allCity[i].text = showStateCity.getcity(OnlineGameControl.IDState, OnlineGameControl.IDCity);
                    }
                    break;
                }
            case 3://UPDATE COIN GEM (USE AVATAR)
                {
                    gamesInfo[0].text = OnlineGameControl.gameWin.ToString();                     //Win Game
                    gamesInfo[1].text = OnlineGameControl.gameLoose.ToString();                   //Loss Game
                    gamesInfo[2].text = OnlineGameControl.cup.ToString();                   //Cup Game
                    gamesInfo[3].text = OnlineGameControl.cup.ToString();                   //Cup Game
                    //All Coin
                    for (int i = 0; i < allCoin.Length; i++)
                    {
                        allCoin[i].text = OnlineGameControl.coin.ToString();
                    }
                    //All gem
                    for (int i = 0; i < allGem.Length; i++)
                    {
                        allGem[i].text = OnlineGameControl.gem.ToString();
                    }
                    break;
                }
            //UPDATE USER //buy vip
            case 4:
                {
                    //All Coin
                    for (int i = 0; i < allCoin.Length; i++)
                    {
                        allCoin[i].text = OnlineGameControl.coin.ToString();
                    }
                    //All gem
                    for (int i = 0; i < allGem.Length; i++)
                    {
                        allGem[i].text = OnlineGameControl.gem.ToString();
                    }
                    break;
                }
            //UPLOAD NEW MESSAGE 
            case 5:
                {
                    // Every friend-request badge is shown with the same newReq count; case 6 hides
                    // them all again.
                    for (int i = 0; i < newRequestfr.Length; i++)
                    {
                        newRequestfr[i].SetActive(true);
                        newRequestfr[i].transform.GetChild(0).GetComponent<Text>().text = newReq.ToString();
                    }
                    break;
                }
            //READ MESSAGE
            case 6:
                {
                    for (int i = 0; i < newRequestfr.Length; i++)
                    {
                        newRequestfr[i].SetActive(false);
                    }
                    break;
                }
            //REQUEST MATCH
            case 7:
                {
                    // Case 7 shows the match-request badge with newReqmatch, and case 8 hides it.
                    newRequestmtch.SetActive(true);
                    newRequestmtch.transform.GetChild(0).GetComponent<Text>().text = newReqmatch.ToString();
                    break;
                }
            case 8:
                {
                    newRequestmtch.SetActive(false);
                    break;
                }
            //SHOP GEM
            //UP GEM ON GAME
            case 10:
                {
                    for (int i = 0; i < allGem.Length; i++)
                    {
                        allGem[i].text = OnlineGameControl.gem.ToString();
                    }
                    break;
                }
            //READ VIP USER
            case 11:
                {
                    for (int i = 0; i < vipObjects.Length; i++)
                    {
                        vipObjects[i].SetActive(OnlineGameControl.haveVip);
                    }
                    //check user buy vip
                    if (OnlineGameControl.haveVip)
                    {
                        int _day = (int)((OnlineGameControl.vip - OnlineGameControl.timeServer) / (24 * 60 * 60 * 1000)) + 1;
                        gamesInfo[4].text = _day.ToString();            //dayVip
                        gamesInfo[8].text = _day.ToString();            //dayVip
                    }
                    else
                    {
                        gamesInfo[4].text = "";            //dayVip
                        gamesInfo[8].text = "";            //dayVip
                    }
                    //All Coin
                    for (int i = 0; i < allCoin.Length; i++)
                    {
                        allCoin[i].text = OnlineGameControl.coin.ToString();
                    }
                    //All gem
                    for (int i = 0; i < allGem.Length; i++)
                    {
                        allGem[i].text = OnlineGameControl.gem.ToString();
                    }
                    break;
                }
            //UPDATE OSTAN CITY
            case 12:
                {
                    // The labels use IDState and IDCity, not the temp copies that defaultOstanCity
                    // fills just before calling this case.
                    showStateCity = new ShowStateCity();
                    for (int i = 0; i < allOstan.Length; i++)
                    {
                        allOstan[i].text = showStateCity.getstate(OnlineGameControl.IDState);
                    }
                    for (int i = 0; i < allCity.Length; i++)
                    {
                        allCity[i].text = showStateCity.getcity(OnlineGameControl.IDState, OnlineGameControl.IDCity);
                    }
                    break;
                }

        }
    }



    //----------------------------EVENT BUTTON------------------------------
    public void showSetting()
    {
        // The Animation component on setting_object must have a clip named "load" for this to
        // play.
        setting_object.SetActive(true);
        setting_object.GetComponent<Animation>().Play("load");
    }
    public void hideSetting()
    {
        setting_object.SetActive(false);
    }
    public void changeSettings(int s)
    {
        // Codes 0 and 1 flip a global flag and swap which of the on and off buttons is shown. Code
        // 0 mutes or unmutes soundSource and every entry of allSounds, while code 1 stops or plays
        // musicSource. Codes 2 to 4 share, rate or quit.
        switch (s)
        {
            case 0://sound
                {
                    if (GlobalDataScript.sound == true)
                    {
                        // The flag has just been checked as true, so flipping it here always
                        // leaves it false, and the else branch always leaves it true.
                        GlobalDataScript.sound = !GlobalDataScript.sound;
                        button_sound_on.SetActive(false);
                        button_sound_off.SetActive(true);
                        soundSource.mute = true;
                        for (int i = 0; i < allSounds.Length; i++)
                        {
                            allSounds[i].mute = true;
                        }
                    }
                    else
                    {
                        GlobalDataScript.sound = !GlobalDataScript.sound;
                        button_sound_on.SetActive(true);
                        button_sound_off.SetActive(false);
                        soundSource.mute = false;
                        for (int i = 0; i < allSounds.Length; i++)
                        {
                            allSounds[i].mute = false;
                        }
                    }
                    break;
                }
            case 1://music
                {
                    if (GlobalDataScript.music == true)
                    {
                        GlobalDataScript.music = !GlobalDataScript.music;
                        button_music_on.SetActive(false);
                        button_music_off.SetActive(true);
                        musicSource.Stop();
                    }
                    else
                    {
                        GlobalDataScript.music = !GlobalDataScript.music;
                        button_music_on.SetActive(true);
                        button_music_off.SetActive(false);
                        musicSource.Play();
                    }
                    break;
                }
            case 2://share
                {
                    shareGame();
                    break;
                }
            case 3://rate
                {
                    intent_bazaar_Rate();
                    break;
                }
            case 4://exit
                {
                    Application.Quit();
                    break;
                }
        }
        // Runs after every code, including codes with no case, so coiGem.saveUserData is called
        // even when no setting changed.
        coiGem.saveUserData();
    }





    //------------------------------connection----------------
    void Start()
    {
        // Limits the menu to 30 frames per second.
        Application.targetFrameRate = 30;
        fixedSizeUIMenu();
        // GameObject.Find returns null when no active object has that name, so objects named
        // CoiGem, SocketIO, SoundSource and Music must exist in the scene, or the GetComponent
        // call on that line throws.
        coiGem = GameObject.Find("CoiGem").GetComponent<CoiGemScript>();
        socket = GameObject.Find("SocketIO").GetComponent<SocketIOComponent>();
        // Registers OnLogServer for the server's "log" event as soon as the socket reference is
        // taken.
        socket.On("log", OnLogServer);
        checkRelod = 0;
        // Gets the current Android activity through the Unity player class and keeps it in jo for
        // later Java calls.
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //---sound
        soundSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
        musicSource = GameObject.Find("Music").GetComponent<AudioSource>();
        //---home srteup
        StartCoroutine(connectTimeout());
        //-- setting
        allSounds = new AudioSource[sounds_object.childCount];
        int i = 0;
        foreach (Transform sound in sounds_object)
        {
            allSounds[i] = sound.gameObject.GetComponent<AudioSource>();
            i++;
        }
        //show error name
        typeError = 0;
        checkError = false;
        //nummer Server and Client
        numTempMess = UnityEngine.Random.Range(1, 10000);
        //Check File user
        if (File.Exists(Application.persistentDataPath + "/" + ".]dxrW4#^PQ4=ZX=#%(_.dat"))
        {
            coiGem.checkFileUserOnline();
        }
        //set font date dynamic size
        for (int i1 = 0; i1 < txtFontSize.Length; i1++)
        {
            txtFontSize[i1].fontSize = OnlineGameControl.fontSize;
        }
        //check setting sound and music
        if (GlobalDataScript.music == false)
        {
            musicSource.Stop();
            button_music_on.SetActive(false);
            button_music_off.SetActive(true);
        }
        if (GlobalDataScript.sound == false)
        {
            button_sound_on.SetActive(false);
            button_sound_off.SetActive(true);
            soundSource.mute = true;
            for (int i1 = 0; i1 < allSounds.Length; i1++)
            {
                allSounds[i1].mute = true;
            }
        }
    }
}

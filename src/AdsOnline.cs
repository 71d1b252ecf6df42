/*
 * Picks one of two ad networks, Tapsell Plus or Adivery, for banner, interstitial, rewarded-video
 * and native ads, steered by integer modes and flags read from OnlineGameControl. Start must run
 * first. It fetches the native slots' RawImages, configures Adivery and prepares its rewarded and
 * interstitial placements, registers listeners whose load callbacks set static ready flags,
 * creates the first banner and initializes Tapsell Plus. Adivery full-screen ads are shown only
 * once their ready flag is set, while Tapsell ads are requested on each call and shown from the
 * request's success callback using the returned responseId. Each native slot keeps a bool that
 * turns true on load and false on click, and nativeShow reloads only the slots whose bool is
 * false. A completed rewarded view ends in MenuOnline.showVideoComplete on the same GameObject,
 * reached from either network's callback.
 */
using System;
using UnityEngine;
using TapsellPlusSDK;

using UnityEngine.UI;

using AdiveryUnity;
public class AdsOnline : MonoBehaviour
{
    /// <summary>
    /// Panel that showNativeGamePlay activates; it holds the fifth Adivery native ad, which is
    /// filled in OnNativeAdLoaded5 but never activated on its own.
    /// </summary>
    public GameObject nativeBeforGameplay;

    /// <summary>
    /// The current Adivery banner. Start creates the first one without loading it, so the Hide
    /// calls in showBannerStandard and hideBannerStandard have an object before any banner was
    /// shown.
    /// </summary>
    private BannerAd banner;

    /// <summary>
    /// Kept as fields rather than locals so OnDestroy can remove the same instances Start added;
    /// one carries the rewarded handlers, the other the interstitial ones.
    /// </summary>
    AdiveryListener listenerFullbanner;
    AdiveryListener listenerVideo;



    private int nativeChoise = 1;
    /// <summary>
    /// Shared container activated by the Tapsell, first and second Adivery native loads; slots 3, 4
    /// and 5 leave it untouched.
    /// </summary>
    public GameObject NativeObj;
    public GameObject adiveryNativeObj;
    public GameObject adiveryNativeObj2;
    public GameObject adiveryNativeObj3;
    public GameObject adiveryNativeObj4;
    public GameObject adiveryNativeObj5;
    public GameObject tapsellNativeObj;
    /// <summary>
    /// These RawImages are overwritten in Start from the slot objects' children, so values set in
    /// the Inspector are replaced.
    /// </summary>
    public RawImage tapImage;
    public RawImage adiImage;
    public RawImage adiImage2;
    public RawImage adiImage3;
    public RawImage adiImage4;
    public RawImage adiImage5icon;
    public RawImage adiImage5banner;

    /// <summary>
    /// One NativeAd per Adivery slot, replaced on every reload; they stay null until nativeShow
    /// first requests that slot, which is why the click handlers test for null.
    /// </summary>
    private NativeAd nativeAdivery;
    private NativeAd nativeAdivery2;
    private NativeAd nativeAdivery3;
    private NativeAd nativeAdivery4;
    private NativeAd nativeAdivery5;

    /// <summary>
    /// Each flag is true between its slot's load callback and its click; while it is true,
    /// nativeShow skips reloading that slot.
    /// </summary>
    bool nativeAdvr, nativeAdvr2, nativeAdvr3, nativeAdvr4, nativeAdvr5, nativeTapl;

    public Text nativeAdiveryText, nativeAdiveryText2, nativeAdiveryText3, nativeAdiveryText4, nativeAdiveryText5, nativeAdiveryText5desc, nativeTapsellText;

    private string bannerZoneId = "YOUR_TAPSELL_BANNER_ZONE_ID";
    private string videoID = "YOUR_TAPSELL_VIDEO_ZONE_ID";

    private string fullbannerID = "YOUR_TAPSELL_INTERSTITIAL_ZONE_ID";

    /// <summary>
    /// Static, so the mode-3 alternation carries over between instances and scene loads; starting
    /// true, mode-3 calls go Adivery, Tapsell, Adivery, and so on.
    /// </summary>
    private static bool choiseVideo = true;
    /// <summary>
    /// Ready flags set by the Adivery load callbacks and cleared just before the matching Show, so
    /// one load permits one show.
    /// </summary>
    private static bool showVideoadivery = false;
    private static bool showFullbannerdivery = false;



    // Start is called before the first frame update
    void Start()
    {
        // Child 0 of each slot object must hold a RawImage; slot 5 also needs child 1 for its
        // large image, as GetChild throws when the index is out of range.
        tapImage = tapsellNativeObj.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage = adiveryNativeObj.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage2 = adiveryNativeObj2.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage3 = adiveryNativeObj3.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage4 = adiveryNativeObj4.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage5icon = adiveryNativeObj5.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        adiImage5banner = adiveryNativeObj5.transform.GetChild(1).gameObject.GetComponent<RawImage>();


        // Adivery is configured before any placement is prepared or listener added.
        Adivery.Configure("YOUR_ADIVERY_APP_ID");


        // The load result reaches OnRewardedLoaded through listenerVideo, which sets
        // showVideoadivery.
        Adivery.PrepareRewardedAd("YOUR_ADIVERY_REWARDED_PLACEMENT_ID");

        // Set Adivery Rewarded listener
        listenerVideo = new AdiveryListener();
        listenerVideo.OnError += OnErrorVideo;
        listenerVideo.OnRewardedAdLoaded += OnRewardedLoaded;
        listenerVideo.OnRewardedAdClosed += OnRewardedClosed;
        Adivery.AddListener(listenerVideo);



        Adivery.PrepareInterstitialAd("YOUR_ADIVERY_INTERSTITIAL_PLACEMENT_ID");

        listenerFullbanner = new AdiveryListener();
        listenerFullbanner.OnError += OnErrorFullbanner;
        listenerFullbanner.OnInterstitialAdLoaded += OnInterstitialAdLoaded;
        Adivery.AddListener(listenerFullbanner);


        // Created but neither loaded nor shown here; only showBannerStandardAdivery loads and
        // shows a banner.
        banner = new BannerAd("YOUR_ADIVERY_BANNER_PLACEMENT_ID", BannerAd.TYPE_BANNER, BannerAd.POSITION_BOTTOM);
        banner.OnAdLoaded += BanneronAdLoaded;

        // Both initialization callbacks only log; no other method waits for them.
        TapsellPlus.Initialize("YOUR_TAPSELL_PLUS_APP_KEY",
            (string adNetworkName) =>
            {
                Debug.Log(adNetworkName + " Initialized Successfully.");
            }, (TapsellPlusAdNetworkError error) =>
            {
                Debug.Log(error.ToString());
            });
        TapsellPlus.SetGdprConsent(true);


    }

    // The network keeps its listeners past this scene, so they go with this component; else a
    // reloaded scene's ad events would still reach the destroyed one.
    void OnDestroy()
    {
        Adivery.RemoveListener(listenerVideo);
        Adivery.RemoveListener(listenerFullbanner);
    }
    //اجرای بنر

    public void showBannerStandard()
    {
        // VIP players get no banner. Mode 1 shows Tapsell and hides the Adivery banner, mode 2
        // does the reverse, mode 3 requests both without hiding either, and any other value does
        // nothing; an exception stops the remaining steps without being reported.
        try
        {
            if (!OnlineGameControl.haveVip)
            {
                switch (OnlineGameControl.standardBanner)
                {

                    case 1:
                        banner.Hide();
                        showBannerStandardTapsell();

                        break;
                    case 2:
                        TapsellPlus.HideStandardBannerAd();
                        showBannerStandardAdivery();
                        break;
                    case 3:
                        showBannerStandardAdivery();
                        showBannerStandardTapsell();
                        break;

                }
            }


        }
        catch (Exception e)
        {

        }
    }

    public void showBannerStandardAdivery()
    {
        // A new BannerAd replaces the previous one on each call, and only the latest one can later
        // be hidden through this field, so the previous one is hidden first.
        banner.Hide();
        banner = new BannerAd("YOUR_ADIVERY_BANNER_PLACEMENT_ID", BannerAd.TYPE_BANNER, BannerAd.POSITION_BOTTOM);
        banner.OnAdLoaded += BanneronAdLoaded;
        banner.LoadAd();
        banner.Show();
    }


    public void BanneronAdLoaded(object caller, System.EventArgs args)
    {

    }

    public void showBannerStandardTapsell()
    {

        // Every call sends a new Tapsell request, and showing happens only from its success
        // callback, so a failed request leaves no Tapsell banner and is ignored.
        TapsellPlus.RequestStandardBannerAd(bannerZoneId, BannerType.Banner320X50,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {
                ShowBannerStandard(tapsellPlusAdModel.responseId);
            }, (TapsellPlusRequestError error) => { }
            );
    }

    public void ShowBannerStandard(string s)
    {
        // Placed bottom-centre. VIP status is read again when this callback fires, so if it became
        // true while the banner loaded, both networks' banners are hidden instead of displayed.
        TapsellPlus.ShowStandardBannerAd(s, Gravity.Bottom, Gravity.Center, (TapsellPlusAdModel tapsellPlusAdModel) =>
        {
            if (!OnlineGameControl.haveVip)
            {
                TapsellPlus.DisplayStandardBannerAd();
            }
            else
            {
                hideBannerStandard();
            }

        }, (TapsellPlusErrorModel error) =>
        {

        }
        );


    }


    public void hideBannerStandard()
    {

        // Both hides share one try block, so if the Tapsell hide throws, the Adivery banner stays
        // visible.
        try
        {
            TapsellPlus.HideStandardBannerAd();
            banner.Hide();


        }
        catch (Exception e)
        {

        }
    }
    //fullBanner
    public void showfullBanner()
    {
        // Mode 1 uses Tapsell, 2 uses Adivery, 3 alternates starting with Adivery through the
        // static choiseFullBanner; other values show nothing.
        switch (OnlineGameControl.fullBanner)
        {
            case 1:
                RequestFullBannerTapsell();
                break;
            case 2:
                RequestFullBannerAdivery();
                break;
            case 3:
                if (choiseFullBanner) { RequestFullBannerAdivery(); } else { RequestFullBannerTapsell(); }
                choiseFullBanner = !choiseFullBanner;
                break;
        }
    }

    private static bool choiseFullBanner = true;
     public void RequestFullBannerAdivery()
    {
        // Nothing happens unless OnInterstitialAdLoaded has fired since the last show; the flag is
        // cleared before showing, so a second call before the next load does nothing.
        if (showFullbannerdivery)
        {
            showFullbannerdivery = false;
            showFullBannerAdivery("YOUR_ADIVERY_INTERSTITIAL_PLACEMENT_ID");
        }
    }
    public void OnInterstitialAdLoaded(object caller, string placementId)
    {

        showFullbannerdivery = true;

    }

    /// <summary>
    /// The Method that is called after interstitial ad load fails.
    /// </summary>
    /// <param name="caller">Event sender</param>
    /// <param name="error">Error response container</param>
    public void OnErrorFullbanner(object caller, AdiveryError error)
    {

    }

    void showFullBannerAdivery(string s)
    {
        // The network's own IsLoaded is checked as well, so the ad is shown only when both the
        // flag and Adivery report it loaded.
        if (Adivery.IsLoaded(s))
        {
            Adivery.Show(s);
        }
    }
    public void RequestFullBannerTapsell()
    {

        // A fresh interstitial is requested per call and shown from the success callback with its
        // responseId; request errors are ignored.
        TapsellPlus.RequestInterstitialAd(fullbannerID,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {
                ShowFullBannerTapsell(tapsellPlusAdModel.responseId);
            }, (TapsellPlusRequestError error) =>
            {

            });

    }
    public void ShowFullBannerTapsell(string s)
    {
        // Open, close and error callbacks do nothing, so an interstitial never changes game state.
        TapsellPlus.ShowInterstitialAd(s,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {  // onOpened

            },
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {  // onClosed

            }, (TapsellPlusErrorModel error) =>
            {   // onError

            });
    }


    public void showVideo()
    {

        // Same scheme as showfullBanner: 1 Tapsell, 2 Adivery, 3 alternates through the static
        // choiseVideo starting with Adivery, anything else nothing.
        switch (OnlineGameControl.videoAds)
        {
            case 1:
                RequestVideoTapsell();

                break;
            case 2:
                RequestVideoAdivery();
                break;
            case 3:
                if (choiseVideo) { RequestVideoAdivery(); } else { RequestVideoTapsell(); }
                choiseVideo = !choiseVideo;
                break;
        }

    }

    public void RequestVideoAdivery()
    {

        // Shows only if OnRewardedLoaded fired since the last show; clearing the flag first makes
        // a repeated call wait for the next load.
        if (showVideoadivery)
        {
            showVideoadivery = false;
            showVideoAdivery("YOUR_ADIVERY_REWARDED_PLACEMENT_ID");
        }

    }

    public void OnRewardedLoaded(object caller, string placementId)
    {

        // Raised when the rewarded placement prepared in Start finishes loading.
        showVideoadivery = true;
    }

    /// <summary>
    /// The Method that is called after rewarded ad closed.
    /// </summary>
    /// <param name="reward">Reward details</param>
    public void OnRewardedClosed(object caller, AdiveryReward reward)
    {
        //نمایش تشویق
        if (reward.IsRewarded)
        {
            GetComponent<MenuOnline>().showVideoComplete();
        }

    }

    /// <summary>
    /// The Method that is called after rewarded ad load fails.
    /// </summary>
    /// <param name="caller">Event sender</param>
    /// <param name="error">Error response container</param>
    public void OnErrorVideo(object caller, AdiveryError error)
    {

    }

    void showVideoAdivery(string s)
    {
        if (Adivery.IsLoaded(s))
        {
            Adivery.Show(s);
        }
    }
    public void RequestVideoTapsell()
    {
        RequestTapsell();


    }
    public void RequestTapsell()
    {
        // Request and show are chained: the responseId returned by the request is what ShowTapsell
        // needs.
        TapsellPlus.RequestRewardedVideoAd(videoID,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {
                ShowTapsell(tapsellPlusAdModel.responseId);
            }, (TapsellPlusRequestError error) =>
            {   // onError

            });
    }
    public void ShowTapsell(string s)
    {

        // Of the four callbacks, only the second, between the opened and closed ones, acts: it
        // grants the reward through MenuOnline on this GameObject.
        TapsellPlus.ShowRewardedVideoAd(s,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {  // onOpened

            },
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {
                GetComponent<MenuOnline>().showVideoComplete();
            }, (TapsellPlusAdModel tapsellPlusAdModel) =>
            {  // onClosed

            }, (TapsellPlusErrorModel error) =>
            {   // onError

            });

    }
    //گزینه بنزر
    public void nativeShow()
    {
        // Modes: 1 Tapsell slot, 2 Adivery slot 1, 3 Adivery slots 1 and 2, 4 Tapsell plus slot 1,
        // 5 Tapsell plus slots 1 and 2. For example, in mode 3 with slot 1 loaded and unclicked
        // and slot 2 clicked, only slot 2 reloads.
        switch (OnlineGameControl.nativeAds)
        {
            case 1:
                if (!nativeTapl)
                {
                    // The slot is hidden while its new ad loads and reappears only from the
                    // success callback, so a failed request leaves it hidden.
                    tapsellNativeObj.SetActive(false);

                    TapsellPlus.RequestNativeBannerAd("YOUR_TAPSELL_NATIVE_ZONE_ID",
                    (TapsellPlusAdModel tapsellPlusAdModel) =>
                    {

                        showNativeTapsell(tapsellPlusAdModel.responseId);

                    }, (TapsellPlusRequestError error) => { });
                }
                break;
            case 2:
                if (!nativeAdvr)
                {
                    adiveryNativeObj.SetActive(false);
                    // A new NativeAd replaces the old instance, and the click handler records
                    // clicks on whichever instance is current.
                    nativeAdivery = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_1");

                    nativeAdivery.OnAdLoaded += OnNativeAdLoaded;
                    nativeAdivery.LoadAd();
                }

                break;
            case 4:
                if (!nativeTapl)
                {
                    tapsellNativeObj.SetActive(false);

                    TapsellPlus.RequestNativeBannerAd("YOUR_TAPSELL_NATIVE_ZONE_ID",
                    (TapsellPlusAdModel tapsellPlusAdModel) =>
                    {

                        showNativeTapsell(tapsellPlusAdModel.responseId);

                    }, (TapsellPlusRequestError error) => { });
                }
                if (!nativeAdvr)
                {
                    adiveryNativeObj.SetActive(false);
                    nativeAdivery = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_1");

                    nativeAdivery.OnAdLoaded += OnNativeAdLoaded;
                    nativeAdivery.LoadAd();
                }



                break;
            case 3:
                if (!nativeAdvr)
                {
                    adiveryNativeObj.SetActive(false);
                    nativeAdivery = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_1");

                    nativeAdivery.OnAdLoaded += OnNativeAdLoaded;
                    nativeAdivery.LoadAd();
                }

                if (!nativeAdvr2)
                {
                    adiveryNativeObj2.SetActive(false);

                    nativeAdivery2 = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_2");
                    nativeAdivery2.OnAdLoaded += OnNativeAdLoaded2;
                    nativeAdivery2.LoadAd();
                }

                break;
            case 5:
                if (!nativeTapl)
                {
                    tapsellNativeObj.SetActive(false);

                    TapsellPlus.RequestNativeBannerAd("YOUR_TAPSELL_NATIVE_ZONE_ID",
                    (TapsellPlusAdModel tapsellPlusAdModel) =>
                    {

                        showNativeTapsell(tapsellPlusAdModel.responseId);

                    }, (TapsellPlusRequestError error) => { });

                }
                if (!nativeAdvr)
                {
                    adiveryNativeObj.SetActive(false);
                    nativeAdivery = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_1");

                    nativeAdivery.OnAdLoaded += OnNativeAdLoaded;
                    nativeAdivery.LoadAd();

                }

                if (!nativeAdvr2)
                {
                    adiveryNativeObj2.SetActive(false);

                    nativeAdivery2 = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_2");
                    nativeAdivery2.OnAdLoaded += OnNativeAdLoaded2;
                    nativeAdivery2.LoadAd();
                }


                break;


        }
        // Slots 3 and 4 are governed by their own OnlineGameControl flags, independent of the
        // nativeAds mode.
        if (OnlineGameControl.native3adivery && !nativeAdvr3)
        {
            adiveryNativeObj3.SetActive(false);

            nativeAdivery3 = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_3");
            nativeAdivery3.OnAdLoaded += OnNativeAdLoaded3;
            nativeAdivery3.LoadAd();
        }
        if (OnlineGameControl.native4adivery && !nativeAdvr4)
        {
            adiveryNativeObj4.SetActive(false);

            nativeAdivery4 = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_4");
            nativeAdivery4.OnAdLoaded += OnNativeAdLoaded4;
            nativeAdivery4.LoadAd();
        }

        if (OnlineGameControl.native5adivery && !nativeAdvr5)
        {

            // Slot 5 is not hidden before reloading; its display goes through nativeBeforGameplay
            // instead.
            nativeAdivery5 = new NativeAd("YOUR_ADIVERY_NATIVE_PLACEMENT_ID_5");
            nativeAdivery5.OnAdLoaded += OnNativeAdLoaded5;
            nativeAdivery5.LoadAd();
        }


    }

    public void showNativeTapsell(string s)
    {
        // This component is passed along with the responseId; on success the slot gets the
        // portrait image and the title run through Fa.faConvert3, and tapsellNativeObj is
        // registered as both the image and the call-to-action object.
        TapsellPlus.ShowNativeBannerAd(s, this, (TapsellPlusNativeBannerAd tapsellPlusNativeBannerAd) =>
        {

            NativeObj.SetActive(true);

            nativeTapl = true;
            tapImage.texture = tapsellPlusNativeBannerAd.portraitBannerImage;
            nativeTapsellText.text = Fa.faConvert3(tapsellPlusNativeBannerAd.title);

            tapsellPlusNativeBannerAd.RegisterImageGameObject(tapsellNativeObj);
            tapsellPlusNativeBannerAd.RegisterCallToActionGameObject(tapsellNativeObj);


            tapsellNativeObj.SetActive(true);

        }, (TapsellPlusErrorModel error) =>
        {
        }
        );
    }


    public void nativeTapsellClicked()
    {
        // Only the flag is cleared; the shown ad stays until the next nativeShow, which then
        // requests a replacement.
        nativeTapl = false;
    }
    public void nativeAdiveryClicked()
    {

        // The null check covers clicks before slot 1 was ever requested; clearing the flag makes
        // the next nativeShow reload this slot.
        if (nativeAdivery != null)
        {
            nativeAdvr = false;
            nativeAdivery.RecordClick();
        }
    }

    public void nativeAdiveryClicked2()
    {

        if (nativeAdivery2 != null)
        {
            nativeAdvr2 = false;
            nativeAdivery2.RecordClick();
        }
    }
    public void nativeAdiveryClicked3(int s)
    {
        // The argument selects slot 3, 4 or 5; any other value is ignored.
        switch (s)
        {
            case 3:
                if (nativeAdivery3 != null) { nativeAdvr3 = false; nativeAdivery3.RecordClick(); }
                break;
            case 4:
                if (nativeAdivery4 != null) { nativeAdvr4 = false; nativeAdivery4.RecordClick(); }
                break;
            case 5:
                if (nativeAdivery5 != null) { nativeAdvr5 = false; nativeAdivery5.RecordClick(); }
                break;
        }
    }


    public void OnNativeAdLoaded(object caller, System.EventArgs args)
    {
        // The sender is the NativeAd that raised the event, so its icon and headline fill slot 1.
        NativeObj.SetActive(true);
        nativeAdvr = true;
        adiImage.texture = ((NativeAd)caller).GetIconTexture2D();
        nativeAdiveryText.text = Fa.faConvert3(((NativeAd)caller).GetHeadline());
        adiveryNativeObj.SetActive(true);
    }
    public void OnNativeAdLoaded2(object caller, System.EventArgs args)
    {
        NativeObj.SetActive(true);
        nativeAdvr2 = true;

        adiImage2.texture = ((NativeAd)caller).GetIconTexture2D();

        nativeAdiveryText2.text = Fa.faConvert3(((NativeAd)caller).GetHeadline());
        adiveryNativeObj2.SetActive(true);
    }
    public void OnNativeAdLoaded3(object caller, System.EventArgs args)
    {
        // Slots 3 and 4 show only their own object and leave NativeObj untouched.
        nativeAdvr3 = true;

        adiImage3.texture = ((NativeAd)caller).GetIconTexture2D();

        nativeAdiveryText3.text = Fa.faConvert3(((NativeAd)caller).GetHeadline());
        adiveryNativeObj3.SetActive(true);
    }
    public void OnNativeAdLoaded4(object caller, System.EventArgs args)
    {
        nativeAdvr4 = true;

        adiImage4.texture = ((NativeAd)caller).GetIconTexture2D();

        nativeAdiveryText4.text = Fa.faConvert3(((NativeAd)caller).GetHeadline());
        adiveryNativeObj4.SetActive(true);
    }
    public void OnNativeAdLoaded5(object caller, System.EventArgs args)
    {
        // Fills icon, large image, headline and description but activates nothing;
        // showNativeGamePlay decides when the panel appears.
        nativeAdvr5 = true;

        adiImage5icon.texture = ((NativeAd)caller).GetIconTexture2D();
        adiImage5banner.texture = ((NativeAd)caller).GetImageTexture2D();

        nativeAdiveryText5.text = Fa.faConvert3(((NativeAd)caller).GetHeadline());
        nativeAdiveryText5desc.text = Fa.faConvert3(((NativeAd)caller).GetDescription());
    }

    /// <summary>
    /// Shows only once the fifth ad has loaded and has not been clicked since.
    /// </summary>
    public void showNativeGamePlay()
    {
        // VIP players never see the panel, even with the fifth ad loaded.
        if (nativeAdvr5 && !OnlineGameControl.haveVip)
        {
            nativeBeforGameplay.SetActive(true);
        }
    }
}

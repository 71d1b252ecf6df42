// Stand-in for the TapsellPlus and Adivery ad SDKs: a plain ad network that always has a blank ad.
// Every call is printed as one line ("tapsell: ..." / "adivery: ..."); answers come later, on the
// main thread, through Engine.Post, as a real SDK's callbacks do. A request answers its response
// or loaded callback, a show answers opened, then rewarded (rewarded video) and closed; native ads
// have an empty headline and a blank texture.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace TapsellPlusSDK
{
    public static class TapsellPlus
    {
        static int lastResponseId;

        static void Print(string line)
        {
            Console.WriteLine("tapsell: " + line);
        }

        static string NewResponseId()
        {
            return "tapsell-response-" + Interlocked.Increment(ref lastResponseId);
        }

        static void Answer<T>(Action<T> callback, T value)
        {
            // Only success callbacks ever run here. The error callbacks that each public method
            // takes are ignored, whereas the real SDK calls them when a request or a show fails.
            if (callback != null) Engine.Post(() => callback(value));
        }

        static void AnswerRequest(Action<TapsellPlusAdModel> onRequestResponse)
        {
            // Every request succeeds with a response id taken from a counter, unlike the real SDK,
            // whose requests can fail when no ad is available.
            Answer(onRequestResponse, new TapsellPlusAdModel { responseId = NewResponseId() });
        }

        public static void Initialize(string key, Action<string> onInitializeSuccess, Action<TapsellPlusAdNetworkError> onInitializeFailed)
        {
            Print("Initialize " + key);
            Answer(onInitializeSuccess, "TapsellPlus");
        }

        public static void SetGdprConsent(bool consent)
        {
            Print("SetGdprConsent " + (consent ? "true" : "false"));
        }

        public static void RequestStandardBannerAd(string zoneId, int bannerType, Action<TapsellPlusAdModel> onRequestResponse, Action<TapsellPlusRequestError> onRequestError)
        {
            Print("RequestStandardBannerAd " + zoneId + " " + bannerType);
            AnswerRequest(onRequestResponse);
        }

        public static void ShowStandardBannerAd(string responseId, int horizontalGravity, int verticalGravity, Action<TapsellPlusAdModel> onAdOpened, Action<TapsellPlusErrorModel> onShowError)
        {
            Print("ShowStandardBannerAd " + responseId + " " + horizontalGravity + " " + verticalGravity);
            Answer(onAdOpened, new TapsellPlusAdModel { responseId = responseId });
        }

        public static void DisplayStandardBannerAd()
        {
            Print("DisplayStandardBannerAd");
        }

        public static void HideStandardBannerAd()
        {
            Print("HideStandardBannerAd");
        }

        public static void RequestInterstitialAd(string zoneId, Action<TapsellPlusAdModel> onRequestResponse, Action<TapsellPlusRequestError> onRequestError)
        {
            Print("RequestInterstitialAd " + zoneId);
            AnswerRequest(onRequestResponse);
        }

        public static void ShowInterstitialAd(string responseId, Action<TapsellPlusAdModel> onAdOpened, Action<TapsellPlusAdModel> onAdClosed, Action<TapsellPlusErrorModel> onShowError)
        {
            Print("ShowInterstitialAd " + responseId);
            // Opened and closed are both posted at once, whereas the real SDK reports closed only
            // when the user dismisses the ad.
            Answer(onAdOpened, new TapsellPlusAdModel { responseId = responseId });
            Answer(onAdClosed, new TapsellPlusAdModel { responseId = responseId });
        }

        public static void RequestRewardedVideoAd(string zoneId, Action<TapsellPlusAdModel> onRequestResponse, Action<TapsellPlusRequestError> onRequestError)
        {
            Print("RequestRewardedVideoAd " + zoneId);
            AnswerRequest(onRequestResponse);
        }

        public static void ShowRewardedVideoAd(string responseId, Action<TapsellPlusAdModel> onAdOpened, Action<TapsellPlusAdModel> onAdRewarded, Action<TapsellPlusAdModel> onAdClosed, Action<TapsellPlusErrorModel> onShowError)
        {
            Print("ShowRewardedVideoAd " + responseId);
            Answer(onAdOpened, new TapsellPlusAdModel { responseId = responseId });
            // The reward is always reported here, whereas the real SDK rewards only when the video
            // has been watched.
            Answer(onAdRewarded, new TapsellPlusAdModel { responseId = responseId });
            Answer(onAdClosed, new TapsellPlusAdModel { responseId = responseId });
        }

        public static void RequestNativeBannerAd(string zoneId, Action<TapsellPlusAdModel> onRequestResponse, Action<TapsellPlusRequestError> onRequestError)
        {
            Print("RequestNativeBannerAd " + zoneId);
            AnswerRequest(onRequestResponse);
        }

        public static void ShowNativeBannerAd(string responseId, MonoBehaviour monoBehaviour, Action<TapsellPlusNativeBannerAd> onAdOpened, Action<TapsellPlusErrorModel> onShowError)
        {
            Print("ShowNativeBannerAd " + responseId);
            // The native ad has an empty title and a blank 1x1 texture here, unlike the real SDK,
            // which gives the loaded ad's content.
            Answer(onAdOpened, new TapsellPlusNativeBannerAd { title = "", portraitBannerImage = new Texture2D(1, 1) });
        }
    }

    public class TapsellPlusAdModel
    {
        public string responseId;
    }

    public class TapsellPlusRequestError { }

    public class TapsellPlusErrorModel { }

    public class TapsellPlusAdNetworkError { }

    public class TapsellPlusNativeBannerAd
    {
        public string title;
        public Texture2D portraitBannerImage;

        public void RegisterImageGameObject(GameObject gameObject)
        {
            Console.WriteLine("tapsell: RegisterImageGameObject " + (gameObject == null ? "null" : gameObject.name));
        }

        public void RegisterCallToActionGameObject(GameObject gameObject)
        {
            Console.WriteLine("tapsell: RegisterCallToActionGameObject " + (gameObject == null ? "null" : gameObject.name));
        }
    }

    /// <summary>Both spellings the callers use (AdsOnline and BluetoothQuestion).</summary>
    public static class BannerType
    {
        public const int Banner320X50 = 1;
        public const int BANNER_320x50 = 1;
    }

    /// <summary>Both spellings the callers use (AdsOnline and BluetoothQuestion).</summary>
    public static class Gravity
    {
        public const int Bottom = 2;
        public const int Center = 5;
        public const int BOTTOM = 2;
        public const int CENTER = 5;
    }
}

namespace AdiveryUnity
{
    public class Adivery
    {
        enum Kind { Rewarded, Interstitial }

        class Placement
        {
            public Kind kind;
            public bool loaded;
        }

        static readonly Dictionary<string, Placement> placements = new Dictionary<string, Placement>();
        static readonly List<AdiveryListener> listeners = new List<AdiveryListener>();

        static void Print(string line)
        {
            Console.WriteLine("adivery: " + line);
        }

        public static void Configure(string appId)
        {
            Print("Configure " + appId);
        }

        public static void PrepareRewardedAd(string placementId)
        {
            Print("PrepareRewardedAd " + placementId);
            Prepare(placementId, Kind.Rewarded);
        }

        public static void PrepareInterstitialAd(string placementId)
        {
            Print("PrepareInterstitialAd " + placementId);
            Prepare(placementId, Kind.Interstitial);
        }

        public static void AddListener(AdiveryListener listener)
        {
            Print("AddListener");
            if (listener != null && !listeners.Contains(listener)) listeners.Add(listener);
        }

        public static void RemoveListener(AdiveryListener listener)
        {
            Print("RemoveListener");
            listeners.Remove(listener);
        }

        public static bool IsLoaded(string placementId)
        {
            bool loaded = placementId != null && placements.TryGetValue(placementId, out Placement p) && p.loaded;
            Print("IsLoaded " + placementId + " " + (loaded ? "true" : "false"));
            return loaded;
        }

        public static void Show(string placementId)
        {
            Print("Show " + placementId);
            if (placementId == null || !placements.TryGetValue(placementId, out Placement p) || !p.loaded) return;
            p.loaded = false;
            // Showing a rewarded placement always reports IsRewarded = true here, whereas the real
            // SDK reports whether the user earned the reward.
            if (p.kind == Kind.Rewarded)
                foreach (AdiveryListener l in Listeners())
                    Engine.Post(() => l.RaiseRewardedAdClosed(new AdiveryReward { IsRewarded = true }));
            Engine.Post(() => Load(placementId));
        }

        static void Prepare(string placementId, Kind kind)
        {
            if (placementId == null) return;
            if (!placements.TryGetValue(placementId, out Placement p))
            {
                p = new Placement();
                placements[placementId] = p;
            }
            p.kind = kind;
            Engine.Post(() => Load(placementId));
        }

        /// <summary>The network has filled the placement: it is loaded and every listener hears so.</summary>
        static void Load(string placementId)
        {
            Placement p = placements[placementId];
            p.loaded = true;
            foreach (AdiveryListener l in Listeners())
            {
                if (p.kind == Kind.Rewarded) Engine.Post(() => l.RaiseRewardedAdLoaded(placementId));
                else Engine.Post(() => l.RaiseInterstitialAdLoaded(placementId));
            }
        }

        static List<AdiveryListener> Listeners()
        {
            return new List<AdiveryListener>(listeners);
        }
    }

    public class AdiveryError : EventArgs { }

    public class AdiveryReward : EventArgs
    {
        public bool IsRewarded;
    }

    public class AdiveryListener
    {
#pragma warning disable CS0067 // the ad network always fills, so it never reports an error
        public event EventHandler<AdiveryError> OnError;
#pragma warning restore CS0067
        public event EventHandler<string> OnRewardedAdLoaded;
        public event EventHandler<AdiveryReward> OnRewardedAdClosed;
        public event EventHandler<string> OnInterstitialAdLoaded;

        internal void RaiseRewardedAdLoaded(string placementId)
        {
            OnRewardedAdLoaded?.Invoke(this, placementId);
        }

        internal void RaiseRewardedAdClosed(AdiveryReward reward)
        {
            OnRewardedAdClosed?.Invoke(this, reward);
        }

        internal void RaiseInterstitialAdLoaded(string placementId)
        {
            OnInterstitialAdLoaded?.Invoke(this, placementId);
        }
    }

    public class BannerAd
    {
        public const int TYPE_BANNER = 0;
        public const int POSITION_BOTTOM = 1;

        readonly string placementId;

        public event EventHandler OnAdLoaded;

        public BannerAd(string placementId, int bannerType, int bannerPosition)
        {
            this.placementId = placementId;
            Console.WriteLine("adivery: new BannerAd " + placementId + " " + bannerType + " " + bannerPosition);
        }

        public void LoadAd()
        {
            Console.WriteLine("adivery: BannerAd.LoadAd " + placementId);
            Engine.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public void Show()
        {
            // Show and Hide only print, so no banner ever appears, unlike the real SDK.
            Console.WriteLine("adivery: BannerAd.Show " + placementId);
        }

        public void Hide()
        {
            Console.WriteLine("adivery: BannerAd.Hide " + placementId);
        }
    }

    public class NativeAd
    {
        readonly string placementId;

        public event EventHandler OnAdLoaded;

        public NativeAd(string placementId)
        {
            this.placementId = placementId;
            Console.WriteLine("adivery: new NativeAd " + placementId);
        }

        public void LoadAd()
        {
            Console.WriteLine("adivery: NativeAd.LoadAd " + placementId);
            Engine.Post(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public string GetHeadline()
        {
            Console.WriteLine("adivery: NativeAd.GetHeadline " + placementId);
            // GetHeadline and GetDescription return empty strings and the texture getters return a
            // blank 1x1 texture, unlike the real SDK, which returns the loaded ad's content.
            return "";
        }

        public string GetDescription()
        {
            Console.WriteLine("adivery: NativeAd.GetDescription " + placementId);
            return "";
        }

        public Texture2D GetIconTexture2D()
        {
            Console.WriteLine("adivery: NativeAd.GetIconTexture2D " + placementId);
            return new Texture2D(1, 1);
        }

        public Texture2D GetImageTexture2D()
        {
            Console.WriteLine("adivery: NativeAd.GetImageTexture2D " + placementId);
            return new Texture2D(1, 1);
        }

        public void RecordClick()
        {
            Console.WriteLine("adivery: NativeAd.RecordClick " + placementId);
        }
    }
}

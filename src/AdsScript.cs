using UnityEngine;
using TapsellPlusSDK;

/// <summary>
/// The main menu's ads, on "Main Camera" in CS_MainMenu: a rewarded video whose reward is given
/// by kind (1: another spin of the wheel).
/// </summary>
public class AdsScript : MonoBehaviour
{
    private string videoID = "YOUR_TAPSELL_VIDEO_ZONE_ID";

    public void requestVideoAds(int kind)
    {
        TapsellPlus.RequestRewardedVideoAd(videoID,
            (TapsellPlusAdModel tapsellPlusAdModel) =>
            {
                TapsellPlus.ShowRewardedVideoAd(tapsellPlusAdModel.responseId,
                    (TapsellPlusAdModel opened) => { },
                    (TapsellPlusAdModel rewarded) => { reward(kind); },
                    (TapsellPlusAdModel closed) => { },
                    (TapsellPlusErrorModel error) => { });
            }, (TapsellPlusRequestError error) => { });
    }

    private void reward(int kind)
    {
        if (kind == 1)
        {
            GameObject.Find("Wheel").GetComponent<SpiningManager>().reagin_chance();
        }
    }
}

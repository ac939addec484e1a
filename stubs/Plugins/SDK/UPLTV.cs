// Stand-in for the UPLTV ad network SDK: banners, interstitials and rewarded videos, shown at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UPLTVSdk {
    public static readonly HashSet<string> banners = new HashSet<string>();

    public static void ShowBanner(string placement) {
        banners.Add(placement);
        Debug.Log("UPLTV: banner shown " + placement);
    }

    public static void HideBanner(string placement) {
        banners.Remove(placement);
        Debug.Log("UPLTV: banner hidden " + placement);
    }

    public static void ShowInterstitial(string placement) {
        Debug.Log("UPLTV: interstitial shown " + placement);
    }

    public static void ShowRewardedVideo(string placement, Action<string> onReward) {
        Debug.Log("UPLTV: rewarded video watched " + placement);
        onReward(placement);
    }
}

/// <summary>
/// A lazily created single instance that forwards banner, interstitial and rewarded-video requests
/// to UPLTVSdk. It remembers the last banner placement so that HideBannerAds knows which one to
/// hide. When a reward arrives, it calls CallBack on the page selected by
/// CacheDate.instance.adsType, so that type must be set before ShowRewardedVideo. The type is then
/// reset to Null.
/// </summary>
public class UplTV_Main {
    static UplTV_Main _instance;
    public static UplTV_Main instance {
        get {
            if (_instance == null) {
                _instance = new UplTV_Main();
            }
            return _instance;
        }
    }
    string banner;

    public void ShowBannerAds(string placement) {
        banner = placement;
        UPLTVSdk.ShowBanner(placement);
    }

    public void HideBannerAds() {
        // Hiding before any banner has been shown does nothing. The placement is kept after
        // hiding, so a second hide passes it again.
        if (banner != null) {
            UPLTVSdk.HideBanner(banner);
        }
    }

    public void ShowIntersitialAds(string placement) {
        UPLTVSdk.ShowInterstitial(placement);
    }

    public void ShowRewardedVideo(string placement) {
        UPLTVSdk.ShowRewardedVideo(placement, OnRewarded);
    }

    void OnRewarded(string placement) {
        // A type with no case here, including Null, grants nothing but is still reset below.
        switch (CacheDate.instance.adsType) {
            case CacheDate.AdsType.MoneySkin:
                Page_Skin.inst.CallBack();
                break;
            case CacheDate.AdsType.MoneyLevel:
                Page_Level.inst.CallBack();
                break;
            case CacheDate.AdsType.DoubleMoney:
                Page_Restart.inst.CallBack();
                break;
            case CacheDate.AdsType.Respawn:
                Page_Revive.inst.CallBack();
                break;
        }
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
    }
}

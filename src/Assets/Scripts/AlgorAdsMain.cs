/*
 * A scene singleton that bridges Unity to the Java class com.algor.sdk.AlgorSdk through
 * AndroidJavaClass and AndroidJavaObject calls. Awake publishes the instance and runs Init. Init
 * fetches the current activity from UnityPlayer, initializes the SDK, prepares interstitial pid
 * "5", starts icon pid "6" through IconAdComponent and routes pause-menu callbacks to GameWindow.
 * Every other method uses algorSDK and currentActivity, so it depends on AlgorInit having run
 * first. The icon helpers take the Java object returned by getPreparedIconAD; for a null object
 * they return string.Empty or do nothing.
 */
using UnityEngine;
using Algor;
using UnityEngine.UI;

public class AlgorAdsMain : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake. Other scripts reach the SDK only through this field, so it is null before
    /// this Awake runs, and a second instance would overwrite it.
    /// </summary>
    public static AlgorAdsMain instance;

    public IconAdComponent iconAdC;
    public AlgorPauseEvent eve;

    public AndroidJavaObject ajo;
    AndroidJavaClass unityPlayer;
    AndroidJavaObject currentActivity;
    AndroidJavaObject curApplcation;
    AndroidJavaObject algorSDKInstance;
    AndroidJavaClass androidCall;
    AndroidJavaClass algorSDK;
    private void Awake() {
        // The instance is set before Init so that IconAdComponent.ChangePid, which Init calls, can
        // already reach AlgorAdsMain.instance.
        instance = this;
        Init();
    }
    void Init() {
        AlgorInit();
        AlgorPrepareAD("5");
        iconAdC.ChangePid("6");
        eve.OnClickMenuEvent = () => {
            GameWindow.inst.IsActiveClick = false;
            GameWindow.inst.TweenOut();
        };
        eve.OnClickResumeEvent = () => {
            GameWindow.inst.GameCountinue();
        };
    }

    /// <summary>
    /// Android 是否有图标缓存
    /// </summary>
    /// <returns></returns>
    public bool HasReadyIcon() {
        
        // The result is also stored on the component so that its Update polling sees the same
        // readiness state.
        iconAdC.isPrepared = HasReadyAlgor("6");
        return iconAdC.isPrepared;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void AlgorInit() {
        //获取Android运行环境
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        //Activity
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        //获取Java中Android SDK交互类的对象
        algorSDK = new AndroidJavaClass("com.algor.sdk.AlgorSdk");

        //SDK版本
        var version = algorSDK.CallStatic<string>("GetSdkVersion");
        Debug.Log("AlgorSDK verions: " + version);
        // The SDK is initialized with the activity, app id and app key; the later PrepareAD,
        // HasPreparedAD and ShowInterstitialAD calls all pass the same activity.
        algorSDK.CallStatic("Init", currentActivity, "YOUR_ALGOR_APP_ID", "YOUR_ALGOR_APP_KEY");
    }

    /// <summary>
    /// 准备广告
    /// </summary>
    public void AlgorPrepareAD(string pid) {
        // This returns nothing, so callers find out whether the ad is ready only through
        // HasReadyAlgor.
        this.algorSDK.CallStatic("PrepareAD", this.currentActivity, pid);
    }

    /// <summary>
    /// 带样式显示广告
    /// STYLE_BLACK = 0, STYLE_WHITE = 1, STYLE_MIX = 2, STYLE_FULL = 3
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    public bool AlgorShowADWithStyle(string pid, int style) {
        // Unlike AlgorShowAD, no readiness check is made; the extra style argument selects the
        // three-argument Java call, and its bool result is returned unchanged.
        var isShowed = this.algorSDK.CallStatic<bool>("ShowInterstitialAD", this.currentActivity, pid, style);

        return isShowed;
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    /// <returns></returns>
    public bool AlgorShowAD(string pid) {
        // The show call is made only when HasPreparedAD reports the pid as ready; otherwise the
        // method returns false without asking the SDK to show anything.
        if (HasReadyAlgor(pid)) {
            return this.algorSDK.CallStatic<bool>("ShowInterstitialAD", this.currentActivity, pid);
        }
        return false;
    }
    /// <summary>
    /// 图标广告 是否已经可以展示
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public bool HasReadyAlgor(string pid) {
        return this.algorSDK.CallStatic<bool>("HasPreparedAD", this.currentActivity, pid);
    }
    /// <summary>
    /// IconAdComponent.ShowIconAd treats a null result from this call as meaning no ad is available
    /// yet.
    /// </summary>
    public AndroidJavaObject AlgorGetPreparedIconAD(string pid) {
        // 这个接口的名称 大小写千万不能错, 挺恶心的
        return this.algorSDK.CallStatic<AndroidJavaObject>("getPreparedIconAD", this.currentActivity, pid);
    }

    /// <summary>
    /// Each getter returns string.Empty for a null object, so callers can assign the result
    /// straight to UI text.
    /// </summary>
    public string GetIconId(AndroidJavaObject jobj) {
        if (jobj != null) {
            return jobj.Call<string>("getCID");
        }
        return string.Empty;
    }

    /// <summary>
    /// This forwards a user click on the icon to the SDK together with the activity; a null object
    /// is ignored.
    /// </summary>
    public void CallIconClick(AndroidJavaObject jobj) {
        if (jobj != null) {
            jobj.Call("onClick", currentActivity);
        }
    }
    public void CallIconInstall(AndroidJavaObject jobj) {
        if (jobj != null) {
            jobj.Call("onInstall", currentActivity);
        }
    }
    /// <summary>
    /// This reports that the icon ad was shown; IconAdComponent calls it each time it hands out a
    /// new ad object.
    /// </summary>
    public void CallIconBeShow(AndroidJavaObject jobj) {
        if (jobj != null) {
            jobj.Call("onImpression", currentActivity);
        }
    }

    public string GetIconPath(AndroidJavaObject jobj) {

        if (jobj != null) {
            return jobj.Call<string>("getVideoLocalPath");
        }
        return string.Empty;
    }
    public string GetIconTitle(AndroidJavaObject jobj) {

        if (jobj != null) {
            return jobj.Call<string>("getTitle");
        }
        return string.Empty;
    }
    public string GetIconCTAText(AndroidJavaObject jobj) {

        if (jobj != null) {
            return jobj.Call<string>("getCTAText");
        }
        return string.Empty;
    }

}

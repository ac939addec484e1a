/*
 * A demo screen that connects UI buttons to the ad calls on the AlgorAdsMain singleton, using pid
 * "5" for interstitials and "6" for the icon ad. Start registers pause-menu callbacks that write
 * to testTxt. It also keeps the Java ad object that IconAdComponent passes to OnPlay in ajo, which
 * the image and text buttons then use to report clicks and installs. Every handler goes through
 * AlgorAdsMain.instance, so that object's Awake must have run before any button is pressed.
 */
using System;
using Algor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class AlgorAdsDemo : MonoBehaviour {
    public Button InitAdsBtn;
    public Button ShowNormalAdsBtn;
    public Button ShowStyleAdsBtn;
    // 图标广告
    public Button InitIconBtn;
    public Button ShowIconBtn;
    public Button HideIconBtn;
    public Text pathTxt;
    public Text title;
    public Text title2;
    public Text testTxt;
    public RawImage img;
    private string path;
    public VideoPlayer vp;

    public Button imgBtn;
    public Button txtBtn;
    public IconAdComponent iconAdC;
    public AlgorPauseEvent eve;

    private AndroidJavaObject ajo;

    // Start is called before the first frame update
    void Start() {
        eve.OnClickMenuEvent = () => {
            testTxt.text = "点击菜单";
        };
        eve.OnClickResumeEvent = () => {
            testTxt.text = "点击返回";
        };
        // Until the first icon video plays, ajo is null, and the image and text buttons do nothing
        // because CallIconClick and CallIconInstall skip a null object.
        iconAdC.OnPlay = _ajo => {
            ajo = _ajo;
            Debug.LogError("ajo geted");
            // The title and call-to-action texts are read from the same Java object that was
            // handed over when playback began.
            title.text = AlgorAdsMain.instance.GetIconTitle(ajo);
            title2.text = AlgorAdsMain.instance.GetIconCTAText(ajo);
        };
        InitAdsBtn.onClick.AddListener(InitAds);
        ShowNormalAdsBtn.onClick.AddListener(ShowNormalAds);
        ShowStyleAdsBtn.onClick.AddListener(ShowStyleAds);
        InitIconBtn.onClick.AddListener(() => {
            AlgorAdsMain.instance.AlgorPrepareAD("6");
        });
        ShowIconBtn.onClick.AddListener(ShowIcon);
        imgBtn.onClick.AddListener(() => {
            AlgorAdsMain.instance.CallIconClick(ajo);

        });
        txtBtn.onClick.AddListener(() => {
            AlgorAdsMain.instance.CallIconInstall(ajo);
        });
        HideIconBtn.onClick.AddListener(() => {
            // This only toggles the video player's GameObject; the SDK and IconAdComponent polling
            // keep running.
            vp.gameObject.SetActive(!vp.gameObject.activeSelf);
        });
    }

    private void InitAds() {
        AlgorAdsMain.instance.AlgorPrepareAD("5");
    }

    private void ShowNormalAds() {
        AlgorAdsMain.instance.AlgorShowAD("5");
    }

    private void ShowStyleAds() {
        AlgorAdsMain.instance.AlgorShowADWithStyle("5", 1);
    }
    // 图标广告
    private void ShowIcon() {
        try {
            iconAdC.ChangePid("6");
        }catch(Exception e) {
            path = e.Message;
            pathTxt.text = path;
            Debug.LogError(e);
        }
        // On the success path, path still holds whatever it held before, so the last error
        // message, or nothing, is shown again.
        pathTxt.text = path;
    }



}

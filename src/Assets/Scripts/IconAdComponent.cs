/*
 * Plays icon video ads from the SDK through a VideoPlayer. ChangePid sets the pid, asks the SDK to
 * prepare an ad and shows one at once if it is already ready. From then on Update polls. While no
 * ad is prepared, it checks readiness every 10 seconds; once one is, it tries every 0.5 seconds to
 * show the next ad whenever the video is not playing and no prepare is pending. ShowIconAd takes
 * the Java ad object, requests the following ad and points the player at the ad's local video
 * file. It then passes the object to OnPlay and reports an impression. Polling pauses while the
 * gaming flag, driven by GameEvent, is set.
 */
using Algor;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class IconAdComponent : MonoBehaviour
{
    public bool isAutoShow;
    public VideoPlayer vp;
    public Action<AndroidJavaObject> OnPlay;
    private bool gaming;
    public bool isPrepared;
    private AndroidJavaObject sdkObj;
    /// <summary>
    /// The interval, in seconds, between attempts to show the next ad once one is prepared.
    /// </summary>
    private float checkTime=0.5f;
    float curTime;
    /// <summary>
    /// The interval, in seconds, between readiness checks while no ad is prepared.
    /// </summary>
    private float checkHasPreparTime=10f;
    float curTimePreparTime;
    private bool hasNoJo;
    private bool isPreparing;
    private string pid = "6";
    private bool isStart;
    private void Start() {
        // Assigning with "=" replaces any handler another script has put on these global hooks.
        GameEvent.instance.OnPlayEvent = () => {
            gaming = true;
        };
        GameEvent.instance.OnPauseEvent = () => {

        };
        GameEvent.instance.OnMainPageEvent = () => {
            gaming = false;
        };

        // This runs after the vp.Prepare call made in ShowIconAd completes. Clearing isPreparing
        // lets Update schedule the next ad once this one stops playing.
        vp.prepareCompleted += _vp => {
            _vp.Play();
            isPreparing = false;
            if (OnPlay != null) OnPlay(sdkObj);
        };
        if (isAutoShow) {
            ChangePid(pid);
        }
        // Starting the counter at 9 against a 10-second interval makes the first readiness check
        // happen about one second after polling starts, not ten.
        curTimePreparTime = 9;
    }
     /// <summary>
     /// 调用你的 pid,记得去代理后台 
     /// </summary>
     /// <param name="_pid"></param>
    public void ChangePid(string _pid) {
        isStart = true;
        pid = _pid;
        AlgorAdsMain.instance.AlgorPrepareAD(pid);
        if(AlgorAdsMain.instance.HasReadyAlgor(pid)) {
            isPrepared = true;
            ShowIconAd();
        }
    }
    private void Update() {
        // Nothing happens until ChangePid has been called at least once.
        if (!isStart) {
            return;
        }
        if (gaming) {
            return;
        }

        if (!isPrepared) {
            // Example: with checkHasPreparTime at 10, a failed check resets the counter to 0, so
            // the next check happens about 10 seconds of non-gaming frames later.
            if (curTimePreparTime >= checkHasPreparTime) {
                if (AlgorAdsMain.instance.HasReadyAlgor(pid)) {
                    isPrepared = true;
                }
                curTimePreparTime = 0;
            } else {
                curTimePreparTime += Time.deltaTime;
            }
            return;
        }
        // With checkTime at 0.5, a finished video is replaced within about half a second, provided
        // no prepare is pending.
        if (curTime >= checkTime) {
            if (!isPreparing) {
                if (!vp.isPlaying) {
                    ShowIconAd();
                }
            }
            curTime = 0;
        }else {
            curTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// 开始展示图标广告
    /// </summary>
    public void ShowIconAd() {
        if (!isPrepared)
            return;
        // A null object means the SDK has no ad to give right now; the next Update tick will try
        // again.
        sdkObj = AlgorAdsMain.instance.AlgorGetPreparedIconAD(pid);
        if (sdkObj == null) {
            return;
        }
        // The next ad is requested right after this one is taken, so the following ad can be
        // readied while the current one plays.
        PrepareAd(pid);
        string path = AlgorAdsMain.instance.GetIconPath(sdkObj);
        vp.url = path;
        
        // A player that is already prepared plays at once; otherwise playback and OnPlay are
        // deferred to the prepareCompleted handler registered in Start.
        if (vp.isPrepared) {
            vp.Play();
            if (OnPlay != null) OnPlay(sdkObj);
            isPreparing = false;
        }else {
            isPreparing = true;
            vp.Prepare();
        }
        // The impression is reported when the ad is handed out, which can be before the video has
        // actually started.
        AlgorAdsMain.instance.CallIconBeShow(sdkObj);
    }
    private void PrepareAd(string _pid) {
        pid = _pid;
        AlgorAdsMain.instance.AlgorPrepareAD(pid);
    }
}

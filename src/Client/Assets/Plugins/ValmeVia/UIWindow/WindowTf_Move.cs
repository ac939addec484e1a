/*
 * Slides a window's content panel from one local position to another when it is shown. The window
 * below stays on top for one frame, and the blocking topGo object covers the screen until the
 * tween finishes and the end callback fires. The coroutine runs on ThreadAsynManager, because this
 * class is not a MonoBehaviour.
 */
using UnityEngine;
using System.Collections;

public class WindowTf_Move:WindowTransformBase
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.3f;
    protected override void DoPlay(Window win)
    {
        // The top is read before Show, because Show makes win the top window.
        var topWin = SingerObject<WindowManager>.inst.topWindow;
        win.Show();
        // With no earlier window, or when win was already on top, nothing animates and the
        // callback fires at once.
        if(topWin == null|| topWin == win)
        {
            ExcuteOnEnd();
            return;
        }
        // Putting the old top back keeps it drawn above win until the coroutine's next frame.
        SingerObject<WindowManager>.inst.SetTopUnExcuteShowTop(topWin);
        ienum = ShowTween(win);
        UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, true);
        SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(ienum);
    }

    IEnumerator ienum;
    IEnumerator ShowTween(Window win)
    {
        // Waiting one frame lets the newly shown window finish activating before it is moved and
        // tweened.
        yield return null;
        SingerObject<WindowManager>.inst.SetTopUnExcuteShowTop(win);
        // Inside ShowTween, to is never assigned, so it stays at its default zero; for example, it
        // slides from x = -540 to 0 over 0.3 seconds.
        win.contentPanel.transform.localPosition = from;
        var tw = TweenPosition.Begin(win.contentPanel.gameObject, duration, to);
        UtilsNGUI.SetTweenFinishEvent(tw, delegate (UITweener _tw) {
            UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, false);
            ExcuteOnEnd();
        });
    }
}

/*
 * Plays an "in" or "out" NGUI tween on request. It shows a mask object while the tween runs and
 * hides it again when the tween finishes, then raises the matching event. Both tweeners are
 * disabled on wake, so they run only when PlayTweenIn or PlayTweenOut is called.
 */
using UnityEngine;

using System;

public class TweenInOutComponent : MonoBehaviour {
    public Action OnTweenInEvent;
    public Action OnTweenOutEvent;
    public UITweener tw_in;
    public UITweener tw_out;
    public GameObject maskGo;

    void Awake()
    {
        // The tweeners are disabled so that neither starts by itself when the object becomes
        // active.
        UtilsGameObject.SetEnabled(tw_in, false);
        UtilsGameObject.SetEnabled(tw_out, false);
        UtilsNGUI.SetTweenFinishEvent(tw_in, delegate (UITweener tw) {
            // The mask is hidden before the event is raised, so handlers see it already gone.
            UtilsGameObject.SetActive(maskGo, false);
            UtilsEvent.Excute(OnTweenInEvent);
        });
        UtilsNGUI.SetTweenFinishEvent(tw_out, delegate (UITweener tw) {
            UtilsGameObject.SetActive(maskGo, false);
            UtilsEvent.Excute(OnTweenOutEvent);
        });
    }

    public void PlayTweenIn()
    {
        UtilsNGUI.PlayTween(tw_in, false);
        // The mask is turned on after the tween starts and stays on until the tween's finish
        // handler hides it.
        UtilsGameObject.SetActive(maskGo, true);
    }

    public void PlayTweenOut()
    {
        UtilsNGUI.PlayTween(tw_out, false);
        UtilsGameObject.SetActive(maskGo, true);
    }

}

/*
 * Plays a one-shot effect: Play shows the child named effect and restarts its tween and sprite
 * animation, and the tween's finish handler hides the child again.
 */
using UnityEngine;


public class LevelEffect : MonoBehaviour {

    public static LevelEffect instance;
    UITweener tw;
    UISpriteAnimation ani;
    UISprite sp;
    public int id;

    void Awake() {
        instance = this;

        // Takes the first matching component among the children, inactive ones included.
        tw = gameObject.GetComponentInChildren<UITweener>(true);
        ani = gameObject.GetComponentInChildren<UISpriteAnimation>(true);
        sp = gameObject.GetComponentInChildren<UISprite>(true);
        UtilsNGUI.AddTweenFinishEvent(tw, (_tw) => {
            transform.Find("effect").gameObject.SetActive(false);
        });
    }

    public void Play() {

        transform.Find("effect").gameObject.SetActive(true);
        UtilsNGUI.PlayTween(tw, false);
        UtilsNGUI.PlayAnimatiob(ani);
    }

}

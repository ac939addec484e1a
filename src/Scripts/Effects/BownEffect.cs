/*
 * Pooled explosion effect that plays its tween and sprite animation at a given depth, then hands
 * itself back to BownManager when the tween finishes.
 */
using UnityEngine;

public class BownEffect : MonoBehaviour {
	private UITweener tw;
	private UISpriteAnimation ani;
	private UISprite sp;

	public int id;

	public void Play(int depth){
		UtilsNGUI.SetDepth (sp, depth);
		UtilsNGUI.PlayTween (tw, false);
		UtilsNGUI.PlayAnimatiob (ani);
	}

	void Awake(){
		tw = gameObject.GetComponent<UITweener> ();
		ani = gameObject.GetComponent<UISpriteAnimation> ();
		sp = gameObject.GetComponent<UISprite> ();
		UtilsNGUI.AddTweenFinishEvent (tw, delegate(UITweener _tw) {
			SingerObject<BownManager>.inst.ReturnPool(this);
		});
	}
}

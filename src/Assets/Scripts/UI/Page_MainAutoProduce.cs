/*
 * Looks up the main menu's widgets by fixed child paths under the page root. Page_Main calls this
 * through base.DoInit before it wires buttons or collects tweens from Logo, left_parent and
 * right_parent. A missing path makes the GetComponent call on null throw.
 */
using UnityEngine;

public class Page_MainAutoProduce : Window {
	public CKButton BG;
	public BgManager bgs;
	public Transform bg;
	public Transform bg2;
	public GameObject left_parent;
	public CKButton Setting;
	public CKButton Mark;
	public CKButton Level;
	public GameObject right_parent;
	public CKButton Skin;
	public CKButton Extension;
	public UILabel IconLabel;
	public UILabel IconLabel2;
	public UILabel Money;
	public GameObject Logo;
	public Transform playerRoot;
	public BeProtectedGirl girl;
	protected override void DoInit() {
		BG = base.transform.Find("BG").GetComponent<CKButton>();
		// bgs starts under BG, and Page_Main re-parents it back under BG on every show.
		bgs = base.transform.Find("BG/bgs").GetComponent<BgManager>();
		bg = base.transform.Find("BG/bgs/bg").GetComponent<Transform>();
		bg2 = base.transform.Find("BG/bgs/bg2").GetComponent<Transform>();
		// left_parent and right_parent must each carry two TweenPosition components for
		// Page_Main.AddTweens.
		left_parent = base.transform.Find("left/left_parent").gameObject;
		Setting = base.transform.Find("left/left_parent/Setting").GetComponent<CKButton>();
		Mark = base.transform.Find("left/left_parent/Mark").GetComponent<CKButton>();
		Level = base.transform.Find("left/left_parent/Level").GetComponent<CKButton>();
		right_parent = base.transform.Find("right/right_parent").gameObject;
		Skin = base.transform.Find("right/right_parent/Skin").GetComponent<CKButton>();
		Extension = base.transform.Find("right/right_parent/Extension").GetComponent<CKButton>();
		IconLabel = base.transform.Find("right/right_parent/Extension/Label").GetComponent<UILabel>();
		IconLabel2 = base.transform.Find("right/right_parent/Extension/Label2").GetComponent<UILabel>();
		Money = base.transform.Find("right/right_parent/Money/Label").GetComponent<UILabel>();
		Logo = base.transform.Find("top/Logo").gameObject;
		// Page_Main parents girl back under playerRoot whenever the page is shown.
		playerRoot = base.transform.Find("playerPanel/playerRoot").GetComponent<Transform>();
		girl = base.transform.Find("playerPanel/playerRoot/girl").GetComponent<BeProtectedGirl>();
	}
}

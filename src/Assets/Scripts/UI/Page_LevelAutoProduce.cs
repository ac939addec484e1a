/*
 * Base of the upgrade screen, which looks up every widget by a fixed path under the page root.
 * DoInit fills all the fields, and Page_Level calls it before using any of them. If a path is
 * missing, Find returns null and the GetComponent call on it throws.
 */
using UnityEngine;

public class Page_LevelAutoProduce : Window {
	public UILabel WeightLevel;
	public UILabel WeightConsume;
	public CKButton Weight;
	public UILabel SpeedLevel;
	public UILabel SpeedConsume;
	public CKButton Speed;
	public UILabel ShieldLevel;
	public UILabel ShieldConsume;
	public CKButton Shield;
	public CKButton Award;
	public GameObject NoAward;
	public UILabel CutdownLabel;
	public CKButton Close;
	public UILabel Money;
	public UISprite PrincessSprite;
	public UISprite ShieldSprite;
	protected override void DoInit() {
		WeightLevel = base.transform.Find("Window/Weight/Level").GetComponent<UILabel>();
		WeightConsume = base.transform.Find("Window/Weight/Consume").GetComponent<UILabel>();
		// Each upgrade button is the sprite child of its Consume label, so clicks land on the cost
		// icon.
		Weight = base.transform.Find("Window/Weight/Consume/sprite").GetComponent<CKButton>();
		SpeedLevel = base.transform.Find("Window/Speed/Level").GetComponent<UILabel>();
		SpeedConsume = base.transform.Find("Window/Speed/Consume").GetComponent<UILabel>();
		Speed = base.transform.Find("Window/Speed/Consume/sprite").GetComponent<CKButton>();
		ShieldLevel = base.transform.Find("Window/Shield/Level").GetComponent<UILabel>();
		ShieldConsume = base.transform.Find("Window/Shield/Consume").GetComponent<UILabel>();
		Shield = base.transform.Find("Window/Shield/Consume/sprite").GetComponent<CKButton>();
		Award = base.transform.Find("Award").GetComponent<CKButton>();
		NoAward = base.transform.Find("NoAward").gameObject;
		// The countdown label sits under NoAward, so it is visible only while NoAward is active.
		CutdownLabel = base.transform.Find("NoAward/Label").GetComponent<UILabel>();
		Close = base.transform.Find("Close").GetComponent<CKButton>();
		Money = base.transform.Find("Money/Label").GetComponent<UILabel>();
		PrincessSprite = base.transform.Find("Princess/Sprite").GetComponent<UISprite>();
		// This path is the top-level "Shield" object, separate from the "Window/Shield" upgrade
		// row above.
		ShieldSprite = base.transform.Find("Shield/Sprite").GetComponent<UISprite>();
	}
}

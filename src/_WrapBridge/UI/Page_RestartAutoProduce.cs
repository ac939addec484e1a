/*
 * Looks up each child widget by its path under the page transform and stores it in a public field.
 * Page_Restart.DoInit therefore calls base.DoInit before it wires any click. If a path is missing,
 * Find returns null and the following GetComponent call throws.
 */
using UnityEngine;

public class Page_RestartAutoProduce : Window 
{
	public UILabel Score;

	public UILabel BestScore;

	public UILabel Money;

	public UILabel GameMoney;

	public CKButton Award;

	public CKButton Restart;

	public CKButton Return;

	public UILabel WeightLevel;

	public UILabel WeightConsume;

	public CKButton Weight;

	public UILabel SpeedLevel;

	public UILabel SpeedConsume;

	public CKButton Speed;

	public UILabel ShieldLevel;

	public UILabel ShieldConsume;

	public CKButton Shield;

	protected override void DoInit()
	{
		Score = transform.Find("Score").GetComponent<UILabel>();

		BestScore = transform.Find("BestScore").GetComponent<UILabel>();

		Money = transform.Find("Money/Label").GetComponent<UILabel>();

		GameMoney = transform.Find("GameMoney/Label").GetComponent<UILabel>();

		Award = transform.Find("Award").GetComponent<CKButton>();

		Restart = transform.Find("Restart").GetComponent<CKButton>();

		Return = transform.Find("Return").GetComponent<CKButton>();

		WeightLevel = transform.Find("Window/Weight/Level").GetComponent<UILabel>();

		WeightConsume = transform.Find("Window/Weight/Consume").GetComponent<UILabel>();

		// Each upgrade button is the sprite under its Consume label; Page_Restart swaps this
		// object's UISprite and toggles its BoxCollider.
		Weight = transform.Find("Window/Weight/Consume/sprite").GetComponent<CKButton>();

		SpeedLevel = transform.Find("Window/Speed/Level").GetComponent<UILabel>();

		SpeedConsume = transform.Find("Window/Speed/Consume").GetComponent<UILabel>();

		Speed = transform.Find("Window/Speed/Consume/sprite").GetComponent<CKButton>();

		ShieldLevel = transform.Find("Window/Shield/Level").GetComponent<UILabel>();

		ShieldConsume = transform.Find("Window/Shield/Consume").GetComponent<UILabel>();

		Shield = transform.Find("Window/Shield/Consume/sprite").GetComponent<CKButton>();
	}
}

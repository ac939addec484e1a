/*
 * Finds the revive page's two buttons and countdown label by child name, for Page_Revive to wire
 * after base.DoInit.
 */
using UnityEngine;

public class Page_ReviveAutoProduce : Window 
{
	public CKButton Countinue;

	public CKButton NoTanks;

	public UILabel Cutdown;

	protected override void DoInit()
	{
		Countinue = transform.Find("Countinue").GetComponent<CKButton>();

		NoTanks = transform.Find("NoTanks").GetComponent<CKButton>();

		Cutdown = transform.Find("Cutdown").GetComponent<UILabel>();
	}
}

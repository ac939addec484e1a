/*
 * Looks up the recharge page's Close and Ads buttons and five Money buttons as direct children of
 * the page root. Each child name must exist, or the GetComponent call on the null that Find
 * returns throws.
 */
using UnityEngine;

public class Page_ReChargeAutoProduce : Window {
	public CKButton Close;
	public CKButton Ads;
	public CKButton Money1;
	public CKButton Money2;
	public CKButton Money3;
	public CKButton Money4;
	public CKButton Money5;
	protected override void DoInit() {
		Close = base.transform.Find("Close").GetComponent<CKButton>();
		Ads = base.transform.Find("Ads").GetComponent<CKButton>();
		// Money1 to Money5 are found by child name.
		Money1 = base.transform.Find("Money1").GetComponent<CKButton>();
		Money2 = base.transform.Find("Money2").GetComponent<CKButton>();
		Money3 = base.transform.Find("Money3").GetComponent<CKButton>();
		Money4 = base.transform.Find("Money4").GetComponent<CKButton>();
		Money5 = base.transform.Find("Money5").GetComponent<CKButton>();
	}
}

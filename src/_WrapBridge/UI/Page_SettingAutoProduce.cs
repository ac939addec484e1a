/*
 * Caches the settings page's buttons and labels by child path. Sound and Shock resolve to the
 * Switch child, whose UISprite Page_Setting swaps.
 */
using UnityEngine;

public class Page_SettingAutoProduce : Window 
{
	public CKButton Sound;

	public CKButton Shock;

	public CKButton Rank;

	public CKButton Fb;

	public CKButton Extension;

	public UILabel IconLabel;

	public UILabel IconLabel2;

	public CKButton Close;

	public CKButton Ads;

	protected override void DoInit()
	{
		Sound = transform.Find("Sound/Switch").GetComponent<CKButton>();

		Shock = transform.Find("Shock/Switch").GetComponent<CKButton>();

		Rank = transform.Find("Rank").GetComponent<CKButton>();

		Fb = transform.Find("Fb").GetComponent<CKButton>();

		Extension = transform.Find("Extension").GetComponent<CKButton>();
        // Both labels sit under Extension, so turning Extension off in DoShow hides them too.
        IconLabel = transform.Find("Extension/Label").GetComponent<UILabel>();
        IconLabel2 = transform.Find("Extension/Label2").GetComponent<UILabel>();

        Close = transform.Find("Close").GetComponent<CKButton>();

		Ads = transform.Find("Ads").GetComponent<CKButton>();
	}
}

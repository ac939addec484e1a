/*
 * Looks up the pause page's DownLoad, Resume and Menu buttons by child name.
 */
using UnityEngine;

public class Page_PauseAutoProduce : Window {
	public CKButton DownLoad;
	public CKButton Resume;
	public CKButton Menu;
	protected override void DoInit() {
		DownLoad = base.transform.Find("DownLoad").GetComponent<CKButton>();
		Resume = base.transform.Find("Resume").GetComponent<CKButton>();
		Menu = base.transform.Find("Menu").GetComponent<CKButton>();
	}
}

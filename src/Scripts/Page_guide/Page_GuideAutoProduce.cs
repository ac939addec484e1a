/*
 * Looks up the guide window's child objects sp, sp2 and btn during init. Each sprite child also
 * carries the GuideComponent that lists its page names. Page_Guide calls this base DoInit before
 * wiring the button.
 */
using UnityEngine;

public class Page_GuideAutoProduce : Window {

    public UISprite sp;
    public GuideComponent guideCom;
    public UISprite sp2;
    public GuideComponent guideCom2;
    public CKButton btn;
    protected override void DoInit() {
        sp = transform.Find("sp").GetComponent<UISprite>();
        guideCom = transform.Find("sp").GetComponent<GuideComponent>();
        sp2 = transform.Find("sp2").GetComponent<UISprite>();
        guideCom2 = transform.Find("sp2").GetComponent<GuideComponent>();
        btn = transform.Find("btn").GetComponent<CKButton>();
    }
}

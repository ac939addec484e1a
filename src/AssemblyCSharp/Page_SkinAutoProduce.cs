/*
 * Binds the skin page's buttons, labels and containers by finding fixed child paths under the
 * window's transform. Page_Skin calls base.DoInit before wiring its handlers, so all of these
 * fields are set first.
 */
using UnityEngine;
using CyvaTec;

public class Page_SkinAutoProduce : Window
{

    public GameObject PrincessContainer;
    public CKButton PrincessBuy;
    public UILabel PrincessLabel;
    public GameObject PrincessSelect;
    public GameObject ShieldContainer;
    public CKButton ShieldBuy;
    public UILabel ShieldLabel;
    public GameObject ShieldSelect;
    public UILabel Money;
    public CKButton Close;
    public GameObject Princess;
    public CKButton PrincessItem1;
    public CKButton PrincessItem2;
    public CKButton PrincessItem3;
    public CKButton PrincessItem4;
    public CKButton PrincessItem5;
    public GameObject Shield;
    public CKButton ShieldItem1;
    public CKButton ShieldItem2;
    public CKButton ShieldItem3;
    public CKButton ShieldItem4;
    public CKButton ShieldItem5;
    public CKButton Award;
    public GameObject NoAward;
    public UILabel CutdownLabel;

    /// <summary>
    /// Each path must exist: a missing child makes Find return null and the following .gameObject
    /// or GetComponent call throw NullReferenceException.
    /// </summary>
    protected override void DoInit()
    {
        PrincessContainer = base.transform.Find("PrincessTitle/Container").gameObject;
        PrincessBuy = base.transform.Find("PrincessTitle/Buy").GetComponent<CKButton>();
        PrincessLabel = base.transform.Find("PrincessTitle/Buy/Label").GetComponent<UILabel>();
        PrincessSelect = base.transform.Find("PrincessTitle/Select").gameObject;
        ShieldContainer = base.transform.Find("ShieldTitle/Container").gameObject;
        ShieldBuy = base.transform.Find("ShieldTitle/Buy").GetComponent<CKButton>();
        ShieldLabel = base.transform.Find("ShieldTitle/Buy/Label").GetComponent<UILabel>();
        ShieldSelect = base.transform.Find("ShieldTitle/Select").gameObject;
        // Money is the Label itself. Page_Skin's GetComponentInChildren on it also checks the
        // object itself, so it resolves to this same label.
        Money = base.transform.Find("Money/Label").GetComponent<UILabel>();
        Close = base.transform.Find("Close").GetComponent<CKButton>();
        Princess = base.transform.Find("Princess").gameObject;
        PrincessItem1 = base.transform.Find("Princess/item1").GetComponent<CKButton>();
        PrincessItem2 = base.transform.Find("Princess/item2").GetComponent<CKButton>();
        PrincessItem3 = base.transform.Find("Princess/item3").GetComponent<CKButton>();
        PrincessItem4 = base.transform.Find("Princess/item4").GetComponent<CKButton>();
        PrincessItem5 = base.transform.Find("Princess/item5").GetComponent<CKButton>();
        Shield = base.transform.Find("Shield").gameObject;
        ShieldItem1 = base.transform.Find("Shield/item1").GetComponent<CKButton>();
        ShieldItem2 = base.transform.Find("Shield/item2").GetComponent<CKButton>();
        ShieldItem3 = base.transform.Find("Shield/item3").GetComponent<CKButton>();
        ShieldItem4 = base.transform.Find("Shield/item4").GetComponent<CKButton>();
        ShieldItem5 = base.transform.Find("Shield/item5").GetComponent<CKButton>();
        Award = base.transform.Find("Award").GetComponent<CKButton>();
        NoAward = base.transform.Find("NoAward").gameObject;
        // The countdown label sits under NoAward, so it is visible only while the NoAward panel is
        // active.
        CutdownLabel = base.transform.Find("NoAward/Label").GetComponent<UILabel>();
    }
}

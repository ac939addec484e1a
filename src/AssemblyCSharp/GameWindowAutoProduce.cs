/*
 * Caches references to this game window's child objects in public fields when the window
 * initialises through the DoInit override. Each object is found by a fixed slash-separated path
 * under the window's own transform, so the window's hierarchy must contain every listed path.
 */
using UnityEngine;

public class GameWindowAutoProduce : Window
{
    public ProtectedGame game;
    public Transform foodPool;
    public Zone zone;
    public UISprite ball_eff;
    public UISprite knight_icon;
    public UISprite knight_icon2;
    public UISprite knight_icon3;
    public Transform BG;
    public Transform playerRoot;
    public Transform effParent;
    public Transform tipEffParent;
    public GameObject top_tw;
    public UILabel lab_score;
    public UILabel hightScore;
    public UILabel lab_lvl;
    public CKButton btn_stop;
    public CKButton btn_money;
    public UILabel lab_money;
    public TweenPosition moneyTween;
    public UIProgressBar hpBar;
    public CutDown faceCd;
    public UISprite Foreground;
    public UILabel lab_hp;
    public UISprite icon;
    public UISprite icon_face;

    /// <summary>
    /// Transform.Find returns null for a path that is not present, and the GetComponent call
    /// chained on it then throws a NullReferenceException, so one renamed or moved child stops the
    /// whole initialisation partway through.
    /// </summary>
    protected override void DoInit()
    {
        game = base.transform.Find("game").GetComponent<ProtectedGame>();
        // GetComponent<Transform>() on a found transform gives back that same transform, so this
        // line and the BG, playerRoot, effParent and tipEffParent lines only check that the path
        // exists.
        foodPool = base.transform.Find("game/foodPool").GetComponent<Transform>();
        zone = base.transform.Find("game/zone").GetComponent<Zone>();
        ball_eff = base.transform.Find("game/knight/ball_eff").GetComponent<UISprite>();
        knight_icon = base.transform.Find("game/knight/icon").GetComponent<UISprite>();
        // The second and third knight icons come from the temp1 and temp2 objects, not from
        // knight, which holds only the first icon and the ball effect.
        knight_icon2 = base.transform.Find("game/temp1/icon").GetComponent<UISprite>();
        knight_icon3 = base.transform.Find("game/temp2/icon").GetComponent<UISprite>();
        BG = base.transform.Find("BG").GetComponent<Transform>();
        playerRoot = base.transform.Find("playerRoot").GetComponent<Transform>();
        effParent = base.transform.Find("effParent").GetComponent<Transform>();
        tipEffParent = base.transform.Find("tipEffParent").GetComponent<Transform>();
        // This keeps the GameObject of top itself rather than a component, while the other fields
        // here hold components.
        top_tw = base.transform.Find("top").gameObject;
        lab_score = base.transform.Find("top/score/Label").GetComponent<UILabel>();
        hightScore = base.transform.Find("top/hightScore").GetComponent<UILabel>();
        lab_lvl = base.transform.Find("top/lvl/Label").GetComponent<UILabel>();
        btn_stop = base.transform.Find("top/btn_stop").GetComponent<CKButton>();
        // The money button and lab_money share one object path, because the label is the Label
        // child of top/money.
        btn_money = base.transform.Find("top/money").GetComponent<CKButton>();
        lab_money = base.transform.Find("top/money/Label").GetComponent<UILabel>();
        moneyTween = base.transform.Find("top/moneyTween").GetComponent<TweenPosition>();
        hpBar = base.transform.Find("top/hp").GetComponent<UIProgressBar>();
        // hpBar and faceCd are two components on the same top/hp object, and the hp foreground,
        // label, icon and face are its children.
        faceCd = base.transform.Find("top/hp").GetComponent<CutDown>();
        Foreground = base.transform.Find("top/hp/Foreground").GetComponent<UISprite>();
        lab_hp = base.transform.Find("top/hp/Label").GetComponent<UILabel>();
        icon = base.transform.Find("top/hp/icon").GetComponent<UISprite>();
        icon_face = base.transform.Find("top/hp/face").GetComponent<UISprite>();
    }
}

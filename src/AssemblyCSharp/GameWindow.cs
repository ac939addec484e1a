/*
 * Runs the in-game HUD window. On first access it loads its prefab and attaches itself to it.
 * DoInit wires the game's score, money and level callbacks and the girl's HP changes to labels and
 * sprites, and pairs slide-in and slide-out tweens. DoShow borrows the background and girl objects
 * from Page_Main, plays the slide-in and starts the game. TweenOut plays the slide-out, and when
 * it finishes the window hides and Page_Main shows. The stop button or resuming the app stops the
 * game and shows either an ad or the pause page; GameCountinue resumes the game and brings the
 * banner back.
 */
using SA.Common.Pattern;
using UnityEngine;
using System.Collections.Generic;
using Funplus;

public class GameWindow : GameWindowAutoProduce
{
    static GameWindow _inst;
    List<UITweener> inTws;
    List<UITweener> outTws;
    public BownManager tipEffManager;
    string highScoreFormat = "{0}m";
    public const float faceTime = 0.5f;
    public BeProtectedGirl girl;
    UISpriteAnimation ball_effAni;
    public bool IsActiveClick;
    static string UIPath { get { return "GameWindow"; } }

    /// <summary>
    /// Lazily created: the first read loads the "GameWindow" prefab and adds this component to it,
    /// and later reads return the cached instance.
    /// </summary>
    public static GameWindow inst
    {
        get
        {
            if (_inst == null)
            {
                var _g = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = _g.AddComponent<GameWindow>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// Needs at least two tweeners: index 0 becomes the slide-in and index 1 the slide-out, and a
    /// shorter array throws IndexOutOfRangeException.
    /// </summary>
    void AddTweens(UITweener[] tws)
    {
        inTws.Add(tws[0]);
        outTws.Add(tws[1]);
    }

    protected override void DoInit()
    {
        // Each sound id is the enum's integer value turned into a string, and these sounds are
        // reloaded before base.DoInit runs.
        SingerObject<SoundManagerExtends>.inst.ReloadSound(string.Empty + (int)SoundClassify.SeType.HitFood);
        SingerObject<SoundManagerExtends>.inst.ReloadSound(string.Empty + (int)SoundClassify.SeType.Buff);
        SingerObject<SoundManagerExtends>.inst.ReloadSound(string.Empty + (int)SoundClassify.SeType.Money);
        base.DoInit();
        ball_effAni = ball_eff.gameObject.GetComponent<UISpriteAnimation>();
        tipEffManager = new BownManager();
        tipEffManager.Init(tipEffParent, 10);
        inTws = new List<UITweener>();
        outTws = new List<UITweener>();
        // The inTws[0] and outTws[0] used just below exist only after this call, in the order
        // GetComponents returns top_tw's TweenPositions.
        AddTweens(top_tw.GetComponents<TweenPosition>());

        // When the slide-in ends, the shared top object is hidden; TweenOut turns it on again
        // before sliding out.
        UtilsNGUI.SetTweenFinishEvent(inTws[0], _tw => { UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, false); });
        UtilsNGUI.SetTweenFinishEvent(outTws[0], _tw =>
        {
            Hide();
            Page_Main.inst.Show();
        });

        game.Init(Page_Main.inst.bgs, Page_Main.inst.girl);
        game.OnOver = () =>
        {
        };
        game.DoScoreChange = _s =>
        {
            UtilsNGUI.SetText(lab_score, game.score);
            // The high score label changes only while the live score beats the stored Score;
            // otherwise it keeps the value DoShow set.
            if (game.score > CacheDate.instance.Score)
            {
                UtilsNGUI.SetText(hightScore, string.Format(highScoreFormat, game.score));
            }
        };
        game.DoMoneyChange = _m => { UtilsNGUI.SetText(lab_money, game.money); };
        // For example, level 3 with LVMax 10 shows "3/10".
        game.DoLvlChange = _l => { UtilsNGUI.SetText(lab_lvl, _l + "/" + ProtectedEntry.gameSetting.LVMax); };

        btn_stop.OnClick = (GameObject go) =>
        {
            // The game is stopped only if it is running, but the stop page is shown either way.
            if (game.isGaming)
            {
                game.Stop();
            }
            IsActiveClick = true;
             ShowStopPage();
        };

        btn_money.OnClick = delegate { };

        FoodProductManager.inst.Init(foodPool, zone, game);
        girl = Page_Main.inst.girl;
        girl.OnHpChange += _hp =>
        {
            // The bar shows the share of HP lost. With hp 30 of 100 the value is 0.7, the label
            // reads "70/100", and 0.7*3 = 2.1 >= 2 picks the first foreground sprite and icon
            // "{roleId}_3".
            hpBar.value = 1 - (float)girl.hp / girl.maxHp;
            UtilsNGUI.SetText(lab_hp, string.Empty + (girl.maxHp - girl.hp) + "/" + girl.maxHp);
            if (hpBar.value * 3 >= 2)
            {
                UtilsNGUI.SetSprite(Foreground, "血条1");
                UtilsNGUI.SetSprite(icon, string.Format("{0}_3", girl.curRoleId));
            }
            else if (hpBar.value * 3 >= 1)
            {
                UtilsNGUI.SetSprite(Foreground, "血条2");
                UtilsNGUI.SetSprite(icon, string.Format("{0}_2", girl.curRoleId));
            }
            else
            {
                UtilsNGUI.SetSprite(Foreground, "血条3");
                UtilsNGUI.SetSprite(icon, string.Format("{0}_1", girl.curRoleId));
            }
        };

        moneyTween.to = btn_money.transform.localPosition;
        moneyTween.gameObject.SetActive(false);

        SingerObject<BownManager>.inst.Init(effParent, 0);
        // Hides the face again when faceCd runs out, so PlayHpDownFace shows it for faceTime
        // seconds.
        faceCd.OnTimeEnd = _cd => { UtilsGameObject.SetActive(icon_face, false); };
    }

    /// <summary>
    /// Uses the same thirds of hpBar.value as the HP handler to pick an "a" face sprite, so hpBar
    /// must already be updated for the current hp.
    /// </summary>
    public void PlayHpDownFace()
    {
        if (hpBar.value * 3 >= 2)
        {
            UtilsNGUI.SetSprite(icon_face, string.Format("{0}_3a", girl.curRoleId));
        }
        else if (hpBar.value * 3 >= 1)
        {
            UtilsNGUI.SetSprite(icon_face, string.Format("{0}_2a", girl.curRoleId));
        }
        else
        {
            UtilsNGUI.SetSprite(icon_face, string.Format("{0}_1a", girl.curRoleId));
        }
        UtilsGameObject.SetActive(icon_face, true);
        faceCd.StartCutDown(faceTime);
    }

    public void PlayMoneyTween(Vector3 pos, int money)
    {
        // Adds money to the game, which fires DoMoneyChange and updates the money label.
        game.AddMoney(money);
    }

    public void TweenOut()
    {
        // The top object is turned on and the in tweens are disabled before the out tweens play,
        // so a late slide-in finish can't hide the top object again.
        UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, true);
        UtilsNGUI.DisabledTweens(inTws);
        UtilsNGUI.PlayTweens(outTws);
        game.UnStart();
    }

    public void ShowSlowSpeedEff()
    {
        tipEffManager.GetBown(1, Vector3.zero);
    }

    public void ShowAddSpeedEff()
    {
        tipEffManager.GetBown(2, Vector3.zero);
    }

    public void ShowProtecedEff()
    {
        tipEffManager.GetBown(3, Vector3.zero);
    }

    protected override void DoShow()
    {
    // The background and girl are reparented from Page_Main, so these objects move between the two
    // windows rather than being duplicated.
    GameEvent.instance.NotifyPlay();
        UplTV_Main.instance.ShowBannerAds("cr_banner");
        Page_Main.inst.bgs.transform.SetParent(BG);
        girl.transform.SetParent(playerRoot);
        girl.transform.localPosition = Vector3.zero;
        // Out tweens are disabled first so their finish handler, which hides this window, can't
        // fire during the slide-in.
        UtilsNGUI.DisabledTweens(outTws);
        UtilsNGUI.PlayTweens(inTws);
        game.StartGame();
        UtilsNGUI.SetSprite(knight_icon, string.Empty + SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin));
        UtilsNGUI.SetSprite(knight_icon2, string.Empty+ SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin));
        UtilsNGUI.SetSprite(knight_icon3, string.Empty+SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin));

        UtilsGameObject.SetActive(icon_face, false);
        // Runs after StartGame so the first-time guide can stop the game that was just started.
        GuideLogic();
        UtilsNGUI.SetText(hightScore, string.Format(highScoreFormat, CacheDate.instance.Score));
        ball_eff.atlas = SingerObject<AssetsManager>.inst.Load<UIAtlas>("ProtectedBall/protectedBall_" + SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin), false);
        ball_effAni.RebuildSpriteList();
        UtilsNGUI.PlayAnimatiob(ball_effAni);
    }

    void GuideLogic()
    {
        // Runs only while GuideComponent.IsGuide is false, and it sets the flag, so later shows
        // skip the guide.
        if (!GuideComponent.IsGuide)
        {
            Page_Guide.inst.Show();
            GuideComponent.IsGuide = true;
            game.Stop();
        }

    }
    void OnApplicationPause(bool pause)
    {
        // Acts only while this window is showing and on top, and only when the app resumes and no
        // stop page has been raised yet.
        if (!SingerObject<WindowManager>.inst.IsWindowShowing<GameWindow>() || !isTop)
        {
            return;
        }
        if (!pause && !IsActiveClick)
        {

            IsActiveClick = true;
            game.Stop();
            ShowStopPage();
        }
    }
    void ShowStopPage()
    {
        // The banner is hidden on both paths. If ad "5" is ready it is shown; otherwise the pause
        // page opens.
        if (AlgorAdsMain.instance.HasReadyAlgor("5"))
        {
            UplTV_Main.instance.HideBannerAds();
            AlgorAdsMain.instance.AlgorShowADWithStyle("5", 1);
        }
        else
        {
            UplTV_Main.instance.HideBannerAds();
            Page_Pause.inst.Show();
        }
    }
    public void GameCountinue()
    {
        // The game continues at once, and the banner comes back after a one-second delay.
        StartCoroutine(waitIE());
        game.Continue();
    }
    System.Collections.IEnumerator waitIE()
    {
        yield return new WaitForSeconds(1f);
        UplTV_Main.instance.ShowBannerAds("cr_banner");
    }
    /// <summary>
    /// Loads the prefab with false; the returned object isn't kept.
    /// </summary>
    public static void ReloadWindow()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {

    }
}

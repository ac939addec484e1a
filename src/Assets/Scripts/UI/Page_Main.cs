/*
 * Runs the main menu: a page created on first use that links to the skin, setting and level pages
 * and animates itself in and out. inTws and outTws hold paired TweenPosition entries from Logo,
 * left_parent and right_parent. DoShow disables the out set and plays the in set. TweenOut,
 * started by tapping the background, does the reverse, and when Logo's out tween finishes the page
 * hides and GameWindow shows. The money label is refreshed on every show and on each MoneyManager
 * change event.
 */
using UnityEngine;
using System.Collections.Generic;

public class Page_Main : Page_MainAutoProduce {
	private static Page_Main _inst;
	private List<UITweener> inTws;
	private List<UITweener> outTws;
	public static Page_Main inst 
	{
		
		get
		{
			if(_inst == null)
			{
                GameObject root = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_ : true);
				_inst = root.AddComponent<Page_Main> ();
                

            }
			
			return _inst;
		}
	}
	
	private static string UIPath
	{
		get
		{
			return "Page_Main";
		}
	}

	/// <summary>
	/// Each object needs at least two TweenPosition components: the first is taken as its in tween
	/// and the second as its out tween. With fewer than two, tws[1] throws.
	/// </summary>
	private void AddTweens(UITweener[] tws)
	{
		inTws.Add(tws[0]);
		outTws.Add(tws[1]);
	}
	protected override void DoInit()
	{
		base.DoInit();
        // The lists are created after base.DoInit because Logo, left_parent and right_parent are
        // found there.
        inTws = new List<UITweener>();
		outTws = new List<UITweener>();

		AddTweens(Logo.GetComponents<TweenPosition>());
		AddTweens(left_parent.GetComponents<TweenPosition>());
		AddTweens(right_parent.GetComponents<TweenPosition>());

		// Finish callbacks go only on Logo's pair, at index 0. When its in tween ends, topGo is
		// deactivated; DoShow and TweenOut turn topGo on while tweens play.
		UtilsNGUI.SetTweenFinishEvent(inTws[0], (UITweener _tw ) => {
			UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, false);
		});

		// When Logo's out tween ends, the page moves into the game window.
		UtilsNGUI.SetTweenFinishEvent( outTws[0] , (UITweener _tw )  =>  {
			Hide();
			GameWindow.inst.Show();
		});

		
		Extension.OnClick = delegate(GameObject go)
        {
            // ajo is whichever value the OnPlay handler below stored last.
            AlgorAdsMain.instance.CallIconClick(AlgorAdsMain.instance.ajo);
        };

		BG.OnClick = delegate (GameObject go) {
			TweenOut ();
		};
        Skin.OnClick = delegate(GameObject go)
        {
            Page_Skin.inst.Show();
            Hide();
        };

        Setting.OnClick = delegate(GameObject go)
        {
            Page_Setting.inst.Show();
            Hide();
        };

        Level.OnClick = delegate(GameObject go)
        {
            Page_Level.inst.Show();
            Hide();
        };

        Mark.OnClick = delegate(GameObject go)
        {
        };
        SingerObject<MoneyManager>.inst.OnMoneyChange += OnMoneyChange;

        bgs.Reset();
        GameWindow.ReloadWindow();
        // instantiate_ false preloads these prefabs without creating objects.
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown0", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown1", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown2", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown3", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown11", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown12", instantiate_: false);
        SingerObject<AssetsManager>.inst.Load<GameObject>("Bowns/bown13", instantiate_: false);
        // Each time an icon ad plays, its object is stored in ajo for the Extension click, and its
        // title and call-to-action text fill the two labels.
        AlgorAdsMain.instance.iconAdC.OnPlay += (_ajo  =>
        {
            AlgorAdsMain.instance.ajo = _ajo ;
            IconLabel.text = AlgorAdsMain.instance.GetIconTitle(AlgorAdsMain.instance.ajo);
            IconLabel2.text = AlgorAdsMain.instance.GetIconCTAText(AlgorAdsMain.instance.ajo);

        }); 
	}



	public void TweenOut () {

		// In tweens are disabled before the out tweens play, so the two sets do not move the same
		// objects at once.
		UtilsGameObject.SetActive (SingerObject<WindowTransformManager>.inst.topGo, true);
		UtilsNGUI.DisabledTweens ( inTws );
		UtilsNGUI.PlayTweens ( outTws );

	}
	

    void OnMoneyChange(MoneyManager.MoneyType mt, int value)
    {
        SetText(Money, SingerObject<MoneyManager>.inst.GetMoney(MoneyManager.MoneyType.Money1));
    }

	protected override void DoShow()
	{
		// DoShow runs on every show, so these two calls repeat each time the page appears.
		GooglePlayManager.Init ();
		GameEvent.instance.NotifyMainPage ();

        UplTV_Main.instance.HideBannerAds();

        SetText(Money , SingerObject<MoneyManager>.inst.GetMoney(MoneyManager.MoneyType.Money1));
        

        // When isSign is set, the sign page slides in from left to right and a login is started.
        if (CacheDate.instance.isSign)
        {
            SingerObject<WindowTransformManager>.inst.PlayTransform(Page_Sign.inst, null, WindowTransformManager.TransformType.LeftToRight);
            SingerObject<LoginManager>.inst.Login();
        }


        UtilsNGUI.DisabledTweens(outTws);
		UtilsGameObject.SetActive (SingerObject<WindowTransformManager>.inst.topGo, true);
		UtilsNGUI.PlayTweens ( inTws );


        // The background and player are re-parented under this page on every show and given the
        // current speed from LevelManager.
        bgs.transform.SetParent(BG.transform);
        girl.transform.SetParent(playerRoot);
        bgs.ChangeSpeed(SingerObject<LevelManager>.inst.GetCurSpeed());
        girl.PlayRun(SingerObject<LevelManager>.inst.GetCurSpeed());

        // The Extension button is visible only while an icon ad is ready.
        if (AlgorAdsMain.instance.HasReadyIcon())
        {
            Extension.gameObject.SetActive(true);
        }
        else
        {
            Extension.gameObject.SetActive(false);
        }
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_: false);
    }
    protected override void DoTop()
    {
        base.DoTop();
        
    }

    /// <summary>
    /// The pause key does nothing on the main page.
    /// </summary>
    public override void DoPauseKey() { }

    /// <summary>
    /// Hiding the page shows the banner, and DoShow hides it again when the page returns.
    /// </summary>
    protected override void DoHide() {
        UplTV_Main.instance.ShowBannerAds("cr_banner");
        base.DoHide();
    }
}

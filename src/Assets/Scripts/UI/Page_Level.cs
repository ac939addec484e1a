/*
 * Runs the upgrade screen, where Money1 coins buy weight, speed and shield levels and a button
 * starts a rewarded video. The inst property loads and instantiates the page prefab on first use
 * and attaches this component. DoInit wires the buttons once the base class has found the widgets,
 * and DoShow redraws levels, costs and button states from CacheDate. Each successful upgrade calls
 * DoShow again, so prices and enabled states follow the new level. The award button shares state
 * with AwardCutDown: a click starts the countdown, and AwardCallBack brings the button back when
 * the countdown ends.
 */
using UnityEngine;

public class Page_Level : Page_LevelAutoProduce {
	private static Page_Level _inst;
    /// <summary>
    /// These initializers run when AddComponent creates the component and read list entries 0, 1
    /// and 2, so UpgradeSettingList.inst.list must already hold at least three settings by then.
    /// </summary>
    public UpgradeSetting weightSetting= UpgradeSettingList.inst.list[0];
    public UpgradeSetting speedSetting= UpgradeSettingList.inst.list[1];
    public UpgradeSetting shieldSetting= UpgradeSettingList.inst.list[2];
    public static Page_Level inst {
        get {
            if (_inst == null) {
                // Load with instantiate_ true creates the page object. The component is then
                // cached in _inst, so later reads reuse the same page instead of loading it again.
                GameObject root = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_: true);
                _inst = root.AddComponent<Page_Level>();
            }
            return _inst;
        }
    }

	private static string UIPath {
		get {
            return "Page_Level";
		}
	}
    protected override void DoInit()
    {
        // This must come first because base.DoInit fills Close, Award, Weight and the other fields
        // used below, which are still null before it runs.
        base.DoInit();
        // The countdown writes its text into CutdownLabel and calls AwardCallBack when it runs
        // out.
        AwardCutDown.inst.txtList.Add(CutdownLabel);
        AwardCutDown.inst .OnTimeEnd +=AwardCallBack;
        Close.OnClick = delegate(GameObject go) {
            Page_Main.inst.Show();
            Hide();
        };
        Award.OnClick = delegate(GameObject go)
        {
            // The ad type is written to CacheDate before ShowRewardedVideo is called, so it is
            // already set when the video request starts.
            NoAward.SetActive(true);
            Award.gameObject.SetActive(false);
            AwardCutDown.inst.Play();
            CacheDate.instance.adsType = CacheDate.AdsType.MoneyLevel;
            UplTV_Main.instance.ShowRewardedVideo("cr_50coins");
        };
        Weight.OnClick = delegate(GameObject go)
        {
            // A click does nothing once the level reaches lVLimits. In test mode, || skips
            // UseMoney, so the upgrade is free. Otherwise the level rises only if UseMoney returns
            // true. Cost is (level - (int)initialValue) * incCoins + coins; for example, with
            // initialValue 1, incCoins 10, coins 50 and level 3, the cost is (3 - 1) * 10 + 50 =
            // 70.
            if (CacheDate.instance .Weight <weightSetting.lVLimits )
            {
                if (ProtectedEntry.inst.IsTest||SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Weight- (int)weightSetting.initialValue) * weightSetting.incCoins + weightSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    CacheDate.instance.WeightUp();
                    LevelEffect.instance.Play();
                    // The redraw shows the new level, the next price and whether the remaining
                    // coins still cover it.
                    DoShow();
                }
            }
           
         };
        Speed.OnClick = delegate(GameObject go)
        {
            // Same cap, test-mode bypass and cost formula as weight, using speedSetting.
            if (CacheDate.instance.Speed  < speedSetting.lVLimits)
            {
                if (ProtectedEntry.inst.IsTest||SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Speed- (int)speedSetting.initialValue) * speedSetting.incCoins + speedSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    CacheDate.instance.SpeedUp();
                    LevelEffect.instance.Play();
                    DoShow();
                }
            }
            
        };
        Shield.OnClick = delegate(GameObject go)
        {
            // Same cap, test-mode bypass and cost formula as weight, using shieldSetting.
            if (CacheDate.instance.Shield < shieldSetting.lVLimits)
            {
                if (ProtectedEntry.inst.IsTest|| SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Shield- (int)shieldSetting.initialValue) * shieldSetting.incCoins + shieldSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    
                    CacheDate.instance.ShieldUp();

                    LevelEffect.instance.Play();

                    DoShow();
                }
            }


        };
    }

    protected override void DoShow()
    {
        // isCD decides which panel shows, so a page reopened during a running countdown keeps the
        // award button hidden.
        if (AwardCutDown.inst.isCD)
        {
            NoAward.SetActive(true);
            Award.gameObject.SetActive(false);
        }
        else
        {
            NoAward.SetActive(false);
            Award.gameObject.SetActive(true);
        }
        

        // The princess sprite name is the skin id plus one followed by "_1" (id 2 gives "3_1").
        // The shield sprite name uses the id unchanged (id 2 gives "2").
        SetSprite(PrincessSprite,(SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate .instance .PrincessSkin)+1).ToString()+"_1");
        SetSprite(ShieldSprite, SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin)+"");
        SetText(Money.GetComponentInChildren<UILabel>(), SingerObject<MoneyManager>.inst.GetMoney(MoneyManager.MoneyType.Money1));
        // Each stat has three cases. Below the cap and affordable, it shows "up" with the collider
        // on. Below the cap but unaffordable, it shows "upNot" with the collider off. At the cap,
        // both labels read "Max". In test mode the collider is never turned off, so it keeps its
        // previous state.
        if (CacheDate.instance.Weight <weightSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Weight - (int)weightSetting.initialValue) * weightSetting.incCoins + weightSetting.coins, MoneyManager.MoneyType.Money1))
            {
                SetSprite(Weight.gameObject.GetComponent<UISprite>(),"up");
                Weight.gameObject.GetComponent<BoxCollider>().enabled =true;
            }
            else
            {
                SetSprite(Weight.gameObject.GetComponent<UISprite>(), "upNot");
                if (!ProtectedEntry.inst.IsTest)
                {
                    Weight.gameObject.GetComponent<BoxCollider>().enabled =false;
                }
                
            }
            SetText(WeightLevel,CacheDate .instance .Weight);
            // The cost label uses the same formula as the click handler, so the shown price equals
            // the amount UseMoney is asked to take.
            SetText(WeightConsume,(CacheDate .instance .Weight-(int )weightSetting.initialValue) * weightSetting.incCoins + weightSetting.coins);
        }
        else
        {
            SetText(WeightLevel, "Max");
            SetText(WeightConsume, "Max");
            SetSprite(Weight.gameObject.GetComponent<UISprite>(), "upNot");
            if (!ProtectedEntry.inst.IsTest)
            {
                Weight.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        // Speed follows the weight pattern with speedSetting.
        if (CacheDate.instance.Speed <speedSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Speed - (int)speedSetting.initialValue) * speedSetting.incCoins + speedSetting.coins, MoneyManager.MoneyType.Money1))
            {
                SetSprite(Speed.gameObject.GetComponent<UISprite>(), "up");
                Speed.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                SetSprite(Speed.gameObject.GetComponent<UISprite>(), "upNot");
                if (!ProtectedEntry.inst.IsTest)
                {
                    Speed.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            SetText(SpeedLevel, CacheDate.instance.Speed);
            SetText(SpeedConsume,( CacheDate.instance.Speed- (int)speedSetting.initialValue) * speedSetting.incCoins + speedSetting.coins);
        }
        else
        {
            SetText(SpeedLevel, "Max");
            SetText(SpeedConsume, "Max");
            SetSprite(Speed.gameObject.GetComponent<UISprite>(), "upNot");
            if (!ProtectedEntry.inst.IsTest)
            {
                Speed.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        // Shield follows the weight pattern with shieldSetting.
        if (CacheDate.instance.Shield <shieldSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Shield - (int)shieldSetting.initialValue) * shieldSetting.incCoins + shieldSetting.coins, MoneyManager.MoneyType.Money1))
            {
                SetSprite(Shield.gameObject.GetComponent<UISprite>(), "up");
                Shield.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                SetSprite(Shield.gameObject.GetComponent<UISprite>(), "upNot");
                if (!ProtectedEntry.inst.IsTest)
                {
                    Shield.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            SetText(ShieldLevel, CacheDate.instance.Shield);
            SetText(ShieldConsume, (CacheDate.instance.Shield- (int)shieldSetting.initialValue) * shieldSetting.incCoins + shieldSetting.coins);
        }
        else
        {
            SetText(ShieldLevel,"Max");
            SetText(ShieldConsume,"Max");
            SetSprite(Shield.gameObject.GetComponent<UISprite>(), "upNot");
            if (!ProtectedEntry.inst.IsTest)
            {
                Shield.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        
    }

    protected override void ReLoad()
    {
        // instantiate_ false loads the prefab without creating a new page object.
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_: false);
    }
    public void CallBack()
    {
        // DoShow runs after the 50 coins are added, so the money label and upgrade buttons reflect
        // the new balance.
        SingerObject<MoneyManager>.inst.AddMoney(50,MoneyManager.MoneyType.Money1);
        DoShow();
    }
    public override void DoPauseKey()
    {
        // The pause key does the same as the Close button.
        Page_Main.inst.Show();
        Hide();
    }
    public void AwardCallBack( CutDown cd)
    {
        // Runs when the countdown ends. Clearing isCD makes later DoShow calls show the award
        // button instead of the countdown panel.
        Award.gameObject.SetActive(true);
        NoAward.SetActive(false);
        AwardCutDown.inst.isCD = false;

    }
}

/*
 * Drives the post-round screen. It shows the score, best score and coin totals, and lets the
 * player spend Money1 coins on three upgrades, restart, leave, or watch a rewarded video for bonus
 * coins. DoInit wires the buttons. DoShow rebuilds each upgrade row's price, level text and button
 * state from CacheDate and the UpgradeSetting entries. Every successful purchase calls DoShow
 * again so the rows follow the new balance. The isAds flag links the Award click, the Award sprite
 * and CallBack, and the exit paths reset it to true.
 */
using UnityEngine;


public class Page_Restart : Page_RestartAutoProduce
{
    # region Singleton
    static Page_Restart _inst;
    private static string UIPath
    {
        get
        {
            return "Page_Restart";
        }
    }
    /// <summary>
    /// The first access loads the Page_Restart asset and adds this component to it. Later accesses
    /// return the cached component; Unity's null check also treats a destroyed component as null,
    /// so the asset is loaded again after that.
    /// </summary>
    public static Page_Restart inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = obj.AddComponent<Page_Restart>();
            }
            return _inst;
        }
    }
    #endregion

    /// <summary>
    /// Settings are picked by position: entry 0 for weight, 1 for speed, 2 for shield. They are
    /// read when the component is created, so the list must already hold three entries by then.
    /// </summary>
    public UpgradeSetting weightSetting = UpgradeSettingList.inst.list[0];
    public UpgradeSetting speedSetting = UpgradeSettingList.inst.list[1];
    public UpgradeSetting shieldSetting = UpgradeSettingList.inst.list[2];

    /// <summary>
    /// True while the double-money video can still be offered; CallBack clears it, and Return,
    /// Restart and DoPauseKey set it back.
    /// </summary>
    public bool isAds = true;

    protected override void DoInit()
    {
        base.DoInit();
        Return.OnClick = (go) =>
        {
            Hide();
            GameWindow.inst.TweenOut();
            isAds = true;
        };
        Restart.OnClick = (go) =>
        {
            isAds = true;
            GameWindow.inst.game.RestartGame();
            Hide();
        };
        // Award only requests the video after storing DoubleMoney in CacheDate.adsType. Once
        // CallBack clears isAds, the click does nothing.
        Award.OnClick = (go) =>
        {
            if (isAds)
            {
                CacheDate.instance.adsType = CacheDate.AdsType.DoubleMoney;
                UplTV_Main.instance.ShowRewardedVideo("cr_double");
            }
        };
        // Below the cap, an upgrade costs (level - (int)initialValue) * incCoins + coins. For
        // example, level 3, initialValue 1, incCoins 50 and coins 100 give 2*50+100 = 200. In test
        // mode no coins are charged; otherwise the level rises only if UseMoney accepts the
        // charge. Speed and shield below follow the same rule.
        Weight.OnClick = (go) =>
        {
            if (CacheDate.instance.Weight < weightSetting.lVLimits)
            {
                if (ProtectedEntry.inst.IsTest || SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Weight - (int)(weightSetting.initialValue)) * weightSetting.incCoins + weightSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    CacheDate.instance.WeightUp();
                    DoShow();
                }
            }
        };
        Speed.OnClick = (go) =>
        {
            if (CacheDate.instance.Speed < speedSetting.lVLimits)
            {
                if (ProtectedEntry.inst.IsTest || SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Speed - (int)(speedSetting.initialValue)) * speedSetting.incCoins + speedSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    CacheDate.instance.SpeedUp();
                    DoShow();
                }
            }
        };
        Shield.OnClick = (go) =>
        {
            if (CacheDate.instance.Shield < shieldSetting.lVLimits)
            {
                if (ProtectedEntry.inst.IsTest || SingerObject<MoneyManager>.inst.UseMoney((CacheDate.instance.Shield - (int)(shieldSetting.initialValue)) * shieldSetting.incCoins + shieldSetting.coins, MoneyManager.MoneyType.Money1))
                {
                    CacheDate.instance.ShieldUp();
                    DoShow();
                }
            }
        };
    }

    /// <summary>
    /// Each row shows "up" with a live collider when the balance covers the price, otherwise
    /// "upNot" with the collider off. At the cap, both labels read "Max". In test mode colliders
    /// are never turned off, so such buttons stay clickable.
    /// </summary>
    protected override void DoShow()
    {
        SetText(Money.GetComponentInChildren<UILabel>(), SingerObject<MoneyManager>.inst.GetMoney(MoneyManager.MoneyType.Money1));
        SetSprite(Award.gameObject.GetComponent<UISprite>(), isAds ? "ads1" : "ads2");
        if (CacheDate.instance.Weight < weightSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Weight - (int)(weightSetting.initialValue)) * weightSetting.incCoins + weightSetting.coins, MoneyManager.MoneyType.Money1))
            {
                SetSprite(Weight.gameObject.GetComponent<UISprite>(), "up");
                Weight.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                SetSprite(Weight.gameObject.GetComponent<UISprite>(), "upNot");
                if (!ProtectedEntry.inst.IsTest)
                {
                    Weight.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            SetText(WeightLevel, CacheDate.instance.Weight);
            SetText(WeightConsume, (CacheDate.instance.Weight - (int)(weightSetting.initialValue)) * weightSetting.incCoins + weightSetting.coins);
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
        if (CacheDate.instance.Speed < speedSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Speed - (int)(speedSetting.initialValue)) * speedSetting.incCoins + speedSetting.coins, MoneyManager.MoneyType.Money1))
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
            SetText(SpeedConsume, (CacheDate.instance.Speed - (int)(speedSetting.initialValue)) * speedSetting.incCoins + speedSetting.coins);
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
        if (CacheDate.instance.Shield < shieldSetting.lVLimits)
        {
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney((CacheDate.instance.Shield - (int)(shieldSetting.initialValue)) * shieldSetting.incCoins + shieldSetting.coins, MoneyManager.MoneyType.Money1))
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
            SetText(ShieldConsume, (CacheDate.instance.Shield - (int)(shieldSetting.initialValue)) * shieldSetting.incCoins + shieldSetting.coins);
        }
        else
        {
            SetText(ShieldLevel, "Max");
            SetText(ShieldConsume, "Max");
            SetSprite(Shield.gameObject.GetComponent<UISprite>(), "upNot");
            if (!ProtectedEntry.inst.IsTest)
            {
                Shield.gameObject.GetComponent<BoxCollider>().enabled = false;
            }

        }
    }

    /// <summary>
    /// Runs each time the page becomes active. If this round beat the stored best, the new best is
    /// saved and posted to the leaderboard before the labels are written.
    /// </summary>
    private void OnEnable()
    {
        SingerObject<ShakeManager>.inst.Shake();
        if (GameWindow.inst.game.score > CacheDate.instance.Score)
        {
            CacheDate.instance.Score = GameWindow.inst.game.score;
            GooglePlayManager.PostScore(GameWindow.inst.game.score,"LEADERBOARD_ID_PLACEHOLDER");
        }
        SetText(BestScore, CacheDate.instance.Score.ToString());
        SetText(Score, GameWindow.inst.game.score.ToString());

        SetText(GameMoney, GameWindow.inst.game.money.ToString());
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    /// <summary>
    /// Back key transitions left-to-right to the main page, hides this page and the game window in
    /// the callbacks, and resets isAds for the next round.
    /// </summary>
    public override void DoPauseKey()
    {
        SingerObject<WindowTransformManager>.inst.PlayTransform(Page_Main.inst, () =>
        {
            Hide();
        }, WindowTransformManager.TransformType.LeftToRight);

        Page_Main.inst.ShowByTransform(() =>
        {
            GameWindow.inst.Hide();
            Hide();
        }, WindowTransformManager.TransformType.LeftToRight);
        isAds = true;
    }
    
    /// <summary>
    /// Credits the round's coins to Money1 and clears isAds, so Award shows "ads2" and ignores
    /// clicks; DoShow then redraws the affordability of each upgrade.
    /// </summary>
    public void CallBack()
    {
        SingerObject<MoneyManager>.inst.AddMoney(GameWindow.inst.game.money, MoneyManager.MoneyType.Money1);
        isAds = false;
        DoShow();
    } 
}

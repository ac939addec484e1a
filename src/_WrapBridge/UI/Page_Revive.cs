/*
 * Drives the revive page. Countinue requests a rewarded respawn video. NoTanks, or the end of the
 * ReviveCutDown timer, moves on to the restart page with a left-to-right transition and hides this
 * page. Both decline paths share a counter that shows an interstitial on every third decline. The
 * parameterless CallBack revives the game and hides the page.
 */
using UnityEngine;


#region 自动生成
public class Page_Revive : Page_ReviveAutoProduce
{
    # region Singleton
    static Page_Revive _inst;
    private static string UIPath
    {
        get
        {
            return "Page_Revive";
        }
    }
    public static Page_Revive inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = obj.AddComponent<Page_Revive>();
            }
            return _inst;
        }
    }
    #endregion
    /// <summary>
    /// Counts declines since the last interstitial: the third decline reaches 3, shows the ad and
    /// resets the count to 0.
    /// </summary>
    int RestartCount;
    protected override void DoInit()
    {
        base.DoInit();
        // The method group binds to the CallBack(CutDown) overload, the one that matches
        // OnTimeEnd.
        ReviveCutDown.inst.OnTimeEnd = CallBack;
        Countinue.OnClick = (go) =>
        {
            CacheDate.instance.adsType = CacheDate.AdsType.Respawn;
            UplTV_Main.instance.ShowRewardedVideo("cr_respawn");

        };
        NoTanks.OnClick = (go) =>
        {
            RestartCount++;
            if (RestartCount >= 3)
            {
                UplTV_Main.instance.ShowIntersitialAds("cr_chaping");
                RestartCount = 0;
            }
            Page_Restart.inst.Show();
            SingerObject<WindowTransformManager>.inst.PlayTransform(Page_Restart.inst, () =>
            {
                Hide();
            }, WindowTransformManager.TransformType.LeftToRight);
        };
    }

    void CallBack(CutDown cd)
    {
        // The timer can end while this page is hidden; this check keeps that case from opening the
        // restart page.
        if (isActiveAndEnabled)
        {
            RestartCount++;
            if (RestartCount >= 3)
            {
                UplTV_Main.instance.ShowIntersitialAds("cr_chaping");
                RestartCount = 0;
            }
            Page_Restart.inst.Show();
            SingerObject<WindowTransformManager>.inst.PlayTransform(Page_Restart.inst, () =>
            {
                Hide();
            }, WindowTransformManager.TransformType.LeftToRight);
        }
    }

    protected override void DoShow()
    {
        // Starts at 6, the same count ReviveCutDown begins from.
        SetText(Cutdown, 6);
    }

	protected override void ReLoad()
	{
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}

    public override void DoPauseKey()
    { }

    public void CallBack()
    {
        GameWindow.inst.game.Revive();
        Hide();
    }


}
#endregion

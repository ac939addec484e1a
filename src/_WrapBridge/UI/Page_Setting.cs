/*
 * Drives the settings page. The sound and shake switches flip their manager flags and mirror them
 * in "on"/"off" sprites. Other buttons open the leaderboard, share to Facebook or return to the
 * main page. DoShow re-syncs both sprites and shows Extension only when an icon ad is ready. The
 * icon ad's OnPlay event stores the played ad object and writes its title and call-to-action text,
 * and clicking Extension passes that stored object back.
 */
using UnityEngine;

#region 自动生成
public class Page_Setting : Page_SettingAutoProduce
{
    #region Singleton
    static Page_Setting _inst;
    private static string UIPath
    {
        get
        {
            return "Page_Setting";
        }
    }
    public static Page_Setting inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = obj.AddComponent<Page_Setting>();
            }
            return _inst;
        }
    }
    #endregion
    protected override void DoInit()
    {
        base.DoInit();
        Sound.OnClick = (go) =>
        {
            // Flips the flag and then draws the sprite from its new value, so the switch matches
            // what the manager holds.
            SingerMonoObject<SoundManager>.inst.IsOpenSe = SingerMonoObject<SoundManager>.inst.IsOpenSe ? false : true;
            SetSprite(Sound.gameObject.GetComponent<UISprite>(), SingerMonoObject<SoundManager>.inst.IsOpenSe ? "on" : "off");
        };
        Shock.OnClick = (go) =>
        {
            SingerObject<ShakeManager>.inst.IsOpenShake = SingerObject<ShakeManager>.inst.IsOpenShake ? false : true;
            SetSprite(Shock.gameObject.GetComponent<UISprite>(), SingerObject<ShakeManager>.inst.IsOpenShake ? "on" : "off");
        };
        Rank.OnClick = (go) =>
        {
            GooglePlayManager.ShowLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
        };

        Fb.OnClick = (go) =>
        {
            FB_Manager.instance.ShareFaceBook();

        };

        Close.OnClick = (go) =>
        {
            Page_Main.inst.Show();
            Hide();
        };
        Extension.OnClick = (go) =>
        {
            AlgorAdsMain.instance.CallIconClick(AlgorAdsMain.instance.ajo);
        };

        // Subscribed inside DoInit, so each DoInit call adds one more handler.
        AlgorAdsMain.instance.iconAdC.OnPlay += (_ajo) =>
        {
			AlgorAdsMain.instance.ajo = _ajo;
			IconLabel.text = AlgorAdsMain.instance.GetIconTitle(AlgorAdsMain.instance.ajo);
            IconLabel2.text = AlgorAdsMain.instance.GetIconCTAText(AlgorAdsMain.instance.ajo);
        };
        
    }

    protected override void DoShow()
    {
        SetSprite(Sound.gameObject.GetComponent<UISprite>(), SingerMonoObject<SoundManager>.inst.IsOpenSe ? "on" : "off");
        SetSprite(Shock.gameObject.GetComponent<UISprite>(), SingerObject<ShakeManager>.inst.IsOpenShake ? "on" : "off");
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
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}

    public override void DoPauseKey()
    {
        Page_Main.inst.Show();
        Hide();
    }
}
#endregion

/*
 * Runs the pause menu as a page created on first use. Menu clears GameWindow's IsActiveClick,
 * hides this page and starts GameWindow's tween out. Resume and the pause key both continue the
 * game and hide the page, but only Resume also shows the banner.
 */
using UnityEngine;

public class Page_Pause : Page_PauseAutoProduce {
	private static Page_Pause _inst;
	public static Page_Pause inst {
		get {
			if (_inst == null) {
                GameObject root = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_ : true);
				_inst = root.AddComponent<Page_Pause>();
			}
			return _inst;
		}
	}

	private static string UIPath {
		get {
			return "Page_Pause";
		}
	}
    protected override void DoInit()
    {
        base.DoInit();
        Menu.OnClick = delegate(GameObject go)
        {
            // IsActiveClick is cleared before the page hides and GameWindow's tween starts.
            GameWindow.inst.IsActiveClick = false;
            Hide();
            GameWindow.inst.TweenOut();
        };
        Resume.OnClick = delegate(GameObject go)
        {
            GameWindow.inst.GameCountinue();
            UplTV_Main.instance.ShowBannerAds("cr_banner");
            Hide();

        };

    }

    /// <summary>
    /// Nothing is refreshed when the page is shown.
    /// </summary>
    protected override void DoShow()
    {
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_: false);
    }
    public override void DoPauseKey()
    {

        GameWindow.inst.GameCountinue();
        Hide();
    }
}

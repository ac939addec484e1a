/*
 * Runs the recharge page as a page created on first use. DoInit only finds the widgets and
 * attaches no handlers, and DoShow does nothing, so the buttons have no click behavior set here.
 */
using UnityEngine;

public class Page_ReCharge : Page_ReChargeAutoProduce {
	private static Page_ReCharge _inst;
	public static Page_ReCharge inst {
		get {
			if (_inst == null) {
                GameObject root = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_ : true);
				_inst = root.AddComponent<Page_ReCharge>();
			}
			return _inst;
		}
	}

	private static string UIPath {
		get {
			return "Page_ReCharge";
		}
	}
    protected override void DoInit()
    {
        base.DoInit();
    }

    protected override void DoShow()
    {
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, instantiate_: false);
    }
}

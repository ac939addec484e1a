/*
 * Shows the guide as a sequence of pages. Each click or pause key moves both sprites to the next
 * name in their GuideComponent lists, and passing the last page hides the window, which resumes
 * the game. The window is created on first use by loading the Page_Guide prefab and attaching this
 * component to it.
 */
using UnityEngine;

public class Page_Guide : Page_GuideAutoProduce {
    private static Page_Guide _inst;

    private static string UIPath {
        get { return "Page_Guide"; }
    }

    public static Page_Guide inst {
        get {
            if(_inst == null) {
                GameObject root = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = root.AddComponent<Page_Guide>();
            }
            return _inst;
        }
    }

    int cPage;
    protected override void DoInit() {
        base.DoInit();
        btn.OnClick = (_GO) => {
            ToNext();
        };
    }
    protected override void DoShow() {
        // With no pages there is nothing to show, so the window hides at once.
        if(guideCom.guideSpNames ==null || guideCom.guideSpNames.Count == 0) {
            Hide();
            return;
        }
        cPage = 0;
        UtilsNGUI.SetSprite(sp, guideCom.guideSpNames[cPage]);
        // guideCom2 is indexed with the same page number, so its list needs at least as many names
        // as guideCom's list.
        UtilsNGUI.SetSprite(sp2, guideCom2.guideSpNames[cPage]);
    }
    protected override void DoHide() {
        base.DoHide();
        // However the guide is hidden, hiding calls Continue on the running game.
        GameWindow.inst.game.Continue();
    }

    void ToNext() {
        cPage ++;
        if(cPage >= guideCom.guideSpNames.Count) {
            Hide();
        } else {
            UtilsNGUI.SetSprite(sp, guideCom.guideSpNames[cPage]);
            UtilsNGUI.SetSprite(sp2, guideCom2.guideSpNames[cPage]);
        }
    }
    protected override void ReLoad() {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey() {
        ToNext();
    }
}

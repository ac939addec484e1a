/*
 * Base component for NGUI windows stacked by WindowManager. Show and Hide switch the object on or
 * off and add it to or remove it from the manager's list. The manager then gives the window a base
 * depth and calls FreshDepth, which packs this window's panels into consecutive depths above it.
 * Subclasses hook in through DoInit, DoShow, DoHide and DoTop. ShowByTransform and HideByTransform
 * go through WindowTransformManager, so a slide animation runs before the stack settles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 类名：窗口
/// 使用方法：
///   <1>进行显示调用Show，不是通过SetActive
///   <2>添加的NGUI组件都有一个Panel属性，如果存在，则添加到panels中，为的是能对UI进行层级上的排序，不然的话就有问题了
///   <3>UIPanel这个也不能用，否则的话开关停用会有问题的
/// </summary>
public class Window : MonoBehaviour
{
    /// <summary>
    /// 当进行显示的时候
    /// </summary>
    private Action OnShow;

    /// <summary>
    /// 当进行隐藏时候
    /// </summary>
    private Action OnHide;

    /// <summary>
    /// 当成为最上层时
    /// </summary>
    private Action OnTop;

    /// <summary>
    /// 当前窗口是否为最上层
    /// </summary>
    public bool isTop
    {
        // True only while this window is the last entry in the manager's list.
        get
        {
            return SingerObject<WindowManager>.inst.topWindow == this;
        }
    }

    /// <summary>
    /// The UIPanel on the window's own GameObject, found in Awake; it gets the base depth, and
    /// every other panel goes above it.
    /// </summary>
    public UIPanel contentPanel;
    public int depth;
    private List<UIPanel> panels = new List<UIPanel>();

    /// <summary>
    /// 是否正在显示
    /// </summary>
    public bool isShowing;

    /// <summary>
    /// 进行初始化
    /// </summary>
    protected virtual void DoInit()
    {
    }

    /// <summary>
    /// 当显示时
    /// </summary>
    protected virtual void DoShow()
    {
    }

    /// <summary>
    /// 当隐藏时
    /// </summary>
    protected virtual void DoHide()
    {
    }

    /// <summary>
    /// 成为最上层时
    /// </summary>
    protected virtual void DoTop()
    {
    }

    /// <summary>
    /// 导航条方式进行显示
    /// </summary>
    /// <param name="_OnEnd">在过渡动画播放完毕后进行回调</param>
    /// <param name="tfType"></param>
    public void ShowByTransform(Action _OnEnd = null, WindowTransformManager.TransformType tfType = WindowTransformManager.TransformType.LeftToRight)
    {
        SingerObject<WindowTransformManager>.inst.PlayTransform(this, _OnEnd, tfType);
    }

    /// <summary>
    /// 导航条方向进行隐藏
    /// </summary>
    /// <param name="_OnEnd">在过渡动画播放完毕后进行回调</param>
    /// <param name="tfType"></param>
    public void HideByTransform(Action _OnEnd = null, WindowTransformManager.TransformType tfType = WindowTransformManager.TransformType.LeftToRight)
    {
        if (SingerObject<WindowManager>.inst.topWindow == this)
        {
            // The window just below this one is the one revealed. If there is none, the hide
            // happens at once.
            var topwin = SingerObject<WindowManager>.inst.GetWindow(SingerObject<WindowManager>.inst.WindowCount - 2);
            if (topwin == null)
            {
                Hide();
                UtilsEvent.Excute(_OnEnd);
            }
            else
            {
                // The slide first shows the lower window, which moves it to the top. This window
                // is hidden only when the animation ends, so it stays visible while the other
                // slides in.
                SingerObject<WindowTransformManager>.inst.PlayTransform(topwin, delegate () {
                    Hide();
                    UtilsEvent.Excute(_OnEnd);
                }, tfType);
            }
        }
        else
        {
            Hide();
            UtilsEvent.Excute(_OnEnd);
        }
    }

    /// <summary>
    /// 进行显示,有特例才进行重写
    /// </summary>
    public void Show()
    {
        // AddWindow runs before DoShow, and it calls NotifyOnTop, so DoTop fires before DoShow.
        isShowing = true;
        SetActive(gameObject, true);
        SingerObject<WindowManager>.inst.AddWindow(this);
        DoShow();
        if (OnShow != null)
        {
            OnShow();
        }
    }

    /// <summary>
    /// 进行隐藏,有特例才进行重写
    /// </summary>
    public void Hide()
    {
        isShowing = false;
        SetActive(gameObject, false);
        // Removing the window notifies the new top window before this window's DoHide runs.
        SingerObject<WindowManager>.inst.RemoveWindow(this);
        DoHide();
        if (OnHide != null)
        {
            OnHide();
        }
    }

    /// <summary>
    /// 当成为最顶部时，不应该重载此方法，而是重载DoTop
    /// </summary>
    public void NotifyOnTop()
    {
        DoTop();
        if (OnTop != null)
        {
            OnTop();
        }
    }

    /// <summary>
    /// 添加UIPanel
    /// </summary>
    /// <param name="pan"></param>
    /// <param name="needSort"></param>
    public void AddPanel(UIPanel pan, bool needSort = true)
    {
        // Null panels and the content panel are skipped, but duplicates are not. A panel added
        // twice takes two depth slots.
        if (pan != null && pan != contentPanel)
        {
            panels.Add(pan);
        }
        if (needSort)
        {
            SortPanels();
        }
    }

    /// <summary>
    /// 进行排序深度
    /// </summary>
    public void SortPanels()
    {
        // Sorts by current depth, lowest first, with nulls at the front, so FreshDepth keeps the
        // panels' relative order.
        panels.Sort(delegate (UIPanel a, UIPanel b) {
            if (a == null || b == null)
            {
                return a == b ? 0 : a == null ? -1 : 1;
            }
            if (a.depth > b.depth)
            {
                return 1;
            }
            else if (a.depth == b.depth)
            {
                return 0;
            }
            return -1;
        });
    }

    public void FreshDepth()
    {
        // For example, with depth 100 and panels whose depths were 5, 2 and 9, the content panel
        // gets 100 and the others get 101 (was 2), 102 (was 5) and 103 (was 9).
        contentPanel.depth = depth;
        UtilsCollections.ListDoSomething(panels, delegate (UIPanel p, int ind) {
            p.depth = depth + ind + 1;
        });
    }

    /// <summary>
    /// 获取PANEL的数目
    /// </summary>
    /// <returns></returns>
    public int GetPanelsCount()
    {
        // The count includes the content panel. WindowManager uses it to start the next window
        // above all of this window's depths.
        return panels.Count + 1;
    }

    /// <summary>
    /// 进行back键对应操作
    /// </summary>
    public virtual void DoPauseKey()
    {
        // ProjectEntry calls this on the top window when Escape (the back key) is pressed. By
        // default it hides the window.
        this.Hide();
    }
    #region 方法
    public void SetActive(GameObject go, bool isActive)
    {
        UtilsGameObject.SetActive(go, isActive);
    }
    public void SetOnClick(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        UtilsNGUI.SetOnClick(go, callBack);
    }
    public void SetOnClick(Component com, UIEventListener.VoidDelegate callBack)
    {
        UtilsNGUI.SetOnClick(com, callBack);
    }
    public void SetSprite(UISprite sp, string spName)
    {
        UtilsNGUI.SetSprite(sp, spName);
    }
    public void SetText(UILabel lab, string txt)
    {
        UtilsNGUI.SetText(lab, txt);
    }
    public void SetText(UILabel lab, int txt)
    {
        UtilsNGUI.SetText(lab, txt);
    }
    public void SetTexture(UITexture ui_tex, Texture tex)
    {
        UtilsNGUI.SetTexture(ui_tex, tex);
    }
    void Awake()
    {
        // The content panel must be found before CollectPanels, so that it is left out of the
        // list.
        contentPanel = this.gameObject.GetComponent<UIPanel>();
        CollectPanels();
        DoInit();
    }

    // 收集UIPanel
    void CollectPanels()
    {
        // Inactive children are included, so panels that are hidden now still get depths.
        var pans = this.gameObject.GetComponentsInChildren<UIPanel>(true);
        UtilsCollections.ListDoSomething(pans, delegate (UIPanel p, int ind) {
            if (p != null && p != contentPanel)
            {
                panels.Add(p);
            }
        });
        SortPanels();
    }

    /// <summary>
    /// 重载界面
    /// </summary>
    protected virtual void ReLoad()
    {

    }
    #endregion
}

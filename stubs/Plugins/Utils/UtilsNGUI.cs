// Stand-in for the Utils DLL: UtilsNGUI, NGUI helpers (also extension methods).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UtilsNGUI
{
    public static void SetOnClick(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        if (go != null) UIEventListener.Get(go).onClick = callBack;
    }

    public static void SetOnClick(Component com, UIEventListener.VoidDelegate callBack)
    {
        if (com != null) SetOnClick(com.gameObject, callBack);
    }

    public static void SetOnDrag(GameObject go, UIEventListener.VectorDelegate callBack)
    {
        if (go != null) UIEventListener.Get(go).onDrag = callBack;
    }

    public static void SetOnDragEnd(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        if (go != null) UIEventListener.Get(go).onDragEnd = callBack;
    }

    public static void SetSprite(this UISprite sp, string spName)
    {
        if (sp != null) sp.spriteName = spName;
    }

    public static void SetDepth(UISprite sp, int depth)
    {
        if (sp != null) sp.depth = depth;
    }

    public static void SetText(this UILabel lab, string txt)
    {
        if (lab != null) lab.text = txt;
    }

    public static void SetText(this UILabel lab, int num)
    {
        SetText(lab, num.ToString());
    }

    public static void SetTexture(UITexture uiTex, Texture tex)
    {
        if (uiTex != null) uiTex.mainTexture = tex;
    }

    // replaces the tween's finish events
    public static void SetTweenFinishEvent(UITweener tw, Action<UITweener> callBack)
    {
        if (tw != null) EventDelegate.Set(tw.onFinished, () => callBack(tw));
    }

    public static void AddTweenFinishEvent(UITweener tw, Action<UITweener> callBack)
    {
        if (tw != null) EventDelegate.Add(tw.onFinished, () => callBack(tw));
    }

    // plays the tween again from its start (its end when reversed)
    public static void PlayTween(this UITweener tw, bool isReverse = false)
    {
        if (tw == null) return;
        tw.tweenFactor = isReverse ? 1f : 0f;
        tw.Play(!isReverse);
    }

    public static void PlayTweens(List<UITweener> tws)
    {
        foreach (var tw in tws) PlayTween(tw);
    }

    public static void DisabledTweens(List<UITweener> tws)
    {
        foreach (var tw in tws)
            if (tw != null) tw.enabled = false;
    }

    public static void PlayAnimatiob(UISpriteAnimation ani)
    {
        if (ani == null) return;
        ani.ResetToBeginning();
        ani.Play();
    }

    public static void FreshGrid(UIGrid grid)
    {
        if (grid != null) grid.Reposition();
    }

    public static void FreshScrollView(UIScrollView sv)
    {
        if (sv != null) sv.ResetPosition();
    }
}

/*
 * Holds the two slide transitions and the top blocking object they show during a slide. Init needs
 * the UI root that UIManager passes in. PlayTransform picks a transition by the TransformType
 * value and falls back to a plain Show when none matches.
 */
using UnityEngine;
using System;

public class WindowTransformManager : SingerObject<WindowTransformManager>
{
    public void Init(UIRoot root)
    {
        if(root != null)
        {
            var go = root.transform.Find("top");
            if(go != null)
            {
                topGo = go.gameObject;
            }
            UIPanel pan = topGo.GetComponent<UIPanel>();
            // 999999 is above every DepthType band, so the blocker covers all windows.
            pan.depth = 999999;
        }
        UtilsGameObject.SetActive(topGo, false);
        // The array index is the TransformType value, so the enum order must match. LeftToRight
        // (0) slides in from x = -540, and RightToLeft (1) from 540.
        tfs = new WindowTransformBase[2];
        tfs[0] = new WindowTf_Move() { from = new Vector3(-540, 0, 0), duration = 0.3f };
        tfs[1] = new WindowTf_Move() { from = new Vector3(540, 0, 0), duration = 0.3f };
    }

    public void PlayTransform(Window win, Action _OnEnd = null, TransformType tfType = TransformType.LeftToRight)
    {
        var tf = UtilsCollections.GetByIndex(tfs, (int)tfType);
        if(tf == null)
        {
            // Without a transition, the window is shown without animation and the callback runs at
            // once.
            if(win != null)
            {
                win.Show();
            }
            UtilsEvent.Excute(_OnEnd);
        }
        else
        {
            tf.Play(win, _OnEnd);
        }
    }

    /// <summary>
    /// 顶端gameobject
    /// </summary>
    public GameObject topGo;

    public enum TransformType
    {
        LeftToRight,
        RightToLeft
    }

    // 切换类型
    private WindowTransformBase[] tfs;
}

/*
 * Builds the persistent NGUI root once and wires the window system to it. Init loads the UIEngine
 * prefab and keeps it across scene loads. It then points WindowManager at the root's "windows"
 * child, with depths starting at 100, computes the virtual screen size, and hands the root to
 * WindowTransformManager. Init must run before GetUICamera, because both depend on root.
 */
using System;
using UnityEngine;

public class UIManager:SingerObject<UIManager>
{
    public void Init()
    {
        // Returning early when root exists makes repeated Init calls harmless.
        if(root != null)
        {
            return;
        }

        root = SingerObject<AssetsManager>.inst.Load<UIRoot>("UI/UIEngine", true);
        UnityEngine.Object.DontDestroyOnLoad(root);
        SingerObject<WindowManager>.inst.StartDepth = 100;
        // The prefab must contain a child named "windows"; it becomes the parent of every managed
        // window.
        SingerObject<WindowManager>.inst.parent = root.transform.Find("windows").gameObject;
        UnityEngine.Object.DontDestroyOnLoad(root);
        ScreenWidth = GetScreenWidth();
        ScreenHeight = GetScreenHeight();
        SingerObject<WindowTransformManager>.inst.Init(root);
    }

    private UIRoot root;
    private Camera cam;
    public Camera GetUICamera()
    {
        if (cam == null)
        {
            // The first camera under the root is found once and cached.
            cam = root.GetComponentInChildren<Camera>();
        }
        return cam;
    }

    public enum DepthType
    {
        Scenes = 0,
        Windows = 100,
        Loading = 100000,
        Message = 200000,
        Top = 300000
    }

    /// <summary>
    /// // 缩放 = 手机分辨率/unity manual的分辨率
    /// </summary>
    public int ScreenWidth;

    public int ScreenHeight;
    /// <summary>
    /// When the device is wider than the design aspect, the height is held at manualHeight and the
    /// width grows. For example, with a 720x1280 design and a 1440x1920 screen, 0.75 &gt; 0.5625,
    /// so the width is 1280*1440/1920 = 960 and the height is 1280.
    /// </summary>
    private int GetScreenWidth()
    {
        if ((float)Screen.width / Screen.height > (float)root.manualWidth / root.manualHeight)
        {
            return (int)((float)(root.manualHeight * Screen.width) / Screen.height);
        }
        return root.manualWidth;
    }

    private int GetScreenHeight()
    {
        if ((float)Screen.width / Screen.height > (float)root.manualWidth / root.manualHeight)
        {
            return root.manualHeight;
        }
        // On a narrower screen the width is held instead. For example, 1080x2340 with a 720x1280
        // design gives a width of 720 and a height of 720/(1080/2340), about 1560.
        return (int)(root.manualWidth / ((float)Screen.width / Screen.height));
    }
}

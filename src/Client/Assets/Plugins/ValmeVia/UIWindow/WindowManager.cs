using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of open windows, ordered from bottom to top, where the last entry is the top
/// window. Adding a window moves it to the end, puts it under the shared parent and renumbers every
/// window's depth. Removing one tells the new top window. Window.Show and Hide call into it, and
/// the transitions use SetTopUnExcuteShowTop to reorder the stack without top notifications.
/// </summary>
public class WindowManager : SingerObject<WindowManager>
{
    private List<Window> windows = new List<Window>();
    public GameObject parent;// 相对窗口管理的父物体
    public int StartDepth = 10;// 开始的深度


    //判断指定窗口是否正在显示
    public bool IsWindowShowing<T>() where T : Window
    {
        // The type must match exactly; a subclass of T does not count.
        for (int i = 0; i < windows.Count; i++)
        {
            if (windows[i] != null && windows[i].isShowing)
            {
                if (windows[i].GetType() == typeof(T))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //判断指定窗口是否处于顶端
    public bool IsWindowTop<T>() where T : Window
    {
        if (topWindow != null)
        {
            return topWindow.GetType() == typeof(T);
        }
        return false;
    }

    /// <summary>
    /// 将窗口添加到最上面
    /// </summary>
    /// <param name="win"></param>
    public void AddWindow(Window win)
    {
        if (win == null)
        {
            return;
        }
        // Removing before adding keeps each window in the list a single time and moves a shown
        // window to the top.
        if (windows.Contains(win))
        {
            windows.Remove(win);
        }
        windows.Add(win);
        UtilsGameObject.SetParent(win.gameObject, parent);

        // Depths are renumbered before NotifyOnTop, so the window is already at its final depth
        // when DoTop runs.
        Fresh();
        win.NotifyOnTop();
    }

    /// <summary>
    /// 先设置窗口到最前端，当窗口加载完时才进行设置父物体，防止过渡动画失效
    /// </summary>
    /// <param name="win"></param>
    public void SetTopUnExcuteShowTop(Window win)
    {
        if (win == null)
        {
            return;
        }
        if (windows.Contains(win))
        {
            windows.Remove(win);
        }
        // Same as AddWindow but without NotifyOnTop. The transitions use it to reorder the stack
        // during an animation without firing DoTop again.
        windows.Add(win);
        UtilsGameObject.SetParent(win.gameObject, parent);
        Fresh();
    }

    /// <summary>
    /// 移除窗口
    /// </summary>
    /// <param name="win"></param>
    public void RemoveWindow(Window win)
    {
        if (win == null)
        {
            return;
        }

        if (windows.Contains(win))
        {
            windows.Remove(win);
        }

        // The new top is notified even if the removed window was not in the list or was not on
        // top.
        win = this.topWindow;
        if (win != null)
        {
            win.NotifyOnTop();
        }
    }

    /// <summary>
    /// 获取最上面界面
    /// </summary>
    public Window topWindow
    {
        get
        {
            if (windows.Count > 0)
            {
                return windows[windows.Count - 1];
            }
            return null;
        }
    }

    /// <summary>
    /// 获取窗口数目
    /// </summary>
    public int WindowCount
    {
        get
        {
            return windows.Count;
        }
    }

    /// <summary>
    /// 通过index获取窗口
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Window GetWindow(int index)
    {
        // A negative or too-large index goes to UtilsCollections.GetByIndex. HideByTransform
        // relies on it yielding null when no window is below the top.
        return UtilsCollections.GetByIndex(windows, index);
    }

    void Fresh()
    {
        //所有的窗口都进行排序
        int curDepth = StartDepth;
        // Each window starts right after the previous window's panels. For example, with
        // StartDepth 100 and window A having two extra panels, A gets 100 to 102 and window B
        // starts at 103.
        UtilsCollections.ListDoSomething(windows, delegate (Window win, int ind) {
            if (win != null)
            {
                win.depth = curDepth;
                win.FreshDepth();
                curDepth = win.depth + win.GetPanelsCount();
            }
        });
    }
}

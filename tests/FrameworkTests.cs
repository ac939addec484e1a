/*
 * Exercises the shared framework components inside the test process, moving time with UnityHost
 * frames instead of a separate game run. Each test builds its objects, calls the component or
 * manager directly and checks what shows, such as panel depths, hidden clones, label text or
 * destroyed objects. The expected times fit a fixed step of 0.02 s per frame, so 50 frames make
 * one second. Singletons reached through static members outlive a test, so tests that change one
 * put it back, detach from it or destroy its object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The framework parts the jobs rest on, run against the engine stand-in's frame loop.
public class FrameworkTests : InProcess
{
    /// <summary>
    /// Counts DoTop calls, so the stack test can see each time this window becomes the top one.
    /// </summary>
    class Win : Window
    {
        public int tops;
        protected override void DoTop() { tops++; }
    }

    /// <summary>
    /// Built inactive and switched on last, so the window is enabled with its own UIPanel and
    /// childPanels more already attached; Depths then sees childPanels + 1 panels.
    /// </summary>
    static Win NewWindow(string name, int childPanels)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        for (int i = 0; i < childPanels; i++)
        {
            new GameObject("panel").AddComponent<UIPanel>().transform.SetParent(go.transform);
        }
        var w = go.AddComponent<Win>();
        go.SetActive(true);
        return w;
    }

    static int[] Depths(Window w)
    {
        return w.GetComponentsInChildren<UIPanel>(true).Select(p => p.depth).ToArray();
    }

    [Fact]
    public void Windows_StackKeepsTheTopAndFreshesDepthsInOrder()
    {
        var wm = new WindowManager();
        var a = NewWindow("a", 2);
        var b = NewWindow("b", 0);
        wm.AddWindow(a);
        wm.AddWindow(b);
        Assert.Same(b, wm.topWindow);
        // Depths run from 10 up the stack: a's three panels take 10 to 12 and b's one takes 13.
        // Adding a again moves it to the top without a second entry, so b drops to 10 and a takes
        // 11 to 13.
        Assert.Equal(new[] { 10, 11, 12 }, Depths(a));
        Assert.Equal(new[] { 13 }, Depths(b));
        wm.AddWindow(a);
        Assert.Same(a, wm.topWindow);
        Assert.Equal(2, wm.WindowCount);
        Assert.Equal(new[] { 10 }, Depths(b));
        Assert.Equal(new[] { 11, 12, 13 }, Depths(a));
        // a became top twice, at its first add and its re-add; b twice, at its add and at a's
        // removal.
        Assert.Equal(2, a.tops);
        wm.RemoveWindow(a);
        Assert.Same(b, wm.topWindow);
        Assert.Equal(2, b.tops);
        wm.RemoveWindow(b);
        Assert.Null(wm.topWindow);
        // Show and Hide register with the WindowManager singleton, not the local wm, hence the
        // checks through SingerObject<WindowManager>.inst.
        a.Show();
        Assert.True(a.gameObject.activeSelf && a.isShowing && a.isTop);
        Assert.True(SingerObject<WindowManager>.inst.IsWindowShowing<Win>());
        a.Hide();
        Assert.False(a.gameObject.activeSelf);
        Assert.False(SingerObject<WindowManager>.inst.IsWindowShowing<Win>());
        Object.Destroy(a.gameObject);
        Object.Destroy(b.gameObject);
    }

    [Fact]
    public void Events_DispatchToEachListenerOnceUntilRemovedOrCleared()
    {
        var d = new EventDispatcher();
        var got = new List<object>();
        Action<object> f = o => got.Add(o);
        Action<object> g = o => got.Add("g");
        d.AddEvent("k", f);
        d.AddEvent("k", f);
        d.AddEvent("k", g);
        d.AddEvent("other", g);
        d.DispatchEvent("k", 7);
        d.RemoveEvent("k", f);
        d.DispatchEvent("k", 8);
        d.ClearEvent("k");
        d.DispatchEvent("k", 9);
        d.DispatchEvent("other");
        d.CleanEvent();
        d.DispatchEvent("other");
        // f is added twice but runs once: 7 gives [7, g], after removing f 8 gives [g], the
        // cleared k drops 9, other gives [g], and after CleanEvent other gives nothing.
        Assert.Equal(new object[] { 7, "g", "g", "g" }, got);
    }

    [Fact]
    public void ObjectPool_ReusesReturnedObjectsUntilCleaned()
    {
        var p = new ObjectPoolManager();
        var a = p.GetFromPool<List<int>>();
        var b = p.GetFromPool<List<int>>();
        Assert.NotSame(a, b);
        // A returned list is the next one handed out.
        p.ReturnPool(a);
        Assert.Same(a, p.GetFromPool<List<int>>());
        // ReturnAllObjes takes back every list still out, so two takes give a and b again in some
        // order; after CleanAllObjs the pool must make a new one.
        p.ReturnAllObjes<List<int>>();
        var again = new[] { p.GetFromPool<List<int>>(), p.GetFromPool<List<int>>() };
        Assert.Contains(a, again);
        Assert.Contains(b, again);
        p.CleanAllObjs<List<int>>();
        var c = p.GetFromPool<List<int>>();
        Assert.True(c != a && c != b);
    }

    [Fact]
    public void GameObjectPool_HidesReturnedClonesAndReusesThem()
    {
        var pool = new GameObject("pool").AddComponent<GameObjectPoolManager>();
        var src = new GameObject("src");
        var a = pool.GetGameObjectFromPool(src, "k");
        Assert.Equal("src(Clone)", a.name);
        pool.ReturnGameObjectPool(a, "k");
        Assert.False(a.activeSelf);
        Assert.Same(a, pool.GetGameObjectFromPool(src, "k"));
        Assert.True(a.activeSelf);
        var b = pool.GetGameObjectFromPool(src, "k");
        Assert.NotSame(a, b);
        // Both clones are pooled and hidden; a is taken again and b is destroyed while pooled, so
        // the next take must give a live, active clone other than a.
        pool.ReturnAllObjes("k");
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.Same(a, pool.GetGameObjectFromPool(src, "k"));
        Object.Destroy(b);
        var c = pool.GetGameObjectFromPool(src, "k");
        Assert.True(c != null && c != a && c.activeSelf);
        Object.Destroy(pool.gameObject);
    }

    [Fact]
    public void ListView_ClonesItemsOncePoolsThemAndSelectsTheClickedOne()
    {
        var root = new GameObject("list");
        // The root stays inactive until its item template, a child, has its beSelected marker in
        // place.
        root.SetActive(false);
        var view = root.AddComponent<ListView>();
        root.AddComponent<UIGrid>();
        var item = new GameObject("item").AddComponent<ListItem>();
        item.transform.SetParent(root.transform);
        item.beSelected = new GameObject("selected");
        item.beSelected.transform.SetParent(item.transform);
        root.SetActive(true);
        int inits = 0, clicked = -1;
        var shown = new List<object>();
        view.OnInitItemEvent = it => inits++;
        view.OnDisplayItemEvent = (it, o) => shown.Add(o);
        view.OnClickEvent = i => clicked = i;
        view.SetData(new List<int> { 5, 6, 7 });
        view.SetData(new List<int> { 8 });
        // The first data initialises three items and the one-item data reuses one without a new
        // init; GetComponentsInChildren without true skips inactive objects, so only one ListItem
        // is left showing.
        Assert.Equal(3, inits);
        Assert.Equal(new object[] { 5, 6, 7, 8 }, shown);
        Assert.Equal(1, root.GetComponentsInChildren<ListItem>().Length);
        view.SetData(new List<int> { 1, 2 });
        var second = view.GetListItem(1);
        Assert.Equal(2, second.GetData<int>());
        Assert.False(second.beSelected.activeSelf);
        // Clicking index 1 reports 1 and shows only that item's beSelected marker.
        Click(second);
        Assert.Equal(1, clicked);
        Assert.True(second.beSelected.activeSelf);
        Assert.False(view.GetListItem(0).beSelected.activeSelf);
        Assert.Equal(3, inits);
        Object.Destroy(root);
    }

    [Fact]
    public void CutDown_ShowsSecondsLeftEndsOnceOrLoopsAndWaitsWhileTheGameStops()
    {
        var go = new GameObject("cd");
        var cd = go.AddComponent<CutDownBar>();
        cd.txt = go.AddComponent<UILabel>();
        cd.bar = go.AddComponent<UIProgressBar>();
        int ends = 0;
        cd.OnTimeEnd = c => ends++;
        cd.StartCutDown(2);
        UnityHost.Frames(26);
        // 26 frames are about 0.5 s of the 2 s count: the label shows the seconds left rounded up,
        // 2, and the bar 1.5 / 2 = 0.75.
        Assert.Equal("2", cd.txt.text);
        Assert.Equal(0.75f, cd.bar.value, 2);
        UnityHost.Frames(80);
        Assert.Equal(1, ends);
        UnityHost.Frames(100);
        Assert.Equal(1, ends);
        // A looping 1 s count run for 155 frames (3.1 s) ends three more times, 1 + 3 = 4.
        cd.StartCutDown(1, true);
        UnityHost.Frames(155);
        Assert.Equal(4, ends);
        var game = go.AddComponent<CKGame>();
        // While the assigned game's status is Stop the count does not advance; after Gaming it
        // ends within 55 frames.
        game.status = CKGame.GameStatus.Stop;
        cd.game = game;
        cd.StartCutDown(1);
        UnityHost.Frames(100);
        Assert.Equal(4, ends);
        game.status = CKGame.GameStatus.Gaming;
        UnityHost.Frames(55);
        Assert.Equal(5, ends);
        Object.Destroy(go);
    }

    [Fact]
    public void AwardCutDown_WritesTheTimeLeftWithHoursToEveryLabel()
    {
        // inst is static, so the earlier instance is kept and restored at the end.
        var keep = AwardCutDown.inst;
        var go = new GameObject("award");
        go.SetActive(false);
        var cd = go.AddComponent<AwardCutDown>();
        cd.txtList = new List<UILabel> { go.AddComponent<UILabel>(), new GameObject("l").AddComponent<UILabel>() };
        cd.cutDownType = CutDownBar.CutDownType.HHMMSS;
        go.SetActive(true);
        Assert.Same(cd, AwardCutDown.inst);
        UnityHost.Frame();
        cd.Play();
        // About 1.5 s after Play every label reads 00:09:59 in HHMMSS form.
        UnityHost.Frames(76);
        Assert.True(cd.isCD);
        Assert.All(cd.txtList, l => Assert.Equal("00:09:59", l.text));
        AwardCutDown.inst = keep;
        Object.Destroy(go);
    }

    [Fact]
    public void PathMove_GoesThroughItsPointsThenEndsLoopsOrComesBack()
    {
        var go = new GameObject("mover");
        go.SetActive(false);
        go.transform.localPosition = new Vector3(100, 0, 0);
        var pm = go.AddComponent<PathMove>();
        pm.paths = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 10, 0) };
        pm.speed = 50;
        pm.isPlayAwake = true;
        int ends = 0;
        pm.OnMoveEnd = () => ends++;
        go.SetActive(true);
        UnityHost.Frames(5);
        // At speed 50 a frame moves one unit, and y is 5 after 5 frames although the start lay off
        // the path, so the move begins at the first path point.
        Assert.Equal(5f, go.transform.localPosition.y, 3);
        UnityHost.Frames(10);
        Assert.Equal(10f, go.transform.localPosition.y, 3);
        Assert.Equal(1, ends);
        pm.moveType = PathMove.MoveType.Pingpong;
        // In Pingpong mode Continue heads back down: 4 frames take y from 10 to 6, with a second
        // OnMoveEnd by then.
        pm.Continue();
        UnityHost.Frames(4);
        Assert.Equal(6f, go.transform.localPosition.y, 3);
        Assert.Equal(2, ends);
        pm.Stop();
        UnityHost.Frames(4);
        Assert.Equal(new Vector3(100, 6, 0), go.transform.localPosition);
        Object.Destroy(go);
    }

    [Fact]
    public void AutoDestroy_RemovesEveryObjectExpiringTogetherAndKeepsTheRest()
    {
        var m = new GameObject("auto").AddComponent<AutoDestroyManager>();
        GameObject a = new GameObject("a"), b = new GameObject("b"), c = new GameObject("c"), d = new GameObject("d");
        m.Add(0.1f, a);
        // b is handed over by its Transform and is still destroyed as a whole object.
        m.Add(0.1f, b.transform);
        m.Add(0.5f, c);
        m.Add(0.1f, d);
        UnityHost.Frames(3);
        // Re-adding d at 0.06 s with 0.1 s moves its end to about 0.16 s, so at 0.14 s a and b are
        // gone but d is not.
        m.Add(0.1f, d);
        UnityHost.Frames(4);
        Assert.True(a == null && b == null);
        Assert.True(c != null && d != null);
        // 20 more frames reach 0.54 s, past c's 0.5 s and d's new time.
        UnityHost.Frames(20);
        Assert.True(c == null && d == null);
        Object.Destroy(m.gameObject);
    }

    [Fact]
    public void ErrorCatch_WritesErrorsAndTheCachedOnesToTheLogFile()
    {
        PlayerPrefs.SetString("ProtectedGirl_cache", "old error\n");
        // The private static delegate is read before and after Init; removing the earlier list
        // leaves just the handler Init attached, which is detached at the end.
        var handlers = typeof(Application).GetField("logMessageReceivedThreaded", BindingFlags.NonPublic | BindingFlags.Static);
        var before = (Delegate)handlers.GetValue(null);
        SingerMonoObject<ErrorCatch>.inst.Init();
        var attached = (Application.LogCallback)Delegate.Remove((Delegate)handlers.GetValue(null), before);
        var log = Path.Combine(Application.persistentDataPath, "log.txt");
        Assert.True(File.Exists(log));
        UnityHost.Frame();
        // Errors cached before Init reach the log file only after a frame.
        Assert.Equal("old error\n", File.ReadAllText(log));
        Debug.Log("just info");
        Debug.LogError("boom");
        // Only the error is cached, then written out on the next frame, which empties the cache;
        // plain logs never reach the file.
        Assert.StartsWith("boom\n", PlayerPrefs.GetString("ProtectedGirl_cache"));
        UnityHost.Frame();
        Assert.StartsWith("old error\nboom\n", File.ReadAllText(log));
        Assert.DoesNotContain("just info", File.ReadAllText(log));
        Assert.Equal("", PlayerPrefs.GetString("ProtectedGirl_cache"));
        Application.logMessageReceivedThreaded -= attached;
    }

    [Fact]
    public void ShowFPS_LabelsTheFramesOfEachHalfSecond()
    {
        var fps = SingerMonoObject<ShowFPS>.inst;
        UnityHost.Frame();
        Assert.Contains("FPS:0", UnityHost.guiLabels);
        UnityHost.Frames(30);
        // The first frame labels FPS:0; once over half a second has passed the label shows 50, the
        // frame rate at 0.02 s per frame.
        Assert.Contains("FPS:50", UnityHost.guiLabels);
        Object.Destroy(fps.gameObject);
    }
}

// The start: builds the main scene (or, with "demo", the Algor SDK demo scene) as the Unity scene holds it,
// then plays the Unity player's part from commands on standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program
{
    /// <summary>
    /// Holds the position of the previous touch command across commands, so that a moved or ended
    /// touch can report its delta from it.
    /// </summary>
    static Vector2 lastTouch;

    public static void Main(string[] args)
    {
        // The invariant culture makes float.Parse and int.Parse read command numbers, and
        // ToString("0") write positions, with '.' decimals on any machine. Under a comma-decimal
        // culture, "1.5" would otherwise misparse.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0 && args[0] == "demo")
        {
            BuildDemo();
        }
        else
        {
            BuildMain();
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after '#' is dropped, and the rest is split on spaces with empty entries
            // removed. For example, "click  btn # go" gives click and btn, and a blank or
            // comment-only line gives no words and is skipped.
            var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // Any exception from a command is printed as one error line, and reading continues
            // with the next line. This covers a bad number, a missing word or no matching object.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void BuildMain()
    {
        // Both objects stay inactive until every component is attached, so, as in Unity, their
        // components wake with all siblings present. The entry object is activated before the ads
        // object.
        var entry = new GameObject("ProtectedEntry");
        entry.SetActive(false);
        entry.AddComponent<ProtectedEntry>();
        entry.AddComponent<CacheDate>();
        var ads = new GameObject("AlgorAdsMain");
        ads.SetActive(false);
        AddAds(ads, ads.AddComponent<VideoPlayer>());
        entry.SetActive(true);
        ads.SetActive(true);
    }

    /// <summary>
    /// Puts AlgorAdsMain, the icon-ad component and the pause-event component on one object and
    /// links the latter two into AlgorAdsMain's fields. vp is the video player the icon ad uses: a
    /// new one in the main scene, and the demo's own in the demo.
    /// </summary>
    static AlgorAdsMain AddAds(GameObject ads, VideoPlayer vp)
    {
        var main = ads.AddComponent<AlgorAdsMain>();
        main.iconAdC = ads.AddComponent<IconAdComponent>();
        main.iconAdC.vp = vp;
        main.eve = ads.AddComponent<AlgorPauseEvent>();
        return main;
    }

    static void BuildDemo()
    {
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        var demo = canvas.AddComponent<AlgorAdsDemo>();
        // Every public AlgorAdsDemo field whose type is a Component gets a child object of the
        // canvas, named after the field, holding a new component of that type. IconAdComponent and
        // AlgorPauseEvent are skipped because they are copied from the ads object below, so the
        // demo and AlgorAdsMain share one instance.
        foreach (var f in typeof(AlgorAdsDemo).GetFields())
        {
            if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(IconAdComponent) && f.FieldType != typeof(AlgorPauseEvent))
            {
                var go = new GameObject(f.Name);
                go.transform.SetParent(canvas.transform);
                f.SetValue(demo, go.AddComponent(f.FieldType));
            }
        }
        var ads = new GameObject("AlgorAdsMain");
        ads.SetActive(false);
        // demo.vp was filled by the loop above, which must run first so the icon ad gets the
        // demo's video player rather than null.
        var main = AddAds(ads, demo.vp);
        demo.iconAdC = main.iconAdC;
        demo.eve = main.eve;
        ads.SetActive(true);
        // The canvas is activated after the ads object, so the demo's components wake with
        // AlgorAdsMain already active.
        canvas.SetActive(true);
    }

    /// <summary>
    /// Runs one command. Extra words are ignored, and a missing word throws an exception that Main
    /// catches.
    /// </summary>
    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                UnityHost.Frames(int.Parse(w[1]));
                break;
            case "click":
                // A Button has its onClick invoked. Otherwise, an object with an enabled
                // BoxCollider is sent OnClick. Anything else is reported instead of clicked.
                var target = Find(w[1]);
                var button = target.GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.Invoke();
                }
                else if (IsButtonOn(target))
                {
                    target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Console.WriteLine("not clickable: " + w[1]);
                }
                break;
            case "drag":
                var dragged = Find(w[1]);
                // A drag is always a single OnDrag with the given delta, followed at once by
                // OnDragEnd.
                dragged.SendMessage("OnDrag", new Vector2(float.Parse(w[2]), float.Parse(w[3])), SendMessageOptions.DontRequireReceiver);
                dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
                break;
            case "touch":
                var pos = new Vector2(float.Parse(w[2]), float.Parse(w[3]));
                // Any phase word other than began or moved counts as ended. Delta is zero on began
                // and otherwise measured from lastTouch, so began 100 200 then moved 130 180 gives
                // a delta of 30, -20.
                var phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
                UnityHost.touches.Add(new Touch { fingerId = 0, position = pos, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - lastTouch, phase = phase });
                lastTouch = pos;
                UnityHost.Frame();
                break;
            case "key":
                // key ignores its argument and always presses Escape.
                UnityHost.keysDown.Add(KeyCode.Escape);
                UnityHost.Frame();
                break;
            case "collide":
                UnityHost.Collide(Find(w[1]), Find(w[2]));
                break;
            case "send":
                // The optional fourth word is passed as a string argument, or null when absent.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "pause":
            case "resume":
                UnityHost.ApplicationPause(w[0] == "pause");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// Walks depth-first in pre-order: t first, then each child's whole subtree in child order,
    /// including inactive objects.
    /// </summary>
    static IEnumerable<Transform> All(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (var c in All(t.GetChild(i)))
            {
                yield return c;
            }
        }
    }

    static string PathOf(Transform t)
    {
        // Joins names from the root down with '/', for example Canvas/vp.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static GameObject Find(string path)
    {
        // Takes the first active transform, in root order and then pre-order, whose path equals
        // the given path or ends with '/' plus it. So vp matches Canvas/vp but not Canvas/xvp, and
        // among several matches the earliest wins.
        var found = UnityHost.Roots().SelectMany(r => All(r.transform)).FirstOrDefault(t => t.gameObject.activeInHierarchy && (PathOf(t) == path || PathOf(t).EndsWith("/" + path)));
        if (found == null)
        {
            throw new Exception("no active object " + path);
        }
        return found.gameObject;
    }

    static bool IsButtonOn(GameObject go)
    {
        var col = go.GetComponent<BoxCollider>();
        // An object without a Button counts as a live button only while it has a BoxCollider that
        // is enabled.
        return col != null && col.enabled;
    }

    /// <summary>
    /// Builds the suffix for one object: quoted label or text, the sprite name in brackets, the
    /// button state and, for a Rigidbody2D, the local position rounded to whole units. An object
    /// with none of these gives an empty string.
    /// </summary>
    static string Describe(GameObject go)
    {
        var s = "";
        var label = go.GetComponent<UILabel>();
        var text = go.GetComponent<Text>();
        var sprite = go.GetComponent<UISprite>();
        var body = go.GetComponent<Rigidbody2D>();
        if (label != null) s += " \"" + label.text + "\"";
        if (text != null) s += " \"" + text.text + "\"";
        if (sprite != null) s += " [" + sprite.spriteName + "]";
        // An object with a Button always shows "(button)". A BoxCollider without a Button shows
        // "(button off)" while it is disabled.
        if (go.GetComponent<BoxCollider>() != null || go.GetComponent<Button>() != null) s += IsButtonOn(go) || go.GetComponent<Button>() != null ? " (button)" : " (button off)";
        if (body != null) s += " @" + body.transform.localPosition.x.ToString("0") + "," + body.transform.localPosition.y.ToString("0");
        return s;
    }

    /// <summary>
    /// Adds t's line followed by its descendants' lines, but only when t or some descendant
    /// describes something, and returns whether it added anything. Inactive objects are skipped
    /// along with their subtrees. Children are gathered into mine first so the parent line comes
    /// before them, indented two spaces per level.
    /// </summary>
    static bool Print(Transform t, int depth, List<string> lines)
    {
        if (!t.gameObject.activeSelf)
        {
            return false;
        }
        var here = Describe(t.gameObject);
        var mine = new List<string>();
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, mine);
        }
        if (here == "" && mine.Count == 0)
        {
            return false;
        }
        lines.Add(new string(' ', depth * 2) + t.name + here);
        lines.AddRange(mine);
        return true;
    }

    static void Show()
    {
        var lines = new List<string>();
        foreach (var root in UnityHost.Roots())
        {
            // Only trees under roots holding UIRoot or AlgorAdsDemo are printed.
            if (root.GetComponent<UIRoot>() != null || root.GetComponent<AlgorAdsDemo>() != null)
            {
                Print(root.transform, 0, lines);
            }
        }
        // Audio is searched under every root, including inactive children, but only sources that
        // are playing are listed.
        foreach (var src in UnityHost.Roots().SelectMany(r => r.GetComponentsInChildren<AudioSource>(true)).Where(a => a.isPlaying))
        {
            lines.Add("audio: " + src.clip.name + (src.loop ? " (loop)" : ""));
        }
        foreach (var g in UnityHost.guiLabels)
        {
            lines.Add("gui: " + g);
        }
        Console.WriteLine(string.Join("\n", lines));
        // A "--" line marks the end of each listing.
        Console.WriteLine("--");
    }
}

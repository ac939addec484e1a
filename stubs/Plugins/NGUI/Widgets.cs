// Stand-in for NGUI: widgets, panels, the root, the grid and the scroll view.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

// An atlas' sprites are known here by name only.
public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
}

public class UISprite : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName = "";
    public int depth;

    // NGUI's widget part: whole pixels, unit scale (the sprite's own size is not kept here)
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    UISprite mSprite;
    List<string> mSpriteNames = new List<string>();
    bool mActive = true;
    int mIndex;
    float mDelta;

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (!mActive || mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (rate < mDelta)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = loop;
            }
            if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (var n in mSprite.atlas.spriteNames)
                if (string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix)) mSpriteNames.Add(n);
            mSpriteNames.Sort();
        }
    }

    public void Play()
    {
        mActive = true;
    }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// A fixed-height root: one world unit is half the screen height.
public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;

    void Awake()
    {
        // The scale is set once, in Awake, from manualHeight alone. NGUI's UIRoot instead
        // recomputes its scale every frame from its scaling style and the screen size.
        float s = 2f / manualHeight;
        transform.localScale = new Vector3(s, s, s);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;

    public void Reposition()
    {
        int x = 0, y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }
}

// Nothing drags it here, so its start is the only position it comes back to.
public class UIScrollView : MonoBehaviour
{
    Vector3 mStart;

    void Awake()
    {
        mStart = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = mStart;
    }
}

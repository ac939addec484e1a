// Stand-in for NGUI: tweens (UITweener, TweenPosition, TweenScale) and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (var e in list)
            if (e != null && e.mCallback == callback) return e;
        var ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null) list[i].Execute();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    bool mStarted;
    float mFactor;
    float mDir = 1f;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    protected abstract void OnUpdate(float factor, bool isFinished);

    void Start()
    {
        Update();
    }

    void Update()
    {
        float delta = mStarted ? Time.deltaTime : 0f;
        mStarted = true;
        // Progress is always linear and plays once, using the scaled Time.deltaTime with no delay.
        // NGUI's UITweener instead ignores the time scale by default and also applies its
        // animation curve and its loop or ping-pong style.
        mFactor += duration == 0f ? mDir : mDir * delta / duration;
        if (duration == 0f || (mFactor > 1f && mDir > 0f) || (mFactor < 0f && mDir < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            // as NGUI: callbacks added while finishing wait for the next end, the old ones are kept
            var list = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(list);
            foreach (var ed in list)
                if (!onFinished.Contains(ed)) onFinished.Add(ed);
        }
        else OnUpdate(mFactor, false);
    }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        Update();
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f, bool isFinished)
    {
        transform.localPosition = from * (1f - f) + to * f;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.OnUpdate(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f, bool isFinished)
    {
        transform.localScale = from * (1f - f) + to * f;
    }
}

// Stand-in for the Unity engine: GUI labels, audio, camera, textures, attributes, uGUI and the video player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] int playFrame;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        // The placeholder clips are empty: a clip that does not loop is over by the next frame.
        public bool isPlaying { get { return playing && (loop || Time.frameCount == playFrame); } }
        public void Play() { playing = clip != null; playFrame = Time.frameCount; }
        public void Stop() { playing = false; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        /// <summary>
        /// Only records the text in UnityHost.guiLabels and draws nothing, unlike Unity, which
        /// draws the label in the given rectangle with the style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { UnityHost.guiLabels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        /// <summary>
        /// Nothing in the stub clicks the button: onClick fires only when code invokes it, unlike
        /// Unity, where the UI event system invokes it on a click.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class RawImage : MonoBehaviour { }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;

        string _url = "";
        [NonSerialized] bool preparing;
        [NonSerialized] int askedFrame, playedFrame;

        public string url
        {
            get { return _url; }
            set
            {
                if (_url == value) return;
                _url = value;
                isPrepared = isPlaying = preparing = false;
            }
        }
        [field: NonSerialized] public bool isPrepared { get; private set; }
        [field: NonSerialized] public bool isPlaying { get; private set; }

        // Preparing completes on a later frame.
        public void Prepare()
        {
            if (isPrepared || preparing) return;
            preparing = true;
            askedFrame = Time.frameCount;
        }
        // The icon videos are blank placeholders with no length: a played video ends on the next frame.
        public void Play() { isPlaying = true; playedFrame = Time.frameCount; }

        void Update()
        {
            if (isPlaying && Time.frameCount > playedFrame) isPlaying = false;
            if (!preparing || Time.frameCount <= askedFrame) return;
            preparing = false;
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }
    }
}

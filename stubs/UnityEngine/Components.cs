// Stand-in for the Unity engine's rendering, sound, animation and GUI: plain state, nothing drawn or
// played. GUI.Button is hit-tested against the touch that ends in the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] png;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// A texture whose png is unset encodes to an empty array here, while Unity returns its
        /// pixels as PNG data.
        /// </summary>
        public byte[] EncodeToPNG() { return png ?? new byte[0]; }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.material = new Material(material);
            return r;
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        /// <summary>
        /// isPlaying stays true once set here, while in Unity it turns false when a clip without
        /// loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip shot) { }
    }

    public sealed class Animation : Behaviour
    {
        public string lastPlayed;
        public void Play() { lastPlayed = string.Empty; }
        public void Play(string animationName) { lastPlayed = animationName; }
    }

    public sealed class ParticleEmitter : Component
    {
        public int particleCount;
        public void Emit() { particleCount++; }
    }

    public sealed class InteractiveCloth : Component
    {
        public float density = 1;
    }

    public sealed class Font : Object { }

    public sealed class GUISkin : Object { }

    public sealed class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        public static int depth;
        static readonly Stack<(Vector2 offset, Rect clip)> areas = new Stack<(Vector2, Rect)>();
        static Vector2 offset;
        static Rect clip;
        static Vector2? press;

        internal static void BeginFrame()
        {
            areas.Clear();
            offset = Vector2.zero;
            clip = new Rect(0, 0, Screen.width, Screen.height);
            press = null;
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Ended) press = new Vector2(t.position.x, Screen.height - t.position.y);
        }

        static void Open(Rect area, Vector2 scroll)
        {
            areas.Push((offset, clip));
            Rect screenArea = new Rect(offset.x + area.x, offset.y + area.y, area.width, area.height);
            float left = Mathf.Max(clip.x, screenArea.x), top = Mathf.Max(clip.y, screenArea.y);
            float right = Mathf.Min(clip.x + clip.width, screenArea.x + screenArea.width), bottom = Mathf.Min(clip.y + clip.height, screenArea.y + screenArea.height);
            clip = new Rect(left, top, right - left, bottom - top);
            offset = new Vector2(screenArea.x - scroll.x, screenArea.y - scroll.y);
        }

        static void Close() { if (areas.Count > 0) (offset, clip) = areas.Pop(); }

        public static void BeginGroup(Rect position) { Open(position, Vector2.zero); }
        public static void EndGroup() { Close(); }
        /// <summary>
        /// The scroll position comes back unchanged here, while Unity returns it moved by the
        /// user's drags.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { Open(position, scrollPosition); return scrollPosition; }
        public static void EndScrollView() { Close(); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (press == null) return false;
            Vector2 p = press.Value;
            return clip.Contains(p) && new Rect(offset.x + position.x, offset.y + position.y, position.width, position.height).Contains(p);
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}

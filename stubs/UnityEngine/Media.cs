// Stand-in for the Unity engine (not the engine itself): rendering, GUI, animation and audio hold
// values and record what a frame drew or played; nothing is rendered (shared/ENGINE.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are ignored and no size or pixels are kept, unlike Unity's
        /// Texture2D, which is created at that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera found is returned, whatever its tag, whereas Unity's
        /// Camera.main only takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled); } }

        // Orthographic: the camera sits at the screen's centre, Screen.height / (2 x size) pixels a unit.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            float pixels = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + offset.x * pixels, Screen.height / 2f + offset.y * pixels, offset.z);
        }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public string name;
        /// <summary>
        /// The size is fixed at 10 pixels a character by 20 high, whatever the style or font, where
        /// Unity measures the text with the style's font: "Score" gives (50, 20).
        /// </summary>
        public Vector2 CalcSize(GUIContent content) { return new Vector2(10 * content.text.Length, 20); }
    }

    public class GUISkin
    {
        private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        /// <summary>
        /// A name the skin lacks gets a new empty style, which is stored and returned; Unity's
        /// GetStyle does not add styles on lookup.
        /// </summary>
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out var style))
                styles[styleName] = style = new GUIStyle { name = styleName };
            return style;
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>What the last frame drew, for the host's show.</summary>
        public static readonly List<string> Drawn = new List<string>();

        internal static void Begin()
        {
            Drawn.Clear();
            color = Color.white;
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            Drawn.Add(string.Format(CultureInfo.InvariantCulture, "text \"{0}\" ({1}) at ({2:0}, {3:0})", content.text, style.name, position.x, position.y));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add(string.Format(CultureInfo.InvariantCulture, "texture {0} alpha {1:0.00}", image?.name, color.a));
        }
    }

    public enum EventType { Repaint }

    /// <summary>The event OnGUI is called for: the stand-in calls it once a frame, for the repaint.</summary>
    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get { return EventType.Repaint; } }
    }

    public static class Gizmos
    {
        public static readonly List<(Vector3 from, Vector3 to)> Lines = new List<(Vector3, Vector3)>();

        public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add((from, to)); }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Host hook: clips that a trigger runs, each a list of timed steps setting a child (by name)
        /// active or inactive.
        /// </summary>
        public Dictionary<string, (float time, string child, bool active)[]> Clips = new Dictionary<string, (float, string, bool)[]>();

        [NonSerialized] public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        [NonSerialized] private (float time, string child, bool active)[] playing;
        [NonSerialized] private float clock;
        [NonSerialized] private int next;

        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public void SetFloat(string name, float value) { Parameters[name] = value; }
        public void SetInteger(string name, int value) { Parameters[name] = value; }

        public void SetTrigger(string name)
        {
            // The trigger stays true in Parameters because nothing here resets it, whereas Unity
            // clears a trigger once a transition consumes it.
            Parameters[name] = true;
            if (Clips.TryGetValue(name, out var clip))
            {
                playing = clip;
                clock = 0f;
                next = 0;
            }
        }

        internal void Advance(float dt)
        {
            if (playing == null || !enabled)
                return;
            clock += dt;
            for (; next < playing.Length && playing[next].time <= clock; next++)
                transform.FindChild(playing[next].child)?.gameObject.SetActive(playing[next].active);
            if (next == playing.Length)
                playing = null;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        [NonSerialized] private float startedAt = float.NegativeInfinity;

        // Playing for the clip's length, in real time.
        public bool isPlaying { get { return clip != null && Time.unscaledTime < startedAt + clip.length; } }

        public void Play()
        {
            if (clip == null)
                return;
            startedAt = Time.unscaledTime;
            Engine.Print("[sound] " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // This only prints the name. Unlike Unity, it creates no temporary object with an
            // AudioSource to play the clip.
            if (clip != null)
                Engine.Print("[sound] " + clip.name);
        }
    }
}

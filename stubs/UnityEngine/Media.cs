// Stand-in for the Unity engine's sound, animation, camera and immediate-mode GUI. Nothing is heard
// or drawn: clips are silent placeholders, and the GUI keeps a line for each thing drawn in the last frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A silent clip; with a length, the source that plays it stops after that many seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        bool playing;
        float endsAt;

        public bool isPlaying => playing && isActiveAndEnabled && clip != null && (clip.length <= 0 || Time.realtimeSinceStartup < endsAt);

        /// <summary>A disabled source plays nothing.</summary>
        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            playing = true;
            endsAt = Time.realtimeSinceStartup + clip.length;
        }

        public void Stop() => playing = false;
        void OnDisable() => Stop();
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name) => this.name = name;
    }

    public class AnimationState
    {
        public string name { get; internal set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        string playing;

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName });
        public int GetClipCount() => states.Count;
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public bool IsPlaying(string name) => playing == name;

        public void CrossFade(string animation, float fadeLength)
        {
            if (states.Any(s => s.name == animation)) playing = animation;
        }
    }

    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) => pixels = colors.ToArray();
        /// <summary>Uploads to the graphics card in the engine; nothing to do here.</summary>
        public void Apply() { }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; normal.background = other.normal.background; }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        /// <summary>What OnGUI drew in the last frame, a line each.</summary>
        public static readonly List<string> drawn = new List<string>();

        public static void Box(Rect position, string text, GUIStyle style) =>
            drawn.Add($"box {position.width}x{position.height} at {position.x},{position.y}" + (style.normal.background != null ? " shaded" : ""));

        public static void Label(Rect position, string text) =>
            drawn.Add($"label \"{text}\" at {position.x},{position.y} size {skin.label.fontSize}");
    }
}

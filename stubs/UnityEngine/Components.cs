// Stand-in for the Unity components and assets the scripts touch: audio, particles, sprites,
// physics bodies and colliders, materials, the animator with host-given clip keys, immediate-mode
// GUI and JSON. They keep their state and draw, play or simulate nothing.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true once Play is called, since nothing here ends the clip. In Unity
            // it turns false when the clip finishes or the source stops.
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
            : this(width, height)
        {
        }

        /// <summary>
        /// The screen is blank, so there is nothing to copy.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // The bounds are centred on zero whatever the pivot, unlike Unity, where the pivot
            // shifts them. For example, a 100 by 100 rect at 100 pixels per unit gives a 1 by 1
            // box.
            return new Sprite
            {
                rect = rect,
                bounds = new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f))
            };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        public float GetFloat(string property)
        {
            float value;
            return floats.TryGetValue(property, out value) ? value : 0f;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    /// <summary>
    /// Host checks active, enabled boxes for overlap (position plus offset, size times scale).
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            // Only the exact state name matches here, while Unity also accepts the layer-qualified
            // path.
            return state == name;
        }
    }

    /// <summary>
    /// Plays named states. What a clip does to the objects is scene data: the host gives a state
    /// timed keys with AddClip, and they run while that state plays.
    /// </summary>
    public class Animator : Behaviour
    {
        sealed class Clip
        {
            public float length;
            public bool loop;
            public List<KeyValuePair<float, Action>> keys = new List<KeyValuePair<float, Action>>();
        }

        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        string state;
        float stateTime;
        int keysDone;

        public float speed = 1f;

        public void AddClip(string stateName, float length, bool loop, params KeyValuePair<float, Action>[] keys)
        {
            Clip clip = new Clip { length = length, loop = loop };
            clip.keys.AddRange(keys);
            clip.keys.Sort((a, b) => a.Key.CompareTo(b.Key));
            clips[stateName] = clip;
        }

        /// <summary>
        /// A state already playing goes on from where it is.
        /// </summary>
        public void Play(string stateName)
        {
            if (state == stateName)
                return;
            state = stateName;
            stateTime = 0f;
            keysDone = 0;
        }

        public void Rebind()
        {
            state = null;
            stateTime = 0f;
            keysDone = 0;
        }

        public void StopPlayback()
        {
        }

        public void SetTrigger(string name)
        {
            // A trigger only logs and never changes the state, unlike Unity, where triggers drive
            // the controller's transitions.
            Debug.Log("Animator " + this.name + " trigger " + name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Clip clip;
            float length = state != null && clips.TryGetValue(state, out clip) && clip.length > 0f ? clip.length : 1f;
            return new AnimatorStateInfo { state = state, normalizedTime = stateTime / length };
        }

        internal void Tick(float deltaTime)
        {
            Clip clip;
            if (state == null || !clips.TryGetValue(state, out clip))
                return;
            string playing = state;
            stateTime += deltaTime * speed;
            while (keysDone < clip.keys.Count && clip.keys[keysDone].Key <= stateTime && state == playing)
            {
                Action key = clip.keys[keysDone++].Value;
                try
                {
                    key();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (state == playing && clip.loop && clip.length > 0f && stateTime >= clip.length)
            {
                stateTime -= clip.length;
                keysDone = 0;
            }
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn; the last label's text is kept.
        /// </summary>
        public static string lastLabel { get; private set; }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // System.Text.Json writes public properties as well as fields, unlike Unity's
            // JsonUtility, which writes only serialized fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

// Stand-in for Unity's rendering, animation, audio and physics components: each prints its visible or audible
// changes (texts, sprites, animator values, sounds) in place of a renderer and a speaker.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // What TextMesh and the UI's Text share: a text, printed when it changes on screen.
    public abstract class TextComponent : Behaviour
    {
        string value = string.Empty;

        public string text
        {
            get { return value; }
            set
            {
                if (value != this.value)
                {
                    Engine.Show(this, "text " + name + ": " + value);
                }
                this.value = value ?? string.Empty;
            }
        }
    }

    public class TextMesh : TextComponent { }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    // What SpriteRenderer and the UI's Image share: a sprite, printed when it is set on screen.
    public abstract class SpriteComponent : Behaviour
    {
        Sprite current;

        public Sprite sprite
        {
            get { return current; }
            set
            {
                current = value;
                Engine.Show(this, "sprite " + name + ": " + value);
            }
        }
    }

    public class SpriteRenderer : SpriteComponent { }

    public class Texture2D : Object
    {
        public int width = 8, height = 8;

        // Width and height from the PNG's header.
        internal Texture2D(byte[] png, string name)
        {
            this.name = name;
            if (png != null && png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G')
            {
                width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            }
        }
    }

    // Animation events: a value may carry calls, made in the next frame, as a clip's events would be.
    public class Animator : Behaviour
    {
        Dictionary<string, int> values = new Dictionary<string, int>();
        List<(int value, Object target, string method, object[] args)> events = new List<(int, Object, string, object[])>();

        internal void AddEvent(int value, Object target, string method, params object[] args)
        {
            events.Add((value, target, method, args));
        }

        public int GetInteger(string name) { return values.TryGetValue(name, out int value) ? value : 0; }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) != value)
            {
                Engine.Show(this, "anim " + this.name + ": " + name + "=" + value);
            }
            values[name] = value;
            foreach (var e in events.Where(e => e.value == value))
            {
                Engine.Later(() =>
                {
                    if (isActiveAndEnabled && e.target != null)
                    {
                        Engine.Call(e.target, e.method, e.args);
                    }
                });
            }
        }

        internal override void Copied(Dictionary<Object, Object> map)
        {
            values = new Dictionary<string, int>(values);
            events = events.Select(e => (e.value, (Object)Remap(e.target, map), e.method, e.args)).ToList();
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener { public static bool pause; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying && !AudioListener.pause)
            {
                Engine.Show(this, "sound " + clip.name);
            }
        }

        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody2D : Behaviour
    {
        public void Sleep() { }
    }
}

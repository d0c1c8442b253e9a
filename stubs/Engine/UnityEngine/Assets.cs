// Stand-in for the Unity engine's asset types: TextAsset (text and bytes), Texture/Texture2D and
// Sprite (sizes only, nothing drawn), AudioClip (length 0), Material and ScriptableObject.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? ""))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes { get { return data; } }

        // UTF-8, without a byte order mark.
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        // Blank placeholders (Resources, asset bundles) are 64 x 64.
        internal Texture2D() : this(64, 64)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        private Texture2D tex;
        private Rect area;

        internal Sprite()
        {
            tex = new Texture2D();
            area = new Rect(0f, 0f, tex.width, tex.height);
        }

        public Texture2D texture { get { return tex; } }

        public Rect rect { get { return area; } }

        /// <summary>
        /// pivot is ignored here, while Unity keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.tex = texture;
            s.area = rect;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here, whereas Unity gives the clip's duration in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created.");
                return null;
            }
            return (ScriptableObject)Serialization.Construct(type);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}

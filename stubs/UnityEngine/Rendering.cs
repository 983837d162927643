// Stand-in for Unity's rendering values: Camera, Renderer, SpriteRenderer, Material, Shader, Sprite, SpriteAtlas, ParticleSystem.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60;
        [SerializeField] float m_OrthographicSize = 5;
        [SerializeField] bool m_Orthographic;
        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        float m_Aspect = -1;
        public float aspect { get => m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; set => m_Aspect = value; }

        float UnitsPerPixel => 2 * m_OrthographicSize / Screen.height;

        /// <summary>
        /// Uses orthographic math around the camera position even for perspective cameras, and
        /// ignores rotation; Unity uses the field of view for those.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool instanced;
        public Material material
        {
            get
            {
                if (!instanced) { m_Material = m_Material != null ? new Material(m_Material) : new Material((Shader)null); instanced = true; }
                return m_Material;
            }
            set { m_Material = value; instanced = false; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Vector2 m_Size = Vector2.one;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public Vector2 size { get => m_Size; set => m_Size = value; }
    }

    public class Shader : Object
    {
        public static int PropertyToID(string name) => Animator.StringToHash(name);
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public Material() { }
        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source) { m_Shader = source.m_Shader; name = source.name; foreach (var kv in source.values) values[kv.Key] = kv.Value; }

        T Get<T>(int id, T fallback) => values.TryGetValue(id, out var v) && v is T t ? t : fallback;
        public void SetFloat(int id, float value) => values[id] = value;
        public float GetFloat(int id) => Get(id, 0f);
        public void SetInt(int id, int value) => values[id] = (float)value;
        public void SetColor(int id, Color value) => values[id] = value;
    }

    public class Sprite : Object
    {
        [SerializeField] Rect m_Rect = new Rect(100, 100);
        [SerializeField] float m_PixelsPerUnit = 100;
        public Bounds bounds => new Bounds(new Vector3(m_Rect.width, m_Rect.height) / m_PixelsPerUnit);
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5;
        [SerializeField] bool m_Loop = true;
        bool playing;
        float startedAt;

        /// <summary>
        /// Without loop, the system stops counting as playing once duration passes; Unity keeps
        /// isPlaying true until the remaining particles die.
        /// </summary>
        public bool isPlaying => playing && (m_Loop || Time.time - startedAt < m_Duration);

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Family(withChildren)) { p.playing = true; p.startedAt = Time.time; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = false; }
        ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public Sprite GetSprite(string name)
        {
            // An unknown name gives a new empty sprite, then the same cached one each time; Unity
            // gives null, or a fresh clone per call.
            if (!sprites.TryGetValue(name, out var s)) sprites[name] = s = new Sprite { name = name };
            return s;
        }
    }
}

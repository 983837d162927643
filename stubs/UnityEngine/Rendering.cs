// Stand-in for Unity's rendering values: Camera, Renderer, SpriteRenderer, Material, Shader, Sprite, Texture, SpriteAtlas, ParticleSystem.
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

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.Behaviours<Camera>()) if (c.isOn && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float UnitsPerPixel => 2 * m_OrthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [SerializeField] int m_SortingOrder;
        bool instanced;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public Material sharedMaterial { get => m_Material; set { m_Material = value; instanced = false; } }
        public Material material
        {
            get
            {
                if (!instanced) { m_Material = m_Material != null ? new Material(m_Material) : new Material((Shader)null); instanced = true; }
                return m_Material;
            }
            set => sharedMaterial = value;
        }
        public Bounds bounds => new Bounds(transform.position, lossySize);
        internal virtual Vector3 lossySize => transform.lossyScale;
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] bool m_FlipX, m_FlipY;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public Vector2 size { get => m_Size; set => m_Size = value; }
        public bool flipX { get => m_FlipX; set => m_FlipX = value; }
        public bool flipY { get => m_FlipY; set => m_FlipY = value; }
        internal override Vector3 lossySize => Vector3.Scale(m_Size, transform.lossyScale);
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
        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int id, float value) => values[id] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Get(id, 0f);
        public void SetInt(string name, int value) => values[Shader.PropertyToID(name)] = (float)value;
        public void SetInt(int id, int value) => values[id] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int id) => (int)GetFloat(id);
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int id, Color value) => values[id] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Get(id, Color.clear);
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public void SetTexture(int id, Texture value) => values[id] = value;
        public Color color { get => Get(Shader.PropertyToID("_Color"), Color.white); set => SetColor("_Color", value); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        [SerializeField] Rect m_Rect = new Rect(0, 0, 100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] float m_PixelsPerUnit = 100;
        public Rect rect => m_Rect;
        public Bounds bounds => new Bounds(new Vector3(m_Rect.width * (0.5f - m_Pivot.x), m_Rect.height * (0.5f - m_Pivot.y)) / m_PixelsPerUnit, new Vector3(m_Rect.width, m_Rect.height) / m_PixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit };
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5;
        [SerializeField] bool m_Loop = true;
        bool playing;
        float startedAt;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.m_Duration; set => ps.m_Duration = value; }
            public bool loop { get => ps.m_Loop; set => ps.m_Loop = value; }
        }

        public MainModule main => new MainModule(this);
        public bool isPlaying => playing && (m_Loop || Time.time - startedAt < m_Duration);

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Family(withChildren)) { p.playing = true; p.startedAt = Time.time; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = false; }
        public void Clear() { }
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
            if (!sprites.TryGetValue(name, out var s)) sprites[name] = s = new Sprite { name = name };
            return s;
        }
    }
}

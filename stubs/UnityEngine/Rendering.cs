// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials, textures, fonts, lights, text meshes.
// Plain: they hold their values and draw nothing (Camera does the screen-to-ray maths). Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        float _aspect = -1;
        public float aspect { get { return _aspect > 0 ? _aspect : (float)pixelWidth / pixelHeight; } set { _aspect = value; } }
        public int pixelWidth { get { return Math.Max(1, (int)(Screen.width * rect.width)); } }
        public int pixelHeight { get { return Math.Max(1, (int)(Screen.height * rect.height)); } }

        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public static Camera[] allCameras { get { return (Camera[])Object.FindObjectsOfType(typeof(Camera)); } }

        // Point in camera space (z forward) for a screen point at distance z (perspective or orthographic).
        Vector3 Local(Vector3 p, float z)
        {
            float nx = (p.x - rect.x * Screen.width) / pixelWidth * 2f - 1f, ny = (p.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
            if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(nx * t * aspect * z, ny * t * z, z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = transform.TransformPointUnscaled(Local(p, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : near - transform.position;
            return new Ray(near, dir);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPointUnscaled(Local(p, p.z)); }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float hx, hy;
            if (orthographic) { hx = orthographicSize * aspect; hy = orthographicSize; }
            else { float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); hx = t * aspect * l.z; hy = t * l.z; }
            if (hx == 0 || hy == 0) return new Vector3(0, 0, l.z);
            return new Vector3((l.x / hx + 1f) * 0.5f * pixelWidth + rect.x * Screen.width, (l.y / hy + 1f) * 0.5f * pixelHeight + rect.y * Screen.height, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
        public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(new Vector3(v.x * pixelWidth, v.y * pixelHeight, 0)); }
        /// <summary>
        /// Render has an empty body here, while Unity's Camera.Render draws the camera's view into
        /// its target on demand.
        /// </summary>
        public void Render() { }
    }

    public static class TransformExtras
    {
        internal static Vector3 TransformPointUnscaled(this Transform t, Vector3 p) { return t.position + t.rotation * p; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here, whereas Unity's Shader.Find returns null when no
        /// shader by that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            floats = new Dictionary<string, float>(source.floats); colors = new Dictionary<string, Color>(source.colors); textures = new Dictionary<string, Texture>(source.textures);
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public float GetFloat(string n) { float f; return floats.TryGetValue(n, out f) ? f : 0f; }
        public void SetFloat(string n, float v) { floats[n] = v; }
        public Color GetColor(string n) { Color c; return colors.TryGetValue(n, out c) ? c : Color.white; }
        public void SetColor(string n, Color c) { colors[n] = c; }
        public Texture GetTexture(string n) { Texture t; return textures.TryGetValue(n, out t) ? t : null; }
        public void SetTexture(string n, Texture t) { textures[n] = t; }
        /// <summary>
        /// This is true only for names set through this material, whereas Unity's HasProperty asks
        /// whether the material's shader declares the property.
        /// </summary>
        public bool HasProperty(string n) { return floats.ContainsKey(n) || colors.ContainsKey(n) || textures.ContainsKey(n); }
    }

    public class Renderer : Component
    {
        Material _shared, _own;
        int _ownerId;
        internal bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool castShadows, receiveShadows;
        public int sortingOrder;
        public bool isVisible { get { return isEnabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return _shared; } set { _shared = value; _own = null; } }
        // As in Unity: the first use of .material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (_own == null || _ownerId != GetInstanceID())
                {
                    _own = _shared == null ? new Material((Shader)null) : new Material(_shared);
                    if (_shared != null) _own.name = _shared.name + " (Instance)";
                    _shared = _own; _ownerId = GetInstanceID();
                }
                return _own;
            }
            set { _shared = _own = value; _ownerId = GetInstanceID(); }
        }
        /// <summary>
        /// These arrays always hold one slot, and setting them keeps only element 0, whereas Unity
        /// keeps one material per submesh.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }
        public Material[] sharedMaterials { get { return new[] { _shared }; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
        /// <summary>
        /// These bounds are only a box at the transform position sized by its absolute lossy scale,
        /// whereas Unity gives the world-space box around the drawn mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public void SetVertexCount(int n) { } public void SetWidth(float a, float b) { } public void SetColors(Color a, Color b) { } }

    /// <summary>
    /// Clear, RecalculateBounds and RecalculateNormals do nothing here, so bounds never follows
    /// vertices, unlike Unity, which recomputes it.
    /// </summary>
    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public int[] triangles = new int[0]; public Vector2[] uv = new Vector2[0]; public Color[] colors = new Color[0]; public Bounds bounds; public void Clear() { } public void RecalculateBounds() { } public void RecalculateNormals() { } }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
        public int anisoLevel;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// No image is decoded and width and height stay as they were, so any non-empty array gives
        /// true, whereas Unity fails on data that is not PNG or JPG and resizes the texture to the
        /// image.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void SetPixel(int x, int y, Color c) { }
        /// <summary>
        /// SetPixel ignores its colour, so GetPixel always gives Color.clear, unlike Unity, which
        /// keeps the set pixels.
        /// </summary>
        public Color GetPixel(int x, int y) { return Color.clear; }
        public void Apply() { }
        public void Resize(int w, int h) { width = w; height = h; }
        /// <summary>
        /// This always gives an empty array, whereas Unity returns the encoded PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is dropped here, whereas Unity keeps it as the texture's depth buffer
        /// setting.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public bool isPowerOfTwo;
        public static RenderTexture active;
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material;
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public TextAlignment alignment = TextAlignment.Left;
        public int fontSize;
        public FontStyle fontStyle;
        public float characterSize = 1f, lineSpacing = 1f, offsetZ, tabSize = 4f;
        public bool richText = true;
        public Font font;
    }
}

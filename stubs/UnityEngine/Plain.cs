// Stand-in for the Unity engine's rendering, animation and physics types: plain objects that
// hold their values and draw, play or simulate nothing; a ray hits nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct EmissionModule
        {
            internal ParticleSystem owner;
            public MinMaxCurve rateOverTime { get { return owner.mRate; } set { owner.mRate = value; } }
        }

        MinMaxCurve mRate = 10f;
        bool mPlaying;

        public bool isPlaying { get { return mPlaying; } }
        public EmissionModule emission { get { return new EmissionModule { owner = this }; } }
        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
        /// <summary>
        /// Simulate does nothing in this stub, while Unity's ParticleSystem.Simulate fast-forwards
        /// the particles by t seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true) { }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        /// <summary>
        /// The event is dropped in this stub, unlike Unity, where AddEvent adds it to the clip so
        /// that it fires during playback.
        /// </summary>
        public void AddEvent(AnimationEvent evt) { }
    }

    public class AnimationEvent
    {
        public string functionName;
        public Object objectReferenceParameter;
        public float time;
    }

    /// <summary>Plays nothing: a scene's named clips are prefab data, so it holds none and isPlaying stays false.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get { return false; } }
        public bool Play() { return clip != null; }
        public bool Play(string animation) { return false; }
        public void Stop() { }
        public AnimationClip GetClip(string name) { return null; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// A new Shader comes back for any name in this stub, whereas Unity's Shader.Find returns
        /// null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        public Shader shader;
        public Color color = Color.white;
        public int renderQueue = 2000;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Material(Shader shader) { this.shader = shader; }
        public void SetTexture(string name, Texture value) { mTextures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return mTextures.TryGetValue(name, out t) ? t : null; }
        /// <summary>
        /// SetFloat stores nothing in this stub, unlike Unity's Material, which keeps the value for
        /// the shader property.
        /// </summary>
        public void SetFloat(string name, float value) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public int vertexCount { get { return vertices.Length; } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Renderer : Component
    {
        public Material material = new Material((Shader)null);
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag, angularDrag, gravityScale = 1f;
    }

    public class Collision2D
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; }
        public Vector3 point { get; }
        public Vector2 textureCoord { get; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    /// <summary>No physics scene exists here: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public struct Resolution
    {
    }

    public enum RenderTextureFormat { ARGB32 = 0 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
        /// <summary>
        /// Create allocates nothing in this stub and still reports success.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { }
    }

    /// <summary>Draws nothing.</summary>
    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    /// <summary>Draws nothing.</summary>
    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
    }
}

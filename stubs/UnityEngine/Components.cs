// Stand-in for Unity's built-in components and assets: renderers, text, audio, 2D physics bodies and colliders,
// the camera and the point pick of Physics2D.Raycast. They hold the values set on them; nothing is drawn,
// played or simulated.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Material : Object { public Color color = Color.white; }
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
        internal override void CopyState() { material = new Material { color = material.color }; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public float characterSize = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { playCount++; }
        public void PlayOneShot(AudioClip c, float volumeScale) { playCount++; }
    }

    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, drag, angularVelocity;
        public bool isKinematic, simulated = true, freezeRotation;
        public RigidbodyType2D bodyType;
        public Vector2 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>No simulation: an impulse changes the velocity at once, a force is ignored.</summary>
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode) { if (mode == ForceMode2D.Impulse) velocity += force / mass; }
        public void MovePosition(Vector2 p) { position = p; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual bool Contains(Vector2 p) { return false; }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            float hx = Mathf.Abs(size.x * s.x) / 2, hy = Mathf.Abs(size.y * s.y) / 2;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            return p.x >= cx - hx && p.x <= cx + hx && p.y >= cy - hy && p.y <= cy + hy;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            Vector2 center = new Vector2(c.x + offset.x * s.x, c.y + offset.y * s.y);
            return Vector2.Distance(center, p) <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D>(); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector2 point;
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>A zero-length ray: picks the nearest active collider (smallest z) under the point in the mask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D hit = UnityHost.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && c.Contains(origin))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, 0, ~0); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, ~0); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 3.6f;
        public bool orthographic = true;
        public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string lastTrigger;
        public void Play(string stateName) { lastTrigger = stateName; }
        public void SetTrigger(string n) { lastTrigger = n; }
        public void SetBool(string n, bool v) { }
    }
}

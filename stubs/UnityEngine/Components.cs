// Stand-in for the Unity engine's components: physics, animation, rendering, sound, text assets
// and the camera. They keep what the scripts set, so the example and the tests can read it back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // The radius grows with the object's scale.
        internal float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        internal bool Overlaps(CircleCollider2D other) => Vector3.Distance((Vector2)transform.position, (Vector2)other.transform.position) < worldRadius + other.worldRadius;

        // Distance along a unit direction to where the ray enters the circle; 0 from inside.
        internal float? Cast(Vector2 origin, Vector2 direction)
        {
            Vector2 f = origin - (Vector2)transform.position;
            float b = Vector2.Dot(f, direction);
            float c = Vector2.Dot(f, f) - worldRadius * worldRadius;
            if (c <= 0)
            {
                return 0;
            }
            float disc = b * b - c;
            if (disc < 0 || b > 0)
            {
                return null;
            }
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        // Hits sorted by distance.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (CircleCollider2D c in Engine.colliders)
            {
                if (c.enabled && c.gameObject.activeInHierarchy && c.Cast(origin, dir) is float d && d <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin + dir * d, distance = d });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return RaycastAll(origin, direction, distance).FirstOrDefault();
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];

        // As in Unity, materials reads and writes copies of the array, and material is the first.
        public Material[] materials { get => (Material[])slots.Clone(); set => slots = (Material[])value.Clone(); }
        public Material material { get => slots.Length > 0 ? slots[0] : null; set => slots = new[] { value }.Concat(slots.Skip(1)).ToArray(); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute, loop;
        public float volume = 1;
        public AudioClip clip;
        // Every clip started, in order.
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip shot) => played.Add(shot);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    // An orthographic camera: orthographicSize world units from the centre to the top edge.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        float unitsPerPixel => orthographicSize * 2 / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel, transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3((position.x - transform.position.x) / unitsPerPixel + Screen.width / 2f, (position.y - transform.position.y) / unitsPerPixel + Screen.height / 2f, position.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only named by a using directive; nothing in it is called.
    public static class SceneManager
    {
    }
}

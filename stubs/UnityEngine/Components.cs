// Stand-in for the engine's built-in components and assets: Camera, BoxCollider and Physics,
// AudioSource, Animator, Animation, SpriteRenderer, ParticleSystem, Sprite, Material, Textures and
// the UI Text and Image. No renderer, physics engine or audio output: each keeps the state that
// the scripts set and read.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic projection along +z from the camera's position; screen (0,0) is the bottom left.</summary>
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
        public float aspect => (float)Screen.width / Screen.height;
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (w.x - c.x) / UnitsPerPixel, Screen.height / 2f + (w.y - c.y) / UnitsPerPixel, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public sealed class BoxCollider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Where the ray enters the box (position + center, size x lossyScale, rotation ignored), or -1.</summary>
        internal float Hit(Ray ray)
        {
            var mid = transform.position + Vector3.Scale(center, transform.lossyScale);
            var half = Vector3.Scale(size, transform.lossyScale) / 2;
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { mid.x - Math.Abs(half.x), mid.y - Math.Abs(half.y), mid.z - Math.Abs(half.z) };
            float[] hi = { mid.x + Math.Abs(half.x), mid.y + Math.Abs(half.y), mid.z + Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return far < Math.Max(near, 0) ? -1 : Math.Max(near, 0);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active scene object that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            hit.distance = float.MaxValue;
            foreach (var box in Scene.objects.Where(o => o.Running).SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                float t = box.enabled ? box.Hit(ray) : -1;
                if (t >= 0 && t < hit.distance) { hit.collider = box; hit.distance = t; }
            }
            return hit.collider != null;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool mute;
        float startedAt = float.MinValue;
        /// <summary>True while its clip plays, by the clip's length.</summary>
        public bool isPlaying => clip != null && Time.realTime < startedAt + clip.length;
        public void Play() { startedAt = Time.realTime; }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played (the stand-in's own: what the player would see move).</summary>
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public sealed class AnimationState
    {
        public float normalizedTime, speed = 1;
    }

    public sealed class Animation : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
        public AnimationState this[string clipName] => states.TryGetValue(clipName, out var s) ? s : states[clipName] = new AnimationState();
        public void Play(string clipName) { }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class ParticleSystem : Component
    {
        public bool enableEmission = true;
        /// <summary>The particles emitted (the stand-in's own).</summary>
        public int emitted;
        public void Play() { }
        public void Emit(int count) { emitted += count; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
        public int width, height;
        internal bool released;
        internal override bool Alive => !released;
    }

    /// <summary>Holds an image's PNG bytes and reads its size from the PNG header; nothing is drawn.</summary>
    public sealed class Texture2D : Texture
    {
        byte[] png;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public byte[] EncodeToPNG() => png ?? new byte[0];

        internal void LoadImage(byte[] data)
        {
            png = data;
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
        }
    }

    namespace UI
    {
        public sealed class Text : Behaviour
        {
            public string text = "";
        }

        public sealed class Image : Behaviour
        {
            public Sprite sprite;
        }
    }

    namespace Events
    {
        /// <summary>Only for the namespace, which Control_Rifle names.</summary>
        public sealed class UnityEvent { }
    }
}

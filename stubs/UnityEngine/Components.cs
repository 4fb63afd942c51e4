// Stand-in for the Unity 4 engine's camera, rendering, text, sound and animation components: plain
// state that the scripts set and the host reads. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera; the first one tagged MainCamera is Camera.main.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    /// <summary>Its bounds are the host-set size around the object, scaled with it.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
        Material shared;

        public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }

        /// <summary>
        /// Bounds come from the size field set by the host, scaled by lossyScale, unlike Unity,
        /// which takes them from the mesh or sprite.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastOneShot;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>A clip plays for its length, in game time.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        float end;

        public AnimationClip clip { get; private set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips[newName] = clip;
        }

        public bool Play(string animation)
        {
            AnimationClip found;
            if (!clips.TryGetValue(animation, out found)) return false;
            clip = found;
            end = Time.time + found.length;
            return true;
        }

        /// <summary>
        /// This stub does no blending: CrossFade starts the clip at once, as Play does, where Unity
        /// fades between clips over time.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }

        public bool isPlaying { get { return clip != null && Time.time < end; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
    }
}

// Stand-in for the UnityEngine components and assets that src/ uses: animation, audio, sprites,
// materials, 2D physics queries and the layers. Each keeps what it is told so that it can be read
// back; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // Host side: the state played last.
        public string state;

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Unity plays the clip once on this source; this stub's empty body plays nothing.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        // In the main camera's view.
        public bool isVisible
        {
            // Unity counts a renderer as visible to any camera, the scene view included; this stub
            // checks only the main camera's rectangle.
            get
            {
                Camera camera = Camera.main;
                if (camera == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Vector3 d = transform.position - camera.transform.position;
                return Math.Abs(d.y) <= camera.orthographicSize && Math.Abs(d.x) <= camera.orthographicSize * Screen.width / Screen.height;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        // Host side: the box the collider covers, centred on its object.
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (GameObject o in Host.objects)
            {
                Collider2D collider = o.GetComponent<Collider2D>();
                if (collider == null || !collider.enabled || !o.activeInHierarchy || (layerMask & 1 << o.layer) == 0)
                {
                    continue;
                }
                // Unity tests each collider's real shape, with its rotation and scale; this stub
                // treats every collider as an unrotated box of its size around the object's
                // position.
                Vector3 centre = o.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - collider.size.x / 2, 0f);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - collider.size.y / 2, 0f);
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return collider;
                }
            }
            return null;
        }
    }

    public struct LayerMask
    {
        // The project's layers, numbered from the first user layer.
        static readonly string[] layers = { "Ground", "caugo" };

        public static int NameToLayer(string layerName)
        {
            int index = Array.IndexOf(layers, layerName);
            return index < 0 ? -1 : index + 8;
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
    }
}

// Stand-in for the Unity engine: cameras, renderers, materials, particle systems and text assets.
// Nothing is drawn; these hold the values that the scripts set and read.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// A ray from the camera along its forward, turned by the pixel's offset from the screen
        /// centre (fieldOfView spans Screen.height).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float tan = (float)Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad), half = Screen.height / 2f;
            Vector3 local = new Vector3((pixel.x - Screen.width / 2f) / half * tan, (pixel.y - half) / half * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = new Color(1, 1, 1);

        public Material(Shader shader) { this.shader = shader; }

        public void CopyPropertiesFromMaterial(Material mat) { color = mat.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [NonSerialized] bool own;

        /// <summary>The first read gives the renderer its own copy, so tinting it leaves the others.</summary>
        public Material material
        {
            get
            {
                if (!own && shared != null)
                {
                    Material copy = new Material(shared.shader) { name = shared.name };
                    copy.CopyPropertiesFromMaterial(shared);
                    shared = copy;
                }
                own = true;
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        Color color;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public Color startColor
            {
                get { return system.color; }
                set { system.color = value; }
            }
        }

        public struct Particle { }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }
}

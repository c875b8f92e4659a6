// Stand-in for the Unity engine's rendering, physics and loading: Material, Texture2D, Renderer, Camera, BoxCollider,
// Physics.Raycast on the pointed object, WWW from file URLs and Resources.Load. Nothing is drawn; `look` prints the scene.
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }

        public bool HasProperty(string property) { return property == "_Color"; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        readonly string file;

        internal Texture2D(string file) { this.file = file; }

        // The engine's placeholder for an image that could not be loaded: 8 x 8, the same pixels every time.
        internal static Texture2D Placeholder()
        {
            var t = new Texture2D(null) { name = "placeholder", width = 8, height = 8 };
            t.pixels = Enumerable.Range(0, 64).Select(i => (i / 8 + i) % 2 == 0 ? new Color(1, 0, 1) : Color.black).ToArray();
            return t;
        }

        // A decoded PNG or JPEG, or null when the file is missing or no image.
        internal static Texture2D Load(string path)
        {
            try
            {
                using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
                {
                    return new Texture2D(path) { name = Path.GetFileName(path), width = image.Width, height = image.Height };
                }
            }
            catch (Exception) { return null; }
        }

        public Color[] GetPixels()
        {
            if (pixels == null)
            {
                using (var image = new Bitmap(file))
                {
                    pixels = new Color[width * height];
                    for (int i = 0; i < pixels.Length; i++)
                    {
                        var p = image.GetPixel(i % width, height - 1 - i / width);
                        pixels[i] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                    }
                }
            }
            return pixels;
        }
    }

    public class TextAsset : Object { }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownCopy;

        // The first read gives this renderer its own copy of its material; later reads return that copy.
        public Material material
        {
            get
            {
                if (!ownCopy && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownCopy = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownCopy = false; }
        }
    }

    public class BoxCollider : Component { }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public int cullingMask = -1;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        // The ray goes through the pointed point: Physics.Raycast needs only its camera.
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray { camera = this }; }
    }

    public struct Ray
    {
        internal Camera camera;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        // The ray hits the pointed object when it is active, has a BoxCollider and its layer is seen by the ray's camera.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            GameObject target = Input.pointed;
            if (!target || !target.activeInHierarchy || !target.GetComponent<BoxCollider>() || (ray.camera.cullingMask & (1 << target.layer)) == 0)
            {
                return false;
            }
            hit.transform = target.transform;
            hit.point = Input.mousePosition;
            return true;
        }
    }

    // Reads a file: URL (any number of slashes, %-escapes) from disk. A missing or unreadable file gives the placeholder.
    public class WWW
    {
        readonly string url;
        Texture2D loaded;

        public WWW(string url) { this.url = url; }

        public Texture2D texture
        {
            get
            {
                if (loaded == null)
                {
                    string path = url.StartsWith("file:") ? "/" + Uri.UnescapeDataString(url.Substring(5)).TrimStart('/') : url;
                    loaded = Texture2D.Load(path) ?? Texture2D.Placeholder();
                }
                return loaded;
            }
        }
    }

    public static class Resources
    {
        // A Material showing the image Assets/Resources/<path>.png or .jpg; null when there is none.
        public static Object Load(string path, Type type)
        {
            string file = Application.dataPath + "/Resources/" + path;
            Texture2D image = Texture2D.Load(file + ".png") ?? Texture2D.Load(file + ".jpg");
            return image == null ? null : new Material { name = Path.GetFileName(path), mainTexture = image };
        }
    }

    public class ExecuteInEditMode : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

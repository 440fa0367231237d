// Stand-in for the Unity engine, not Unity itself: physics, rendering, sound and texture
// components, written from how the scripts in src/ use them. Settings are plain public fields.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity;

        /// <summary>
        /// Changes the velocity at once by force × Time.deltaTime / mass, unlike Unity, where
        /// AddForce takes effect in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
        }
    }

    /// <summary>
    /// Every collider acts as a trigger; two touch when their bounding spheres overlap.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual float extent
        {
            get { return 0; }
        }

        internal float reach
        {
            get
            {
                Vector3 s = transform.localScale;
                return extent * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float extent
        {
            get { return radius; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float extent
        {
            get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, unlike Unity, where
        /// it turns false when such a clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class GUITexture : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public bool isReadable = true;
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color32[] GetPixels32()
        {
            CheckReadable();
            return Array.ConvertAll(pixels, c => new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255)));
        }

        /// <summary>
        /// Samples at u, v (0..1) between the four nearest pixel centres, clamped at the edges.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            CheckReadable();
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            Color bottom = Mix(Pixel(x0, y0), Pixel(x0 + 1, y0), x - x0);
            Color top = Mix(Pixel(x0, y0 + 1), Pixel(x0 + 1, y0 + 1), x - x0);
            return Mix(bottom, top, y - y0);
        }

        private void CheckReadable()
        {
            if (!isReadable)
            {
                throw new UnityException("Texture '" + name + "' is not readable.");
            }
        }

        private Color Pixel(int x, int y)
        {
            return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        }

        private static Color Mix(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    /// <summary>
    /// A UI rect; its screen point is its transform's x, y.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Ignores the camera and the rect's rotation and scale and always returns true, unlike
        /// Unity, which projects the point onto the rect's plane and returns false when it cannot.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 at = rect.transform.position;
            localPoint = new Vector2(screenPoint.x - at.x, screenPoint.y - at.y);
            return true;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

// Stand-in for Unity's rendering types on a host with no display: plain holders that keep what is set; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }

        // Half the view height in world units (Unity's default 5); the view is centred on the camera's position.
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera tagged "MainCamera", as in Unity; null when the scene has none.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                    if (cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.CompareTag("MainCamera")) return cam;
                return null;
            }
        }

        float ViewHeight => orthographicSize * 2f;
        float ViewWidth => ViewHeight * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Camera rotation and perspective projection are ignored, and the aspect ratio always
            // comes from the fixed Screen size, so this maps points as if the camera were an
            // unrotated orthographic one; Unity uses the camera's own projection, transform and
            // pixel rect.
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / ViewWidth + 0.5f, (position.y - c.y) / ViewHeight + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * ViewWidth, c.y + (position.y - 0.5f) * ViewHeight, c.z + position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
            => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        /// <summary>
        /// Draws nothing, so a targetTexture keeps whatever it held; Unity renders the camera's
        /// view into it.
        /// </summary>
        public void Render() { }
    }

    public class Material : Object
    {
        internal Material(string name) { this.name = name; }

        public Material(Material source) { name = source.name; }
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        // Unity renders with its default material when none was assigned.
        public Material material
        {
            // The getter returns the assigned material itself, so every renderer given that
            // material shares it; Unity's material getter makes a copy for this renderer on first
            // access.
            get { return _material ?? (_material = new Material("Default-Material")); }
            set { _material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[2];

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            _positions[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly TextureFormat _format;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _format = textureFormat;
        }

        // There is no frame buffer to read: the pixels stay black.
        public void ReadPixels(Rect source, int destX, int destY) { }

        // A real PNG of the texture's (black) pixels.
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width), h = Math.Max(1, height);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 3]; // filter byte 0, then RGB
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;  // bit depth
            header[9] = 2;  // colour type: RGB
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[12 + data.Length];
            WriteInt(buf, 0, data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            Array.Copy(data, 0, buf, 8, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(buf, 8 + data.Length, (int)~crc);
            s.Write(buf, 0, buf.Length);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public struct ParticleSystemMinMaxCurve
    {
        public float constant { get; set; }

        public static implicit operator ParticleSystemMinMaxCurve(float constant) => new ParticleSystemMinMaxCurve { constant = constant };
    }

    public struct ParticleSystemMinMaxGradient
    {
        public Color color { get; set; }

        public static implicit operator ParticleSystemMinMaxGradient(Color color) => new ParticleSystemMinMaxGradient { color = color };
    }

    public class ParticleSystem : Component
    {
        ParticleSystemMinMaxCurve _startSize = 1f;
        ParticleSystemMinMaxCurve _startSpeed = 5f;
        ParticleSystemMinMaxGradient _startColor = Color.white;

        public uint randomSeed { get; set; }
        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        // Nothing is simulated, so emitted particles are not kept.
        public void Emit(int count) { }

        // Like Unity's, a view onto its system: setting a property on a copy changes the system.
        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public ParticleSystemMinMaxCurve startSize { get => _system._startSize; set => _system._startSize = value; }
            public ParticleSystemMinMaxCurve startSpeed { get => _system._startSpeed; set => _system._startSpeed = value; }
            public ParticleSystemMinMaxGradient startColor { get => _system._startColor; set => _system._startColor = value; }
        }
    }
}

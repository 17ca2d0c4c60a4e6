// Stand-in for the Unity engine's assets and plain components: Resources (text assets, prefabs from
// their JSON files, blank placeholders for art), TextAsset, Sprite, AudioClip, Material, Texture2D
// (blank pixels, a valid PNG), AudioSource, AudioListener, Camera, ParticleSystem, Canvas.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Texture : Object { public int width, height; }

    public class Material : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        public void SetFloat(string property, float value) { _floats[property] = value; }
        public float GetFloat(string property) { float v; _floats.TryGetValue(property, out v); return v; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        byte[] _pixels;
        internal Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; _pixels = new byte[width * height * 3]; }
        /// <summary>
        /// format and mipChain are ignored, and pixels are always three bytes each, while Unity
        /// honours the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Clears the pixels to black instead of copying them from the screen and ignores source
        /// and destination; Unity reads the rendered pixels there.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(_pixels, 0, _pixels.Length); }
        public void Apply() { }
        public void Compress(bool highQuality) { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(_pixels, y * width * 3, width * 3); }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4], crc = new byte[4];
            BigEndian(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body, 0, body.Length);
            uint c = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            BigEndian(crc, 0, (int)~c);
            s.Write(crc, 0, 4);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        internal static void ClearCache() { s_cache.Clear(); }
        internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Loads synchronously and hands back the asset at once; Unity's request finishes over
        /// later frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }

        static Object Load(string path, Type type)
        {
            string file = Path.Combine(Folder, path);
            Object asset;
            if (s_cache.TryGetValue(path, out asset)) return type.IsInstanceOfType(asset) ? asset : null;
            if (File.Exists(file + ".json") && type.IsAssignableFrom(typeof(GameObject))) asset = PrefabLoader.Load(path, File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".txt") && type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Texture2D))
                asset = (Object)Activator.CreateInstance(type, true);
            else return null;
            asset.name = Path.GetFileName(path);
            return s_cache[path] = asset;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour { }
    public class Camera : Behaviour { }
    public class ParticleSystem : Component { public void Play() { } }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

// Stand-in for the Unity engine's assets and drawing: TextAsset, Sprite, Texture2D (a real PNG
// encoder; its pixels stay blank, as there is no renderer), AudioClip/AudioSource (no audio
// device), Animator, Renderer/Material and the immediate-mode GUI, which keeps the texts it was
// given in the frame so the host can read them.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // There is no audio device: the source keeps the last clip it was asked to play.
        internal AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public class Animator : Behaviour
    {
        internal string state;
        internal float normalizedTime;

        public void Play(string stateName) { Play(stateName, -1, 0); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }

        public override string ToString() { return state + " at " + normalizedTime; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public override string ToString() { return string.Join(", ", floats.Select(p => p.Key + "=" + p.Value)); }
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // No renderer draws the screen, so the read leaves the pixels blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                z.Write(new byte[(width * 3 + 1) * height]);
            }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            foreach (var b in chunk.AsSpan(4, data.Length + 4))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(data.Length + 8), ~crc);
            png.Write(chunk);
        }
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // host: the texts drawn in the last frame's OnGUI.
        public static readonly List<string> texts = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { texts.Add(text); }

        public static string TextArea(Rect position, string text)
        {
            texts.Add(text);
            return text;
        }
    }
}

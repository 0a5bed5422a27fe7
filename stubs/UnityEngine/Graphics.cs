// Stand-in for the Unity engine's textures: plain objects that hold their size and draw nothing.
// A texture encodes to a blank PNG of its size, and loading a PNG takes its size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }

        /// <summary>
        /// Both bodies are empty, so this stub keeps no pixels. In Unity, ReadPixels copies pixels
        /// from the active render target and Apply uploads pixel changes to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply(bool updateMipmaps = true) { }

        /// <summary>A blank (transparent) PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the size of a PNG; false for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only the size is read from a PNG header. Unity's LoadImage also accepts JPG data and
            // replaces the texture's pixels with the decoded image.
            if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }
}

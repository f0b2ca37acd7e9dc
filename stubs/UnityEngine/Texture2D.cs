// Stand-in for UnityEngine (not the real engine): Texture2D, an RGBA pixel array that can be written out as a PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        static uint[] s_CrcTable;
        Color32[] m_Pixels;
        int m_Width;
        int m_Height;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        /// <summary>
        /// Only the format property is set: the pixels stay 32-bit RGBA whatever the format, and no
        /// mip levels are made, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
            format = textureFormat;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        public override int width
        {
            get { return m_Width; }
            set { }
        }

        public override int height
        {
            get { return m_Height; }
            set { }
        }

        // Changes the size; the pixels become blank, as in Unity.
        public bool Resize(int w, int h)
        {
            m_Width = Math.Max(0, w);
            m_Height = Math.Max(0, h);
            m_Pixels = new Color32[m_Width * m_Height];
            return true;
        }

        /// <summary>
        /// Coordinates outside the texture are ignored here, while Unity clamps or repeats them by
        /// the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
            {
                m_Pixels[y * m_Width + x] = color;
            }
        }

        /// <summary>
        /// Always clamps here, while Unity clamps or repeats by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Color.clear;
            }
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        /// <summary>
        /// An array of the wrong length is copied as far as it fits here; Unity rejects an array
        /// whose length is not the pixel count.
        /// </summary>
        public void SetPixels32(Color32[] colors)
        {
            if (colors != null)
            {
                Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
            }
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])m_Pixels.Clone();
        }

        /// <summary>
        /// The mip level is ignored, as there is only one level; Unity returns that level's pixels.
        /// </summary>
        public Color32[] GetPixels32(int miplevel)
        {
            return GetPixels32();
        }

        public Color[] GetPixels()
        {
            return Array.ConvertAll(m_Pixels, c => (Color)c);
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels32(Array.ConvertAll(colors, c => (Color32)c));
        }

        // Bilinear sample at u, v in 0..1, with pixel centres at (i + 0.5) / size and edges clamped, as in Unity.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * m_Width - 0.5f;
            float y = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float fx = x - x0;
            float fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        // Copies the rect of the active render texture, or of the screen when none is active, to destX, destY.
        // Nothing is drawn, so both read as opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    SetPixel(destX + x, destY + y, Color.black);
                }
            }
        }

        /// <summary>
        /// Does nothing here; Unity uploads the pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false)
        {
        }

        // An 8-bit RGBA PNG; rows go top first, while the texture's row 0 is its bottom, as in Unity.
        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[m_Height * (m_Width * 4 + 1)];
            int o = 0;
            for (int row = m_Height - 1; row >= 0; row--)
            {
                raw[o++] = 0;
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = m_Pixels[row * m_Width + x];
                    raw[o++] = c.r;
                    raw[o++] = c.g;
                    raw[o++] = c.b;
                    raw[o++] = c.a;
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
            {
                zs.Write(raw, 0, raw.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            WriteBigEndian(ihdr, 0, (uint)m_Width);
            WriteBigEndian(ihdr, 4, (uint)m_Height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Takes the size from a PNG header, and the pixels from a PNG as EncodeToPNG writes them. False for anything else.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 0x50 || data[2] != 0x4E || data[3] != 0x47
                || data[12] != (byte)'I' || data[13] != (byte)'H' || data[14] != (byte)'D' || data[15] != (byte)'R')
            {
                return false;
            }
            Resize((int)ReadBigEndian(data, 16), (int)ReadBigEndian(data, 20));
            ReadPixels(data);
            return true;
        }

        // The pixels of an 8-bit RGBA PNG whose rows are unfiltered, as EncodeToPNG writes them;
        // any other PNG keeps blank pixels.
        void ReadPixels(byte[] data)
        {
            MemoryStream idat = new MemoryStream();
            for (int at = 8; at + 8 <= data.Length; )
            {
                int length = (int)ReadBigEndian(data, at);
                if (data[at + 4] == 'I' && data[at + 5] == 'D' && data[at + 6] == 'A' && data[at + 7] == 'T')
                {
                    idat.Write(data, at + 8, length);
                }
                at += length + 12;
            }
            if (data[24] != 8 || data[25] != 6 || idat.Length == 0)
            {
                return;
            }
            idat.Position = 0;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress))
            {
                zs.CopyTo(raw);
            }
            byte[] rows = raw.ToArray();
            int stride = m_Width * 4 + 1;
            for (int y = 0; y < m_Height; y++)
            {
                if (rows.Length < (y + 1) * stride || rows[y * stride] != 0)
                {
                    return;
                }
            }
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    int o = y * stride + 1 + x * 4;
                    m_Pixels[(m_Height - 1 - y) * m_Width + x] = new Color32(rows[o], rows[o + 1], rows[o + 2], rows[o + 3]);
                }
            }
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteBigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteBigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte[] buf, int start, int count)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = start; i < start + count; i++)
            {
                crc = s_CrcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static uint ReadBigEndian(byte[] b, int at)
        {
            return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.m_Pixels = (Color32[])m_Pixels.Clone();
            return copy;
        }
    }
}

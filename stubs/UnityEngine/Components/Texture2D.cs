// Stand-in for Unity's UnityEngine.Texture2D: a pixel buffer (rows from the bottom) that can be read, written
// and encoded; nothing draws into it, so ReadPixels reads black.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private static Texture2D s_White;
		private Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			base.width = width;
			base.height = height;
			format = textureFormat;
			m_Pixels = new Color[width * height];
		}

		public TextureFormat format { get; private set; }

		public static Texture2D whiteTexture
		{
			get
			{
				if (s_White == null)
				{
					s_White = new Texture2D(4, 4);
					s_White.SetPixels(Array.ConvertAll(s_White.m_Pixels, c => Color.white));
				}
				return s_White;
			}
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

		public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, m_Pixels.Length); }

		public Color32[] GetPixels32() { return Array.ConvertAll(m_Pixels, c => (Color32)c); }

		public void SetPixels32(Color32[] colors) { m_Pixels = Array.ConvertAll(colors, c => (Color)c); }

		// Copies from the screen or the active render texture, where nothing is drawn: the area turns black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) m_Pixels[(destY + y) * width + destX + x] = Color.black;
		}

		// Pixels are kept as they are set; there is no GPU copy to upload.
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				Put(header, 0, (uint)width);
				Put(header, 4, (uint)height);
				header[8] = 8;
				header[9] = 6;
				WriteChunk(png, "IHDR", header);
				using (MemoryStream raw = new MemoryStream())
				{
					using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
					{
						// PNG rows run from the top.
						for (int y = height - 1; y >= 0; y--)
						{
							z.WriteByte(0);
							for (int x = 0; x < width; x++)
							{
								Color32 c = m_Pixels[y * width + x];
								z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
							}
						}
					}
					WriteChunk(png, "IDAT", raw.ToArray());
				}
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		// No JPEG encoder here: the image comes PNG-encoded.
		public byte[] EncodeToJPG() { return EncodeToPNG(); }

		private static void Put(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		private static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			Put(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1));
			}
			Put(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}
}

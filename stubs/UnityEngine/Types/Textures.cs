// Stand-in for the Unity engine's textures (Texture, Texture2D, RenderTexture): pixels kept in memory, PNG encode/decode, no GPU.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;
		private Color[] m_Pixels;

		public Texture()
		{
		}

		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }

		// Pixels start white until written (a blank placeholder reads as plain white).
		internal Color PixelAt(int x, int y)
		{
			if (m_Width <= 0 || m_Height <= 0)
			{
				return Color.white;
			}
			// Out-of-range coordinates are always clamped: (-3, 0) reads (0, 0). Unity clamps or
			// repeats them according to the texture's wrap mode.
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels == null ? Color.white : m_Pixels[y * m_Width + x];
		}

		internal void SetPixelAt(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
			{
				return;
			}
			if (m_Pixels == null)
			{
				Fill(Color.white);
			}
			m_Pixels[y * m_Width + x] = color;
		}

		internal void Fill(Color color)
		{
			m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++)
			{
				m_Pixels[i] = color;
			}
		}

		internal void Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = null;
		}
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D() : this(100, 100)
		{
		}

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height)
		{
		}

		public Color GetPixel(int x, int y) { return PixelAt(x, y); }

		public void SetPixel(int x, int y, Color color) { SetPixelAt(x, y, color); }

		public Color[] GetPixels()
		{
			Color[] result = new Color[m_Width * m_Height];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = PixelAt(i % m_Width, i / m_Width);
			}
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < colors.Length && i < m_Width * m_Height; i++)
			{
				SetPixelAt(i % m_Width, i / m_Width, colors[i]);
			}
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		// Copies from the active RenderTexture (what a camera last rendered into it).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			// With no active RenderTexture, Unity reads from the screen. Here every copied pixel
			// becomes black.
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					Color c = from != null ? from.PixelAt((int)source.x + x, (int)source.y + y) : Color.black;
					SetPixelAt(destX + x, destY + y, c);
				}
			}
		}

		public byte[] EncodeToPNG()
		{
			byte[] raw = new byte[(m_Width * 4 + 1) * m_Height];
			int p = 0;
			for (int y = m_Height - 1; y >= 0; y--)
			{
				raw[p++] = 0;
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = PixelAt(x, y);
					raw[p++] = c.r;
					raw[p++] = c.g;
					raw[p++] = c.b;
					raw[p++] = c.a;
				}
			}
			MemoryStream idat = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Optimal, true))
			{
				z.Write(raw, 0, raw.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutInt(ihdr, 0, m_Width);
			PutInt(ihdr, 4, m_Height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", idat.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Reads an 8-bit RGB or RGBA PNG (non-interlaced); other data leaves the texture unchanged and returns false.
		public bool LoadImage(byte[] data)
		{
			// Unity's LoadImage also decodes JPG, plus PNG with other colour types and bit depths.
			// Here all of those return false.
			if (data == null || data.Length < 33 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71)
			{
				return false;
			}
			int w = 0, h = 0, colorType = 0, depth = 0, interlace = 0;
			MemoryStream idat = new MemoryStream();
			for (int pos = 8; pos + 8 <= data.Length;)
			{
				int len = GetInt(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				if (type == "IHDR")
				{
					w = GetInt(data, pos + 8);
					h = GetInt(data, pos + 12);
					depth = data[pos + 16];
					colorType = data[pos + 17];
					interlace = data[pos + 20];
				}
				else if (type == "IDAT")
				{
					idat.Write(data, pos + 8, len);
				}
				pos += 12 + len;
			}
			int bpp = colorType == 6 ? 4 : (colorType == 2 ? 3 : 0);
			if (bpp == 0 || depth != 8 || interlace != 0 || w <= 0 || h <= 0)
			{
				return false;
			}
			idat.Position = 0;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
			{
				z.CopyTo(raw);
			}
			byte[] src = raw.ToArray();
			int stride = w * bpp;
			if (src.Length < (stride + 1) * h)
			{
				return false;
			}
			Resize(w, h);
			byte[] prev = new byte[stride];
			byte[] line = new byte[stride];
			for (int row = 0; row < h; row++)
			{
				int filter = src[row * (stride + 1)];
				Array.Copy(src, row * (stride + 1) + 1, line, 0, stride);
				for (int i = 0; i < stride; i++)
				{
					int a = i >= bpp ? line[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
					int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
					line[i] = (byte)(line[i] + pred);
				}
				for (int x = 0; x < w; x++)
				{
					int o = x * bpp;
					SetPixelAt(x, h - 1 - row, new Color32(line[o], line[o + 1], line[o + 2], bpp == 4 ? line[o + 3] : (byte)255));
				}
				byte[] t = prev;
				prev = line;
				line = t;
			}
			return true;
		}

		private static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : (pb <= pc ? b : c);
		}

		private static void PutInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static int GetInt(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		private static void WriteChunk(Stream s, string type, byte[] body)
		{
			byte[] head = new byte[8];
			PutInt(head, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			byte[] crcInput = new byte[4 + body.Length];
			Array.Copy(head, 4, crcInput, 0, 4);
			Array.Copy(body, 0, crcInput, 4, body.Length);
			byte[] crc = new byte[4];
			PutInt(crc, 0, (int)Crc(crcInput));
			s.Write(crc, 0, 4);
		}

		private static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte d in data)
			{
				c ^= d;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				}
			}
			return c ^ 0xFFFFFFFF;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
		}

		public bool Create()
		{
			return true;
		}

		// A camera rendering into this texture: nothing is drawn, so it holds the camera's background.
		internal void Clear(Color color)
		{
			Fill(color);
		}
	}
}

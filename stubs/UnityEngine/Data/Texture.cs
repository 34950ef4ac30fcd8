// Stand-in for Unity's engine: Texture, Texture2D (pixels kept in memory, real PNG encode/decode), RenderTexture, Sprite, Font.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }
	public enum RenderTextureFormat { Default = 7 }

	public class Texture : Object
	{
		protected int m_Width = 2, m_Height = 2;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format = TextureFormat.RGBA32;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		/// <summary>
		/// mipmap and linear are ignored, so only one level of pixels exists. In Unity, they add a
		/// mip chain and choose linear rather than sRGB sampling.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			m_Width = Math.Max(1, width); m_Height = Math.Max(1, height);
			this.format = format;
			pixels = new Color[m_Width * m_Height];
		}

		// PNG, 8-bit RGBA, rows stored top first as the format wants.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = m_Height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = pixels[y * m_Width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BE(ihdr, 0, m_Width); BE(ihdr, 4, m_Height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(o, "IHDR", ihdr);
			Chunk(o, "IDAT", z.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		// Reads 8-bit, non-interlaced PNG (grey, RGB, grey+alpha, RGBA); other data gives false.
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		/// <summary>
		/// Only PNG decodes here, and JPEG data gives false, whereas Unity's LoadImage also reads
		/// JPEG. markNonReadable is ignored, so the pixels stay readable.
		/// </summary>
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			try
			{
				if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71) return false;
				int pos = 8, w = 0, h = 0, type = 0;
				var idat = new MemoryStream();
				while (pos + 8 <= data.Length)
				{
					int len = RBE(data, pos);
					string kind = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
					if (kind == "IHDR")
					{
						w = RBE(data, pos + 8); h = RBE(data, pos + 12); type = data[pos + 17];
						if (data[pos + 16] != 8 || data[pos + 20] != 0) return false;
					}
					else if (kind == "IDAT") idat.Write(data, pos + 8, len);
					else if (kind == "IEND") break;
					pos += 12 + len;
				}
				int bpp = type == 6 ? 4 : type == 2 ? 3 : type == 4 ? 2 : type == 0 ? 1 : 0;
				if (bpp == 0 || w <= 0 || h <= 0) return false;
				idat.Position = 0;
				var raw = new MemoryStream();
				using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
				var src = raw.ToArray();
				int stride = w * bpp;
				var prev = new byte[stride];
				var cur = new byte[stride];
				var px = new Color[w * h];
				for (int row = 0; row < h; row++)
				{
					int f = src[row * (stride + 1)];
					Array.Copy(src, row * (stride + 1) + 1, cur, 0, stride);
					for (int i = 0; i < stride; i++)
					{
						int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
						int p = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
						cur[i] = (byte)(cur[i] + p);
					}
					int y = h - 1 - row;
					for (int x = 0; x < w; x++)
					{
						int k = x * bpp;
						Color32 c32 = bpp == 4 ? new Color32(cur[k], cur[k + 1], cur[k + 2], cur[k + 3])
							: bpp == 3 ? new Color32(cur[k], cur[k + 1], cur[k + 2], 255)
							: bpp == 2 ? new Color32(cur[k], cur[k], cur[k], cur[k + 1])
							: new Color32(cur[k], cur[k], cur[k], 255);
						px[y * w + x] = c32;
					}
					var t = prev; prev = cur; cur = t;
				}
				m_Width = w; m_Height = h; pixels = px;
				return true;
			}
			catch (Exception) { return false; }
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}
		static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static int RBE(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
		static uint[] crcTable;
		static void Chunk(Stream o, string kind, byte[] body)
		{
			var head = new byte[8];
			BE(head, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(kind, 0, 4, head, 4);
			o.Write(head, 0, 8);
			o.Write(body, 0, body.Length);
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; crcTable[n] = c; }
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
			foreach (var b in body) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			var tail = new byte[4];
			BE(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
			o.Write(tail, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; this.depth = depth; this.format = format; }

		/// <summary>
		/// Each call makes a new texture, and ReleaseTemporary and Release do nothing. Unity reuses
		/// pooled render textures and frees their memory on release.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { if ((object)temp != null) temp.Release(); }
		public void Release() { }
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
		public Material material;
	}
}

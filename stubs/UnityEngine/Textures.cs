// Stand-in for Unity's textures (UnityEngine.Texture, Texture2D, RenderTexture, TextureFormat, FilterMode, TextureWrapMode; engine not available here): Texture2D keeps real pixels and reads/writes PNG; nothing is drawn, so what is read back from the screen is the clear colour.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
		PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }

		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		// What Unity puts in a texture nobody has written yet.
		static readonly Color Untouched = new Color(205f / 255f, 205f / 255f, 205f / 255f, 205f / 255f);

		Color[] m_Pixels;		// row by row from the bottom row, made on first use
		/// <summary>
		/// Only reported back through format: pixels stay float colours whatever it is, while Unity
		/// stores them in this format, so an RGB24 texture there reads back alpha 1.
		/// </summary>
		TextureFormat m_Format;
		/// <summary>
		/// Stored but never read: no smaller mip levels exist here, while Unity builds a chain of
		/// them when it is true.
		/// </summary>
		bool m_MipMap;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Format = format;
			m_MipMap = mipmap;
			name = "";
		}

		/// <summary>
		/// The linear flag is dropped here; Unity uses it to mark the texture as holding linear
		/// rather than sRGB colour.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

		public override int width { get { return m_Width; } set { throw new Exception("Texture2D.width can not be set; use Resize"); } }
		public override int height { get { return m_Height; } set { throw new Exception("Texture2D.height can not be set; use Resize"); } }

		public TextureFormat format { get { return m_Format; } }

		Color[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) {
					m_Pixels = new Color[m_Width * m_Height];
					for (int i = 0; i < m_Pixels.Length; i++)
						m_Pixels[i] = Untouched;
				}
				return m_Pixels;
			}
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Clamp) {
				x = Math.Min(Math.Max(x, 0), m_Width - 1);
				y = Math.Min(Math.Max(y, 0), m_Height - 1);
			}
			else {
				x = ((x % m_Width) + m_Width) % m_Width;
				y = ((y % m_Height) + m_Height) % m_Height;
			}
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0)
				return Color.clear;
			return Pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_Width == 0 || m_Height == 0)
				return;
			Pixels[Index(x, y)] = color;
		}

		public Color GetPixelBilinear(float u, float v)
		{
			if (m_Width == 0 || m_Height == 0)
				return Color.clear;
			float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		/// <summary>
		/// The mip level is ignored here, as in every miplevel overload below, and the full-size
		/// pixels are read or written, where Unity works on the pixels of that smaller level.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return GetPixels(x, y, blockWidth, blockHeight, 0); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			Color[] pixels = Pixels;
			Color[] result = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(pixels, (y + row) * m_Width + x, result, row * blockWidth, blockWidth);
			return result;
		}

		public void SetPixels(Color[] colors) { SetPixels(colors, 0); }
		public void SetPixels(Color[] colors, int miplevel)
		{
			if (colors == null || colors.Length != m_Width * m_Height)
				throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture (" + m_Width + "x" + m_Height + ")");
			Array.Copy(colors, Pixels, colors.Length);
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Texture2D.SetPixels: array is smaller than the block");
			Color[] pixels = Pixels;
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, pixels, (y + row) * m_Width + x, blockWidth);
		}

		public Color32[] GetPixels32() { return GetPixels32(0); }
		public Color32[] GetPixels32(int miplevel)
		{
			Color[] pixels = Pixels;
			Color32[] result = new Color32[pixels.Length];
			for (int i = 0; i < pixels.Length; i++)
				result[i] = pixels[i];
			return result;
		}
		public void SetPixels32(Color32[] colors) { SetPixels32(colors, 0); }
		public void SetPixels32(Color32[] colors, int miplevel)
		{
			if (colors == null || colors.Length != m_Width * m_Height)
				throw new ArgumentException("Texture2D.SetPixels32: array size does not match the texture (" + m_Width + "x" + m_Height + ")");
			Color[] pixels = Pixels;
			for (int i = 0; i < colors.Length; i++)
				pixels[i] = colors[i];
		}

		void CheckBlock(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + " " + blockWidth + "x" + blockHeight + " in " + m_Width + "x" + m_Height + ")");
		}

		// Pixels are kept where the code reads them; there is no GPU copy to upload.
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// Unity leaves the contents undefined after a resize; they start over here.
		public bool Resize(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = null;
			return true;
		}
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			m_Format = format;
			m_MipMap = hasMipMap;
			return Resize(width, height);
		}

		// Copies from the screen (or RenderTexture.active). Nothing is drawn, so the region reads as opaque black, the camera's clear colour.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		/// <summary>
		/// Both recalculateMipMaps and the source rectangle's position are ignored here: only its
		/// width and height set how many pixels turn black, whereas Unity reads the screen at that
		/// position.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			int w = (int)source.width, h = (int)source.height;
			Color black = new Color(0f, 0f, 0f, 1f);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					if (destX + x >= 0 && destX + x < m_Width && destY + y >= 0 && destY + y < m_Height)
						Pixels[(destY + y) * m_Width + destX + x] = black;
		}

		public override string ToString() { return name + " (UnityEngine.Texture2D)"; }

		// ---- PNG ----

		// An 8-bit RGBA PNG of the pixels (top row first, as PNG stores it).
		public byte[] EncodeToPNG()
		{
			Color[] pixels = Pixels;
			byte[] raw = new byte[m_Height * (1 + m_Width * 4)];
			int o = 0;
			for (int row = m_Height - 1; row >= 0; row--) {
				raw[o++] = 0;
				for (int x = 0; x < m_Width; x++) {
					Color32 c = pixels[row * m_Width + x];
					raw[o++] = c.r; raw[o++] = c.g; raw[o++] = c.b; raw[o++] = c.a;
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(PngSignature, 0, PngSignature.Length);
			byte[] header = new byte[13];
			PutInt(header, 0, m_Width);
			PutInt(header, 4, m_Height);
			header[8] = 8;			// bit depth
			header[9] = 6;			// RGBA
			WriteChunk(png, "IHDR", header);
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
				z.Write(raw, 0, raw.Length);
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Takes the image's size and, for 8-bit non-interlaced PNG, its pixels. JPEG: the size only (pixels left blank).
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8)
				return false;
			if (IsPng(data))
				return LoadPng(data);
			int w, h;
			if (JpegSize(data, out w, out h)) {
				Resize(w, h);
				m_Format = TextureFormat.RGB24;
				return true;
			}
			return false;
		}

		static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		static bool IsPng(byte[] data)
		{
			for (int i = 0; i < 8; i++)
				if (data[i] != PngSignature[i])
					return false;
			return true;
		}

		bool LoadPng(byte[] data)
		{
			int pos = 8;
			int w = 0, h = 0, depth = 0, colorType = 0, interlace = 0;
			byte[] palette = null, alphas = null;
			MemoryStream idat = new MemoryStream();
			while (pos + 8 <= data.Length) {
				int length = GetInt(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				int start = pos + 8;
				if (length < 0 || start + length > data.Length)
					break;
				if (type == "IHDR") {
					w = GetInt(data, start);
					h = GetInt(data, start + 4);
					depth = data[start + 8];
					colorType = data[start + 9];
					interlace = data[start + 12];
				}
				else if (type == "PLTE") {
					palette = new byte[length];
					Array.Copy(data, start, palette, 0, length);
				}
				else if (type == "tRNS") {
					alphas = new byte[length];
					Array.Copy(data, start, alphas, 0, length);
				}
				else if (type == "IDAT")
					idat.Write(data, start, length);
				else if (type == "IEND")
					break;
				pos = start + length + 4;
			}
			if (w <= 0 || h <= 0)
				return false;
			Resize(w, h);
			m_Format = TextureFormat.ARGB32;
			int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
			if (depth != 8 || interlace != 0 || channels == 0)
				return true;
			byte[] raw;
			try {
				MemoryStream inflated = new MemoryStream();
				using (ZLibStream z = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress))
					z.CopyTo(inflated);
				raw = inflated.ToArray();
			}
			catch (InvalidDataException) {
				return true;
			}
			int stride = w * channels;
			if (raw.Length < h * (stride + 1))
				return true;
			byte[] prev = new byte[stride], cur = new byte[stride];
			Color[] pixels = Pixels;
			for (int row = 0; row < h; row++) {
				int filter = raw[row * (stride + 1)];
				Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
				Unfilter(filter, cur, prev, channels);
				int y = h - 1 - row;
				for (int x = 0; x < w; x++) {
					int i = x * channels;
					byte r, g, b, a = 255;
					switch (colorType) {
					case 0: r = g = b = cur[i]; break;
					case 4: r = g = b = cur[i]; a = cur[i + 1]; break;
					case 2: r = cur[i]; g = cur[i + 1]; b = cur[i + 2]; break;
					case 3:
						int p = cur[i] * 3;
						r = palette != null && p + 2 < palette.Length ? palette[p] : (byte)0;
						g = palette != null && p + 2 < palette.Length ? palette[p + 1] : (byte)0;
						b = palette != null && p + 2 < palette.Length ? palette[p + 2] : (byte)0;
						if (alphas != null && cur[i] < alphas.Length) a = alphas[cur[i]];
						break;
					default: r = cur[i]; g = cur[i + 1]; b = cur[i + 2]; a = cur[i + 3]; break;
					}
					pixels[y * w + x] = new Color32(r, g, b, a);
				}
				byte[] t = prev; prev = cur; cur = t;
			}
			return true;
		}

		static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
		{
			for (int i = 0; i < cur.Length; i++) {
				int left = i >= bpp ? cur[i - bpp] : 0;
				int up = prev[i];
				int upLeft = i >= bpp ? prev[i - bpp] : 0;
				int add;
				switch (filter) {
				case 1: add = left; break;
				case 2: add = up; break;
				case 3: add = (left + up) / 2; break;
				case 4:
					int pa = Math.Abs(up - upLeft), pb = Math.Abs(left - upLeft), pc = Math.Abs(left + up - 2 * upLeft);
					add = pa <= pb && pa <= pc ? left : pb <= pc ? up : upLeft;
					break;
				default: add = 0; break;
				}
				cur[i] = (byte)(cur[i] + add);
			}
		}

		static bool JpegSize(byte[] data, out int w, out int h)
		{
			w = h = 0;
			if (data[0] != 0xFF || data[1] != 0xD8)
				return false;
			int pos = 2;
			while (pos + 9 < data.Length) {
				if (data[pos] != 0xFF) { pos++; continue; }
				int marker = data[pos + 1];
				int length = (data[pos + 2] << 8) | data[pos + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
					h = (data[pos + 5] << 8) | data[pos + 6];
					w = (data[pos + 7] << 8) | data[pos + 8];
					return w > 0 && h > 0;
				}
				pos += 2 + length;
			}
			return false;
		}

		static int GetInt(byte[] b, int o) { return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3]; }
		static void PutInt(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			byte[] head = new byte[8];
			PutInt(head, 0, body.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, body, 0, body.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			PutInt(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint[] s_CrcTable;
		static uint Crc(uint crc, byte[] b, int offset, int count)
		{
			if (s_CrcTable == null) {
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++) {
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				s_CrcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
				crc = s_CrcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public int depth;

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
			name = "";
		}
	}
}

// Stand-in for Unity's ImageConversion: PNG encoding and decoding (8-bit RGB/RGBA, grey, palette-free)
// of Texture2D pixels, with the zlib stream of .NET.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class ImageConversion
	{
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			int w = tex.width, h = tex.height;
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < w; x++) {
					Color32 c = tex.GetPixel(x, y);
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>
		/// Returns PNG bytes, not JPEG data as Unity does.
		/// </summary>
		public static byte[] EncodeToJPG(this Texture2D tex) { return EncodeToPNG(tex); }

		/// <summary>Replaces the texture's size and pixels with a PNG's; false (and unchanged) for other data.</summary>
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			try {
				// Only PNG data gets past this check. Unity's LoadImage also reads JPEG, which
				// returns false here.
				if (data == null || data.Length < 33 || data[0] != 137 || data[1] != 80) return false;
				int pos = 8, w = 0, h = 0, type = 0;
				MemoryStream idat = new MemoryStream();
				while (pos + 8 <= data.Length) {
					int len = ReadBig(data, pos);
					string name = Encoding.ASCII.GetString(data, pos + 4, 4);
					if (name == "IHDR") {
						w = ReadBig(data, pos + 8); h = ReadBig(data, pos + 12);
						// 16-bit and interlaced PNGs return false here. Unity's LoadImage decodes
						// them.
						if (data[pos + 16] != 8 || data[pos + 20] != 0) return false;
						type = data[pos + 17];
					} else if (name == "IDAT") idat.Write(data, pos + 8, len);
					pos += 12 + len;
				}
				// Palette PNGs (colour type 3) get 0 and return false here. Unity loads them.
				int bpp = type == 6 ? 4 : type == 2 ? 3 : type == 4 ? 2 : type == 0 ? 1 : 0;
				if (bpp == 0 || w <= 0 || h <= 0) return false;
				idat.Position = 0;
				MemoryStream raw = new MemoryStream();
				using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
				byte[] r = raw.ToArray();
				int stride = w * bpp;
				byte[] prev = new byte[stride], line = new byte[stride];
				Color[] px = new Color[w * h];
				for (int y = 0; y < h; y++) {
					int f = r[y * (stride + 1)];
					Array.Copy(r, y * (stride + 1) + 1, line, 0, stride);
					for (int i = 0; i < stride; i++) {
						int a = i >= bpp ? line[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
						int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
						line[i] = (byte)(line[i] + add);
					}
					for (int x = 0; x < w; x++) {
						int o = x * bpp;
						Color32 c32 = bpp >= 3 ? new Color32(line[o], line[o + 1], line[o + 2], bpp == 4 ? line[o + 3] : (byte)255)
							: new Color32(line[o], line[o], line[o], bpp == 2 ? line[o + 1] : (byte)255);
						px[(h - 1 - y) * w + x] = c32;
					}
					byte[] t = prev; prev = line; line = t;
				}
				tex.Resize(w, h);
				tex.SetPixels(px);
				return true;
			} catch (Exception) {
				return false;
			}
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}
		static int ReadBig(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }
		static void BigEndian(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }

		static void Chunk(Stream s, string name, byte[] body)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, body.Length);
			Encoding.ASCII.GetBytes(name, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			uint crc = Crc(Crc(0xffffffff, head, 4, 4), body, 0, body.Length) ^ 0xffffffff;
			byte[] c = new byte[4];
			BigEndian(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}
		static uint Crc(uint crc, byte[] d, int off, int len)
		{
			for (int i = off; i < off + len; i++) {
				crc ^= d[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}

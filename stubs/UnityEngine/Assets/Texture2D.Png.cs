// Stand-in for the Unity engine (UnityEngine): Texture2D.EncodeToPNG writes a real PNG (8-bit RGB for
// RGB24, else RGBA; rows from the top, as PNG has them, while Unity's y runs up); LoadImage reads back
// 8-bit RGB/RGBA non-interlaced PNGs (what EncodeToPNG writes) and returns false for other data.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public partial class Texture2D
	{
		static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static uint[] s_crcTable;

		public byte[] EncodeToPNG()
		{
			int channels = m_format == TextureFormat.RGB24 ? 3 : 4;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * channels];
				for (int y = height - 1; y >= 0; y--)
				{
					for (int x = 0; x < width; x++)
					{
						Color c = m_pixels[y * width + x];
						float[] v = { c.r, c.g, c.b, c.a };
						for (int k = 0; k < channels; k++) row[1 + x * channels + k] = (byte)Math.Round(Math.Clamp(v[k], 0f, 1f) * 255f);
					}
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(s_signature);
			byte[] header = new byte[13];
			WriteBE(header, 0, (uint)width);
			WriteBE(header, 4, (uint)height);
			header[8] = 8;
			header[9] = (byte)(channels == 3 ? 2 : 6);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		/// <summary>
		/// JPG data returns false in this stub, while Unity's LoadImage decodes JPG as well as PNG.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 33 || !data.AsSpan(0, 8).SequenceEqual(s_signature)) return false;
			int w = 0, h = 0, channels = 0;
			MemoryStream idat = new MemoryStream();
			for (int p = 8; p + 12 <= data.Length;)
			{
				int len = (int)ReadBE(data, p);
				string type = Encoding.ASCII.GetString(data, p + 4, 4);
				if (len < 0 || p + 12 + len > data.Length) return false;
				if (type == "IHDR")
				{
					w = (int)ReadBE(data, p + 8);
					h = (int)ReadBE(data, p + 12);
					channels = data[p + 17] == 2 ? 3 : data[p + 17] == 6 ? 4 : 0;
					if (data[p + 16] != 8 || channels == 0 || data[p + 20] != 0 || w <= 0 || h <= 0) return false;
				}
				else if (type == "IDAT") idat.Write(data, p + 8, len);
				else if (type == "IEND") break;
				p += 12 + len;
			}
			if (channels == 0) return false;
			int stride = w * channels;
			byte[] pixels = new byte[(stride + 1) * h];
			try
			{
				using ZLibStream z = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress);
				int read = 0, n;
				while (read < pixels.Length && (n = z.Read(pixels, read, pixels.Length - read)) > 0) read += n;
				if (read < pixels.Length) return false;
			}
			catch (InvalidDataException)
			{
				return false;
			}
			// Undo each row's filter in place; filtered bytes follow the filter type byte of the row.
			for (int r = 0; r < h; r++)
			{
				int o = r * (stride + 1) + 1, filter = pixels[o - 1];
				if (filter > 4) return false;
				for (int i = 0; i < stride; i++)
				{
					int a = i >= channels ? pixels[o + i - channels] : 0;
					int b = r > 0 ? pixels[o + i - stride - 1] : 0;
					int c = r > 0 && i >= channels ? pixels[o + i - channels - stride - 1] : 0;
					int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
					int pred = filter switch
					{
						1 => a,
						2 => b,
						3 => (a + b) / 2,
						4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c,
						_ => 0
					};
					pixels[o + i] = (byte)(pixels[o + i] + pred);
				}
			}
			// RGB data becomes RGB24 here, whereas Unity loads PNG data into ARGB32.
			Resize(w, h, channels == 3 ? TextureFormat.RGB24 : TextureFormat.RGBA32);
			for (int y = 0; y < h; y++)
			{
				int o = (h - 1 - y) * (stride + 1) + 1;
				for (int x = 0; x < w; x++, o += channels)
					m_pixels[y * w + x] = new Color(pixels[o] / 255f, pixels[o + 1] / 255f, pixels[o + 2] / 255f, channels == 4 ? pixels[o + 3] / 255f : 1f);
			}
			return true;
		}

		static uint ReadBE(byte[] b, int p) => (uint)(b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3]);

		static void WriteBE(byte[] b, int p, uint v)
		{
			b[p] = (byte)(v >> 24);
			b[p + 1] = (byte)(v >> 16);
			b[p + 2] = (byte)(v >> 8);
			b[p + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			byte[] chunk = new byte[12 + body.Length];
			WriteBE(chunk, 0, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			body.CopyTo(chunk, 8);
			WriteBE(chunk, 8 + body.Length, Crc(chunk, 4, 4 + body.Length));
			s.Write(chunk);
		}

		static uint Crc(byte[] b, int start, int count)
		{
			if (s_crcTable == null)
			{
				s_crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					s_crcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = start; i < start + count; i++) crc = s_crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}

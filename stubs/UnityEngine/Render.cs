// Stand-in for Unity's rendering and loading types as plain data: Renderer, Material, Shader,
// textures (Texture2D keeps its pixels and writes a real PNG), the particle emitter, and WWW,
// which reads a file or an address on this machine. Nothing is drawn: the screen is blank.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader in this stub, unlike Unity, where a name that matches no
		/// shader gives null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(Shader shader) { name = shader == null ? string.Empty : shader.name; }
	}

	public class Texture : Object
	{
		protected int m_width;
		protected int m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		readonly TextureFormat m_format;

		/// <summary>
		/// The mipmap flag is ignored here, whereas Unity builds mip levels when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
			m_format = format;
			m_pixels = new Color[width * height];
		}

		public TextureFormat format { get { return m_format; } }

		// The screen of a player with nothing drawn: black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (x + destX < m_width && y + destY < m_height) m_pixels[(y + destY) * m_width + x + destX] = Color.black;
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity uploads the changed pixels to the graphics
		/// card.
		/// </summary>
		public void Apply() { }
		public Color[] GetPixels(int miplevel) { return (Color[])m_pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { m_pixels = (Color[])colors.Clone(); }

		/// <summary>
		/// Returns the single nearest pixel, clamped to the edges, unlike Unity, which blends the
		/// neighbouring pixels and follows the texture's wrap mode.
		/// </summary>
		public Color GetPixelBilinear(float u, float v)
		{
			int x = Mathf.Clamp((int)(u * m_width), 0, m_width - 1), y = Mathf.Clamp((int)(v * m_height), 0, m_height - 1);
			return m_pixels[y * m_width + x];
		}

		public byte[] EncodeToPNG()
		{
			bool alpha = m_format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			for (int y = m_height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_width; x++)
				{
					Color c = m_pixels[y * m_width + x];
					raw.WriteByte(Byte(c.r));
					raw.WriteByte(Byte(c.g));
					raw.WriteByte(Byte(c.b));
					if (alpha) raw.WriteByte(Byte(c.a));
				}
			}
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true)) raw.WriteTo(z);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, m_width);
			BigEndian(header, 4, m_height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f) { return (byte)Mathf.Clamp((int)(f * 255f + 0.5f), 0, 255); }

		static void BigEndian(byte[] b, int at, int value)
		{
			b[at] = (byte)(value >> 24);
			b[at + 1] = (byte)(value >> 16);
			b[at + 2] = (byte)(value >> 8);
			b[at + 3] = (byte)value;
		}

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

		// A texture the size a PNG file states; its pixels stay blank.
		internal static Texture2D FromPng(byte[] png, string name)
		{
			int w = png.Length >= 24 ? png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19] : 1;
			int h = png.Length >= 24 ? png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] : 1;
			return new Texture2D(w, h, TextureFormat.RGBA32, false) { name = name };
		}
	}

	public class ParticleEmitter : Component
	{
		public float minSize;
		public float maxSize;
		public float minEmission;
		public float maxEmission;
	}

	public sealed class WWW
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly Task<byte[]> m_task;
		readonly string m_url;

		public WWW(string url)
		{
			m_url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://")) m_task = s_http.GetByteArrayAsync(url);
			else m_task = Task.Run(() => File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url));
		}

		public bool isDone { get { return m_task.IsCompleted; } }
		public string error { get { return m_task.IsFaulted ? m_task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return m_task.Status == TaskStatus.RanToCompletion ? m_task.Result : new byte[0]; } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes, m_url); } }
	}
}

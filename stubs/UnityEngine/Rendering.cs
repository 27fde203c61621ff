// Stand-in for the Unity engine (UnityEngine): not Unity's code; only what the game's scripts call.
// The renderer is not rebuilt: cameras and textures keep their settings and sizes, drawing does nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// takes the size from a PNG's IHDR chunk
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is recognised, and only its size is read; JPG data, which Unity also
			// loads, returns false here.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		// a valid PNG of the texture's size (8-bit RGBA, transparent: no pixels are drawn here)
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			Put(header, 0, width);
			Put(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + 4 * width]);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] d, int i, int v) { d[i] = (byte)(v >> 24); d[i + 1] = (byte)(v >> 16); d[i + 2] = (byte)(v >> 8); d[i + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			Put(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			Put(b, 8 + data.Length, (int)~crc);
			s.Write(b);
		}
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		/// <summary>
		/// depthBuffer is ignored and the overload below drops its format, so only the size is
		/// kept, whereas Unity allocates the texture with them.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture { width = width, height = height }; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return GetTemporary(width, height, depthBuffer); }

		public static void ReleaseTemporary(RenderTexture temp) { temp.destroyed = true; }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Component c in Engine.AllComponents(false)) if (c is Camera camera && camera.enabled) cameras.Add(camera);
				return cameras.ToArray();
			}
		}

		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }
		/// <summary>
		/// A float here, the unrounded product of size and rect; Unity's pixelWidth and pixelHeight
		/// are ints.
		/// </summary>
		public float pixelWidth { get { return (targetTexture != null ? targetTexture.width : Screen.width) * rect.width; } }
		public float pixelHeight { get { return (targetTexture != null ? targetTexture.height : Screen.height) * rect.height; } }
		public void Render() { }
	}

	// a shader is found when a .shader file under Resources declares its name (Shader "<name>" { ... })
	public sealed class Shader : Object
	{
		public static Shader Find(string name)
		{
			foreach (string file in Directory.GetFiles(Resources.Root, "*.shader", SearchOption.AllDirectories))
				foreach (string line in File.ReadAllLines(file))
					if (line.TrimStart().StartsWith("Shader \"" + name + "\"")) return new Shader { name = name };
			return null;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader) { }
		public void SetFloat(string propertyName, float value) { }
	}

	public sealed class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { RenderTexture.active = dest; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
	public enum FilterMode { Bilinear = 1 }
	public enum TextureFormat { ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0 }
}

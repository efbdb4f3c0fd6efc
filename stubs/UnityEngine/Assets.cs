// Stand-in for Unity's assets: textures (with their pixels), sprites, materials and shaders.
// Nothing is drawn; they hold their values.
using System;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		internal Color[] pixels;
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			Reinitialize(width, height);
		}
		void Reinitialize(int w, int h) { base.width = w; base.height = h; pixels = new Color[w * h]; }
		public override int width { get { return base.width; } set { } }
		public override int height { get { return base.height; } set { } }

		/// <summary>
		/// Out-of-range coordinates are always clamped here, whatever wrapMode says; Unity repeats
		/// them when the wrap mode is Repeat.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] c) { Array.Copy(c, pixels, Math.Min(c.Length, pixels.Length)); }
		public bool Resize(int w, int h) { Reinitialize(w, h); return true; }
		/// <summary>
		/// Always four bytes per pixel in RGBA order, whatever format is set; Unity lays the data
		/// out in the texture's own format, e.g. three bytes per pixel for RGB24.
		/// </summary>
		public byte[] GetRawTextureData() { byte[] b = new byte[pixels.Length * 4]; for (int i = 0; i < pixels.Length; i++) { Color32 c = pixels[i]; b[i * 4] = c.r; b[i * 4 + 1] = c.g; b[i * 4 + 2] = c.b; b[i * 4 + 3] = c.a; } return b; }
		// Nothing is drawn here, so the screen it reads is blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name }; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; }
		public Color GetColor(string prop) { return color; }
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; }
		public void SetFloat(string prop, float v) { }
	}

}

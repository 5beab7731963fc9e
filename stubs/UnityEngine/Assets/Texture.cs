// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D holding its pixels (GetPixel repeats
// outside the texture, as the default wrap mode does), RenderTexture (no drawing: it holds no pixels)
// and Sprite.
namespace UnityEngine
{
	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public partial class Texture2D : Texture
	{
		Color[] m_pixels;
		TextureFormat m_format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height, textureFormat);
		}

		void Resize(int w, int h, TextureFormat format)
		{
			width = w;
			height = h;
			m_format = format;
			m_pixels = new Color[w * h];
		}

		public Color GetPixel(int x, int y)
		{
			x %= width;
			y %= height;
			return m_pixels[(y < 0 ? y + height : y) * width + (x < 0 ? x + width : x)];
		}

		// Reads a block of the screen or of RenderTexture.active; nothing is drawn, so it is blank black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x >= 0 && destX + x < width && destY + y >= 0 && destY + y < height)
						m_pixels[(destY + y) * width + destX + x] = new Color(0f, 0f, 0f, 1f);
		}

		// Uploads to the GPU in Unity; pixels are already kept here.
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
	}

	public enum RenderTextureFormat { ARGB32 = 0 }

	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

	public partial class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			this.width = width;
			this.height = height;
		}
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		// Where the sprite lies on its texture; nothing is packed into an atlas here, so it is its rect.
		public Rect textureRect => rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}
}

// Stand-in for the UnityEngine renderer, animation and particle components: a camera fills its target with its background colour; a host plays and stops the rest.
namespace UnityEngine
{
	public class Animation : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		bool alive;
		public bool IsAlive() { return alive; }
		public void Play() { alive = true; }
		public void Stop() { alive = false; }
	}

	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf }

	public class Texture : Object
	{
		internal Color[] pixels;
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
			pixels = new Color[width * height];
		}

		public int depth { get; }
		public RenderTextureFormat format { get; }
		public static RenderTexture active { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>Copies the active render texture's pixels in the rectangle to (x, y).</summary>
		public void ReadPixels(Rect source, int x, int y)
		{
			for (int row = 0; row < (int)source.height; row++)
				for (int col = 0; col < (int)source.width; col++)
					pixels[(y + row) * width + x + col] = RenderTexture.active.pixels[((int)source.y + row) * RenderTexture.active.width + (int)source.x + col];
		}

		public void Apply() { }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
	}

	public class Camera : Component
	{
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }

		/// <summary>The renderer's stand-in: the target is cleared to the background colour.</summary>
		public void Render()
		{
			if (targetTexture != null) System.Array.Fill(targetTexture.pixels, backgroundColor);
		}
	}
}

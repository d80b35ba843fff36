// Stand-in for Unity's UnityEngine.RenderTexture: a render target of some size (nothing renders into it).
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		// The target that ReadPixels reads from.
		public static RenderTexture active { get; set; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture(width, height, depthBuffer, RenderTextureFormat.Default);
		}

		public static void ReleaseTemporary(RenderTexture temp) { }
	}
}

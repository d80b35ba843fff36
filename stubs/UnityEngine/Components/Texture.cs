// Stand-in for Unity's UnityEngine.Texture: an image of some size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; protected set; }

		public virtual int height { get; protected set; }
	}
}

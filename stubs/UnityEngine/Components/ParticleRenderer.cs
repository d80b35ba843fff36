// Stand-in for Unity's UnityEngine.ParticleRenderer.
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}

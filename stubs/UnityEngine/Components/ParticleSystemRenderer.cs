// Stand-in for Unity's UnityEngine.ParticleSystemRenderer.
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}

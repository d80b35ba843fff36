// Stand-in for Unity's UnityEngine.ParticleSystemRenderer: the renderer of a ParticleSystem (draws nothing).
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}

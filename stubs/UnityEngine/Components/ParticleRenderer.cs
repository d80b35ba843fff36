// Stand-in for Unity's legacy UnityEngine.ParticleRenderer: the renderer of a ParticleEmitter (draws nothing).
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}

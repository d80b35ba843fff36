// Stand-in for Unity's legacy UnityEngine.ParticleAnimator: keeps the colours particles fade through.
namespace UnityEngine
{
	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation { get; set; } = new Color[5];
	}
}

// Stand-in for Unity's legacy UnityEngine.ParticleEmitter: keeps its emission settings; emits nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;

		public bool emit { get; set; } = true;

		public Vector3 localVelocity { get; set; }

		public Vector3 rndVelocity { get; set; }

		public float minSize { get; set; } = 0.1f;

		public float maxSize { get; set; } = 0.1f;

		// There are no live particles to remove.
		public void ClearParticles() { }
	}
}

// Stand-in for Unity's UnityEngine.ParticleSystem: keeps its settings (modules) and play state; no particle
// is simulated or drawn, so there are never live particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;
			public AnimationCurve curve;
			public AnimationCurve curveMin;

			public MinMaxCurve(float constant) { this.constant = constant; curve = null; curveMin = null; }
		}

		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color) { this.color = color; }
		}

		public struct Particle
		{
			public Vector3 position;
			public float rotation;
			public float remainingLifetime;
			public float startLifetime;
			public Color32 startColor;
			public float startSize;

			/// <summary>
			/// Gives the start colour unchanged, unlike Unity, which applies the
			/// colour-over-lifetime module; GetCurrentSize likewise skips size over lifetime.
			/// </summary>
			public Color32 GetCurrentColor(ParticleSystem system) { return startColor; }

			public float GetCurrentSize(ParticleSystem system) { return startSize; }
		}

		// Reads and writes the settings of its particle system, as in Unity.
		public struct MainModule
		{
			private readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }

			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }

			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }

			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }

			public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }

			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }

			public ParticleSystemScalingMode scalingMode { get { return m_System.m_ScalingMode; } set { m_System.m_ScalingMode = value; } }

			public ParticleSystemSimulationSpace simulationSpace { get { return m_System.m_SimulationSpace; } set { m_System.m_SimulationSpace = value; } }
		}

		public struct TextureSheetAnimationModule
		{
			private readonly ParticleSystem m_System;

			internal TextureSheetAnimationModule(ParticleSystem system) { m_System = system; }

			private TextureSheet sheet { get { return m_System.m_Sheet; } }

			public bool enabled { get { return sheet.enabled; } set { sheet.enabled = value; } }

			public int numTilesX { get { return sheet.numTilesX; } set { sheet.numTilesX = value; } }

			public int numTilesY { get { return sheet.numTilesY; } set { sheet.numTilesY = value; } }

			public ParticleSystemAnimationType animation { get { return sheet.animation; } set { sheet.animation = value; } }

			public MinMaxCurve frameOverTime { get { return sheet.frameOverTime; } set { sheet.frameOverTime = value; } }

			public int cycleCount { get { return sheet.cycleCount; } set { sheet.cycleCount = value; } }

			public int rowIndex { get { return sheet.rowIndex; } set { sheet.rowIndex = value; } }
		}

		private class TextureSheet
		{
			public bool enabled;
			public int numTilesX = 1, numTilesY = 1, cycleCount = 1, rowIndex;
			public ParticleSystemAnimationType animation;
			public MinMaxCurve frameOverTime;
		}

		private float m_Duration = 5f;
		private bool m_Loop = true;
		private int m_MaxParticles = 1000;
		private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
		private MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
		private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		private ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;
		private ParticleSystemSimulationSpace m_SimulationSpace;
		private readonly TextureSheet m_Sheet = new TextureSheet();

		public MainModule main { get { return new MainModule(this); } }

		public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule(this); } }

		public bool isPlaying { get; private set; }

		public bool enableEmission { get; set; } = true;

		public float startLifetime { get { return m_StartLifetime.constant; } set { m_StartLifetime.constant = value; } }

		// Playback time in seconds.
		public float time { get; set; }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			// Playing never advances time here, unlike Unity, where time runs on while the system
			// plays; only Simulate moves it.
			isPlaying = true;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.isPlaying = true;
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			isPlaying = false;
			if (withChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.isPlaying = false;
		}

		// There are no live particles to remove.
		public void Clear() { }

		public void Clear(bool withChildren) { }

		// No particle is simulated, so none is emitted.
		public void Emit(int count) { }

		// Moves the playback time on (or restarts it), leaving the system paused.
		public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
		{
			// withChildren and fixedTimeStep are ignored: only this system's time changes, unlike
			// Unity, which also simulates child systems when withChildren is set.
			time = restart ? t : time + t;
			isPlaying = false;
		}

		// Copies the live particles (there are none) and returns their number.
		public int GetParticles(Particle[] particles)
		{
			return 0;
		}
	}
}

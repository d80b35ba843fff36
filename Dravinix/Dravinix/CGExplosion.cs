/*
 * Plays an explosion effect. Play restarts the active particle systems, turns the sprite animation
 * toward the camera and starts it, and schedules End after lastTime to stop the sprite. Update
 * keeps the sprite facing the camera every frame.
 */
using UnityEngine;

namespace Dravinix
{
	public class CGExplosion : MonoBehaviour
	{
		public float lastTime = 1f;

		public ParticleSystem[] particleSystems;

		public SpriteAnimationControl spriteAnim;

		private void Awake()
		{
		}

		public void End()
		{
			if (spriteAnim != null)
			{
				spriteAnim.Stop();
			}
		}

		public void Play(string poolName)
		{
			// Invoke looks End up by name, so renaming End would stop the scheduled call.
			Invoke("End", lastTime);
			foreach (ParticleSystem particleSystem in particleSystems)
			{
				// Particle systems on inactive objects are skipped.
				if (particleSystem.gameObject.activeInHierarchy)
				{
					particleSystem.Stop();
					particleSystem.Clear();
					particleSystem.Play();
				}
			}
			if (spriteAnim != null)
			{
				Camera cam = GetCamera();
				if (cam != null)
				{
					spriteAnim.transform.LookAt(cam.transform);
				}
				spriteAnim.Play();
			}
		}

		private void Update()
		{
			if (spriteAnim != null)
			{
				Camera cam = GetCamera();
				if (cam != null)
				{
					spriteAnim.transform.LookAt(cam.transform);
				}
			}
		}

		/// <summary>
		/// Prefers the CameraManager's current camera when that singleton exists, otherwise falls
		/// back to Camera.main.
		/// </summary>
		private Camera GetCamera()
		{
			if (MonoSingleton<CameraManager>.Exist())
			{
				return MonoSingleton<CameraManager>.Inst.CurrentCamera;
			}
			return Camera.main;
		}
	}
}

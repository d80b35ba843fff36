/*
 * Shakes this object's local position with iTween when a "ShakeCameraBegin" message carries the
 * same ShakeType this component is set to. It restores the position on the matching
 * "ShakeCameraEnd" message or when the tween finishes. Awake records the starting local position
 * and subscribes to both messages, and OnDestroy unsubscribes. The isShaking flag stops a second
 * shake from starting while one runs, and EndShake clears it after snapping back.
 */
using UnityEngine;

namespace Dravinix
{
	public class CameraShakeControl : MonoBehaviour
	{
        [UnityEngine.Serialization.FormerlySerializedAs("shakeType")]
        public ShakeType ShakeType;

		/// <summary>
		/// Captured once in Awake, and every EndShake returns here, so moving the object later
		/// makes the reset jump back to the old spot.
		/// </summary>
		private Vector3 orgPosition;

		private bool isShaking;

		private void Awake()
		{
			orgPosition = transform.localPosition;

			AddListener();
		}

        private void OnDestroy()
        {
            RemoveListener();
        }
        
		void AddListener()
		{
            Messenger<ShakeType>.AddListener("ShakeCameraBegin", OnShakeCameraBegin);
			Messenger<ShakeType>.AddListener("ShakeCameraEnd", OnShakeCameraEnd);
		}

		void RemoveListener()
		{
            Messenger<ShakeType>.RemoveListener("ShakeCameraBegin", OnShakeCameraBegin);
			Messenger<ShakeType>.RemoveListener("ShakeCameraEnd", OnShakeCameraEnd);
		}
		
		/// <summary>
        /// 收到开始抖动摄像机消息
        /// </summary>
        /// <param name="shakeType"></param>
        private void OnShakeCameraBegin(ShakeType shakeType)
		{
            // Messages for other shake types are ignored, and a begin that arrives mid-shake is
            // dropped rather than restarting the tween.
            if (isShaking || shakeType != ShakeType)
				return;
			
			isShaking = true;

			switch (shakeType)
			{
				case ShakeType.ShootByMissile:
					ShakeShootByMissile();
					break;
				case ShakeType.ShootByCannon:
					ShakeShootByCannon();
					break;
				case ShakeType.ShakeBySonicBoom:
					ShakeBySonicBoom();
					break;
				default:
					break;
			}
			
		}
		
		/// <summary>
        /// 收到结束抖动摄像机消息
        /// </summary>
        /// <param name="shakeType"></param>
        private void OnShakeCameraEnd(ShakeType shakeType)
		{
            if (shakeType == ShakeType)
                EndShake();
		}

		[InspectorButton]
		void ShakeShootByMissile()
		{
            // The tween calls EndShake by name on this gameObject when it completes, so the method
            // name must stay in sync. ignoretimescale keeps the shake running at normal speed
            // while time is scaled or paused.
            iTween.ShakePosition(gameObject, iTween.Hash(
				"time", 0.5f,
				"amount", new Vector3(2,2,2),			
				"islocal", true,
				"oncompletetarget", gameObject,
                "oncomplete", "EndShake",
				"orienttopath", true,
				"ignoretimescale", true));
		}
		
		[InspectorButton]
		void ShakeShootByCannon()
		{
            iTween.ShakePosition(gameObject, iTween.Hash(
				"time", 0.2f,
				"amount", new Vector3(0.5f, 0.5f, 0.5f),			
				"islocal", true,
				"oncompletetarget", gameObject,
                "oncomplete", "EndShake",
				"orienttopath", true,
				"ignoretimescale", true));
		}

		[InspectorButton]
		void ShakeBySonicBoom()
		{
            iTween.ShakePosition(gameObject, iTween.Hash(
				"time", 0.7f,
				"amount", new Vector3(0.5f, 0.5f, 0.5f),			
				"islocal", true,
				"oncompletetarget", gameObject,
                "oncomplete", "EndShake",
				"orienttopath", true,
				"ignoretimescale", true));
		}

		/// <summary>
        /// 重置抖动摄像机
        /// </summary>
        void EndShake()
		{
			// Makes a second call harmless, for example a tween completion that follows an end
			// message.
			if (!isShaking)
				return;

			// The tween is stopped first so it cannot write over the position restored on the next
			// line.
			iTween.Stop(gameObject);
			transform.localPosition = orgPosition;

			isShaking = false;
			StopAllCoroutines();
		}

	}
}

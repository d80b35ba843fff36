/*
 * Shakes the camera when a ShakeType matching this component's inspector setting is broadcast on
 * "ShakeCameraBegin", then puts the local position back to the value captured in Awake. isShaking
 * blocks a second start until EndShake runs. EndShake runs either from iTween's oncomplete
 * callback or from a matching "ShakeCameraEnd" message. Listeners are added in Awake and removed
 * in OnDestroy, so the handlers only run while the object exists.
 */
using UnityEngine;
using System.Collections;

public class CameraOffsetControl : MonoBehaviour 
{
	public ShakeType shakeType;

	private Transform myTransform;

	private Vector3 orgPosition;
	
	private bool isShaking;

	void Awake()
	{
		myTransform = transform;

		orgPosition = myTransform.localPosition;

		AddListener();
	}
	
	void OnDestroy()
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

	void OnShakeCameraBegin(ShakeType shakeType)
	{
		if (isShaking) 
		{
			return;
		}

		// The parameter hides the field, so this.shakeType is the inspector filter and shakeType
		// is the broadcast value.
		if (shakeType != this.shakeType) 
		{
			return;
		}

		// This is set before dispatch, even for LostSpeed and NormalFly. Their handlers do
		// nothing, so the flag stays set until a matching end message arrives.
		isShaking = true;

		 if (shakeType == ShakeType.LostSpeed) 
		 {
			OnLostSpeed();
		 }
		else if (shakeType == ShakeType.ShootByMissile) 
		{
			OnShootByMissile();
		}
		else if (shakeType == ShakeType.ShootByCannon)
		 {
			OnShootByCannon();
		}
		else if (shakeType == ShakeType.CannonFire) 
		{
			OnCannonFire();
		}
		else if (shakeType == ShakeType.UpSpeed) 
		{
			OnUpSpeed();
		}
		else if (shakeType == ShakeType.NormalFly) 
		{
			OnNormalFly();
		}
		else if (shakeType == ShakeType.MovieShake)
		{
			OnMovieShake();
		}
	}

	void OnShakeCameraEnd(ShakeType shakeType)
	{
		if (shakeType != this.shakeType) 
		{
			return;
		}

		EndShake();
	}

	void OnLostSpeed()
	{

	}

	void OnShootByMissile()
	{
		// iTween calls EndShake on this object after 0.5 s. ignoretimescale lets the shake run in
		// real time even when the game is slowed or paused.
		iTween.ShakePosition(gameObject, iTween.Hash("time", 0.5f, "amount", new Vector3(2f, 2f, 2f), "islocal", true, "oncompletetarget", this.gameObject, "oncomplete", "EndShake", "orienttopath", true, "ignoretimescale", true));
	}

	void OnShootByCannon()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("time", 0.2f, "amount", new Vector3(0.5f, 0.5f, 0.5f), "islocal", true, "oncompletetarget", this.gameObject, "oncomplete", "EndShake", "orienttopath", true, "ignoretimescale", true));
	}

	void OnCannonFire()
	{
		// This shake uses scaled time, so a timeScale of 0 holds it and its EndShake callback
		// back.
		iTween.ShakePosition(gameObject, iTween.Hash("time", 0.02f, "amount", new Vector3(0f, 0f, 0.05f), "islocal", true, "oncompletetarget", this.gameObject, "oncomplete", "EndShake", "orienttopath", true, "ignoretimescale", false));
	}

	void OnUpSpeed()
	{
		// It loops with no oncomplete, so only a ShakeCameraEnd message stops it.
		iTween.ShakePosition(gameObject, iTween.Hash("time", 10, "amount", new Vector3(0.04f, 0.04f, 0.04f), "islocal", true, "oncompletetarget", this.gameObject, "orienttopath", true, "looptype", iTween.LoopType.loop, "ignoretimescale", false));
	}

	void OnNormalFly()
	{
	}

	void OnMovieShake()
	{
		// Stopping by name before restarting keeps a single MovieShake loop running.
		StopCoroutine( "MovieShake");
		StartCoroutine( "MovieShake");
	}

	IEnumerator  MovieShake() 
	{
		float scale = 0.1f;

		while (true) 
		{
			float x = scale * Mathf.Sin(Time.time * 4);
			float y = scale * Mathf.Sin(Time.time * 2);
			float z = scale * Mathf.Sin(Time.time * 1);

			// The value is absolute, not added to orgPosition. At Time.time 0 the camera sits at
			// (0,0,0), and x swings within ±0.1 about every 1.57 s.
			myTransform.localPosition = new Vector3(x, y, z);
			
			yield return null;
		}
	}

	IEnumerator  FlyShake() 
	{
		if (shakeType == ShakeType.NormalFly) 
		{
			while (Time.timeScale == 1f) 
			{
				float randomTime = Random.Range(2.1f, 3f);

				isShaking = true;

				iTween.ShakePosition(gameObject, iTween.Hash("time", 2, "amount", new Vector3(0.008f, 0.008f, 0.008f), "islocal", true, "oncompletetarget", this.gameObject, "orienttopath", true, "looptype", iTween.LoopType.none, "ignoretimescale", false));

				randomTime = Random.Range(2.1f, 3f);

				float time = Time.realtimeSinceStartup;

				while ((Time.realtimeSinceStartup - time) < randomTime) 
				{
					yield return null;
				}

				iTween.Stop(gameObject);
               
				yield return null;
			}
		}
	}

	void EndShake()
	{
		if (!isShaking) 
		{
			return;
		}

		iTween.Stop(gameObject);
		
		// Restores the position that iTween or MovieShake moved.
		myTransform.localPosition = orgPosition;

		isShaking = false;

		// Ends the endless MovieShake loop.
		StopAllCoroutines();
	}
}

/*
 * Fire starts moving the object forward with a speed easing toward 700, and deactivates it after
 * disappearTime seconds; redHead faces the main camera.
 */
using System.Collections;
using UnityEngine;

public class CGMissile : MonoBehaviour
{
	private float speed;

	public Transform redHead;

	public float disappearTime = 5f;

	public void Fire()
	{
		StartCoroutine(Moving());
	}

	private void Update()
	{
		redHead.LookAt(Camera.main.transform);
	}

	private IEnumerator Moving()
	{
		float passTime = 0f;
		while (passTime < disappearTime)
		{
			// Moves a deltaTime fraction of the remaining gap each frame, so the speed approaches
			// 700 without a fixed ramp time.
			speed = Mathf.Lerp(speed, 700f, Time.deltaTime);
			base.transform.Translate(0f, 0f, speed * Time.deltaTime);
			passTime += Time.deltaTime;
			yield return null;
		}
		base.gameObject.SetActive(false);
	}
}

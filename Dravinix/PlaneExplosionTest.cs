/*
 * Test harness: Q spawns explosionPrefab offset from this object, hides plane and can shake the
 * main camera for 0.3 seconds; E destroys the spawned explosion and shows plane again.
 */
using UnityEngine;

public class PlaneExplosionTest : MonoBehaviour 
{
	public GameObject plane;
	public Camera currentCam;
	public GameObject explosionPrefab;
	public Vector3 explosionOffset = Vector3.zero;
	Transform newExplosionPar;
	public bool shake = false;

	void Start()
	{

	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Q))
		{
			// Only the latest instance is kept, so after several Q presses E removes just the last
			// one.
			newExplosionPar = (Instantiate(explosionPrefab, transform.position + explosionOffset, Quaternion.identity) as GameObject).transform;

			if (plane)
			{
				plane.SetActive(false);
			}

			if (shake)
			{
				iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("time", 0.3f, "amount", new Vector3(1, 1, 1),
				                                                         "islocal", true, "orienttopath", true));
			}
		}

		if (Input.GetKeyDown(KeyCode.E))
		{
			if (newExplosionPar != null)
			{
				Destroy(newExplosionPar.gameObject);
			}

			if (plane)
			{
				plane.SetActive(true);
			}
		}
	}
}

/*
 * Flies the object along a path through pathObjs over three seconds when M is pressed, turning the
 * main camera to follow it. Start caches the path points in local space, and the path is also
 * drawn in the scene view.
 */
using UnityEngine;
using System.Collections;

public class FighterMoveIn : MonoBehaviour 
{
	public GameObject[] pathObjs;
	Vector3[] path;

	void Start () 
	{
		path = new Vector3[pathObjs.Length];
		for (int i=0; i < path.Length; i ++)
		{
			path[i] = pathObjs[i].transform.localPosition;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown("m"))
		{
			// Stopping the running flight first makes a repeat press restart it from the
			// beginning.
			StopAllCoroutines();
			StartCoroutine("MoveIn");
		}
	}

	void OnDrawGizmos() 
	{
		if (enabled && pathObjs!=null && pathObjs.Length > 0)
		{
			Vector3[] ps = new Vector3[pathObjs.Length];
			for (int i=0; i < ps.Length; i ++)
			{
				ps[i] = pathObjs[i].transform.position;
			}
			iTween.DrawPath(ps, Color.red);
		}
	}

	IEnumerator MoveIn()
	{
		float needTime = 3.0f;
		float passTime = 0.0f;
		while (passTime < needTime)
		{
			float percent = passTime / needTime;
			percent = Mathf.Clamp01(percent);
			transform.localPosition = iTween.PointOnPath(path, percent);

			// cal rotation for camera
			Vector3 dirToPlayer = transform.localPosition - Camera.main.transform.localPosition;
			// Flattening the direction onto the horizontal plane keeps the camera's turn to yaw
			// only.
			dirToPlayer.y = 0;
			float angle = Vector3.Angle(dirToPlayer, Vector3.forward);
			Camera.main.camera.transform.localEulerAngles = new Vector3(0, -angle, 0);

			passTime += Time.deltaTime;

			yield return null;
		}
	}
}

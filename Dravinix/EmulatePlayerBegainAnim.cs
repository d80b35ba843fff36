/*
 * Replays an opening sequence when E is pressed: the object snaps back to the pose captured in
 * Awake, its animation restarts and the screen fades in, while Update keeps moving it forward at
 * speed units per second.
 */
using UnityEngine;

public class EmulatePlayerBegainAnim : MonoBehaviour 
{

	private Vector3 position;
	private Quaternion rotation;
	private Transform myTrans;

	public float speed = 180.0f;
	public float screenFadeDuration = 2.0f;

	void Awake () 
	{
		myTrans = transform;
		position = myTrans.position;
		rotation = myTrans.rotation;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.E))
		{
			StartEmulate();
		}

		myTrans.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void StartEmulate()
	{
		Revert();
		if (animation.isPlaying) animation.Stop();
		animation.Play();
		MonoSingleton<FadeControl>.inst.Fadein(screenFadeDuration);
	}

	void Revert()
	{
		myTrans.position = position;
		myTrans.rotation = rotation;
	}
}

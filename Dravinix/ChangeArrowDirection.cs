/*
 * Flips the arrow by adding 180 degrees to its local Z rotation each time Change is called.
 */
using UnityEngine;

public class ChangeArrowDirection : MonoBehaviour
{
	private Transform myTransform;
	
	void Awake()
	{
		myTransform = transform;
	}
	
	public void Change()
	{
		transform.localEulerAngles = myTransform.localEulerAngles + new Vector3(0, 0, 180);
	}
}

/*
 * Locks the local X and/or Y of its object to the values captured in Awake, restoring them each
 * LateUpdate after other scripts have moved it.
 */
using UnityEngine;

public class FixPosition : MonoBehaviour
{
	//是否固定自己的X坐标
	public bool FixX;

	//是否固定自己的Y坐标
	public bool FixY = true;

	private Transform myTransform = null;

	private Vector3 position = new Vector3();

	void Awake()
	{
		myTransform = transform;
		position = myTransform.localPosition;
	}

	void LateUpdate()
	{
		Vector3 v = myTransform.localPosition;

		if(FixX)
		{
			v.x = position.x;
		}

		if(FixY)
		{
			v.y = position.y;
		}

		if(v != myTransform.localPosition)
		{
			myTransform.localPosition = v;
		}
	}
}

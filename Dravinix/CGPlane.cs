/*
 * Fires the linked missile when the F key is pressed.
 */
using UnityEngine;

public class CGPlane : MonoBehaviour
{
	public CGMissile missileTrace;

	public void MissileFire()
	{
		missileTrace.Fire();
	}

	private void Update()
	{
		if (Input.GetKeyDown("f"))
		{
			MissileFire();
		}
	}
}

/*
 * A speed effect whose methods do nothing.
 */
using UnityEngine;

public class SpeedingEffectMSO : ISpeedingEffect {

	public void StartSpeedUpEffect()
	{
	}
	
	public void StopSpeedUpEffect()
	{
	}
	
	public void UpdateSpeed(PowerState powerState, float speed)
	{
	}
}

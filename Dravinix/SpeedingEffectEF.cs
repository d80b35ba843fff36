/*
 * Plays speed effects for the player's plane. StartSpeedUpEffect shows speed lines, but stops them
 * during an aerobatic. UpdateSpeed plays the sonic boom when speed rises past 180 while speeding
 * up. A boom needs more than 5 seconds since the last one, and the first effect must not be
 * showing.
 */
using UnityEngine;
using Dravinix;

public class SpeedingEffectEF : ISpeedingEffect {

	private SpeedLineManager speedLineManager;
	private FlyController flyController;
	private PlayerPlaneHierarchyKeeper keeper;
	private static float SonicBoomSpeedThreshold = 180;
	
	private float lastSpeed;
	
	private float lastDisplaySonicBoomEffectTime;

	public SpeedingEffectEF(PlayerPlaneHierarchyKeeper keeper)
	{
		speedLineManager = keeper.SpeedLineManager;
		flyController = keeper.FlyController;
		this.keeper = keeper;
		// Starting at 0 means no boom can play in the first 5 seconds of game time.
		lastDisplaySonicBoomEffectTime = 0;
	}
	
	public void StartSpeedUpEffect()
	{
		if (flyController.isAerobatic) {
			StopSpeedUpEffect();
		} else {
			if (speedLineManager != null && !speedLineManager.IsActive) {
				speedLineManager.BeginSpeedLine ();
			}
		}
	}
	
	public void StopSpeedUpEffect()
	{
		if(speedLineManager != null && speedLineManager.IsActive)
		{
			speedLineManager.StopSpeedLine ();
		}
	}
	
	public void UpdateSpeed(PowerState powerState, float speed)
	{
		bool triggerSonicBoom = false;
		// Only an upward crossing counts. Example: 175 to 182 triggers; 182 to 190 does not.
		if(lastSpeed < SonicBoomSpeedThreshold && speed >= SonicBoomSpeedThreshold)
		{
			triggerSonicBoom = true;
		}
		
		if(triggerSonicBoom && keeper.SonicBoom1 != null && !keeper.SonicBoom1.IsDisplaying &&
			powerState == PowerState.SpeedUp && Time.time - lastDisplaySonicBoomEffectTime > 5)
		{
            lastDisplaySonicBoomEffectTime = Time.time;
            keeper.SonicBoom1.MakeEffect();
            if (keeper.SonicBoom2 != null)
                keeper.SonicBoom2.MakeEffect();
		}
		
		// Updated on every call, so a crossing blocked by the cooldown does not fire later unless
		// speed drops below 180 and rises again.
		lastSpeed = speed;
	}

}

/*
 * Flashes a red overlay each time Enable is called. Alpha rises from 0 to 1 in 0.1 seconds, then
 * ToDisable fades it back to 0 over 3 seconds. Disable moves the object to local z -100000 instead
 * of deactivating it.
 */
using UnityEngine;

public class DamageRedControl : MonoSingleton<DamageRedControl> 
{
	public UITexture uiSprite;
	private float maxAlpha = 1f;
	private float fadeOuttime = 3f;

	void Start()
	{
		Disable();
	}
	public void Enable()
	{
		// Stopping running tweens first lets a repeated hit restart the flash from zero.
		iTween.Stop(gameObject);
		Color color = uiSprite.color;
		color.a = 0f;
		uiSprite.color = color;
		iTween.ValueTo(gameObject, iTween.Hash("time", 0.1, "from", 0, "to", maxAlpha, "oncompletetarget", gameObject, "oncomplete", "ToDisable", "onupdatetarget", gameObject, "onupdate", "UpdateAlpha"));
		this.transform.localPosition = new Vector3(0,0,1); 
	}
	void ToDisable()
	{
		iTween.ValueTo(gameObject, iTween.Hash("time", fadeOuttime, "from", maxAlpha, "to", 0, "oncompletetarget", gameObject, "oncomplete", "Disable", "onupdatetarget", gameObject, "onupdate", "UpdateAlpha"));
	}
	
	void UpdateAlpha(float values)
	{
		Color color = uiSprite.color;
		color.a = values;
		uiSprite.color = color;
	}

	void Disable()
	{
		this.transform.localPosition = new Vector3(0,0,-100000); 
	}
	public override void Release()
	{}

}

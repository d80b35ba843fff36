/*
 * Restarts the alpha and scale tweens from their beginning whenever the object is enabled, and
 * stops and rewinds them when it is disabled. Either tween may be left unset.
 */
using UnityEngine;

public class TweenFlyBtnHint : MonoBehaviour
{
	public TweenAlpha tweenAlpha;
	public TweenScale tweenScale;

	public TweenFlyBtnHint()
	{
	}

	private void OnEnable()
	{
		this.SetTween(true);
	}

	private void OnDisable()
	{
		this.SetTween(false);
	}

	private void SetTween(bool enabled)
	{
		if (this.tweenAlpha != null)
		{
			this.tweenAlpha.enabled = enabled;
			this.tweenAlpha.ResetToBeginning();
		}
		if (this.tweenScale != null)
		{
			this.tweenScale.enabled = enabled;
			this.tweenScale.ResetToBeginning();
		}
	}
}

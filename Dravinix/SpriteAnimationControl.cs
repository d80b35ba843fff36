/*
 * Starts and stops a sprite animation by toggling the Animator's "Enable" bool; the Animator is
 * looked up in Awake, which must run before Play or Stop.
 */
using UnityEngine;

public class SpriteAnimationControl : MonoBehaviour
{
	private const string state_enable = "Enable";
	private Animator animator;
	public SpriteRenderer renderer;
	private void Awake()
	{
		this.renderer = base.GetComponent<SpriteRenderer>();
		this.animator = base.GetComponent<Animator>();
	}
	public void Play()
	{
		this.animator.SetBool("Enable", true);
	}
	public void Stop()
	{
		this.animator.SetBool("Enable", false);
	}
}

/*
 * Drives a smoke particle effect that follows a target's position and rotation while active. Init
 * binds the target and hides the smoke. WoundedEnable shows it for woundEnableTime seconds.
 * BeforeDeadEnable shows it with no timeout and blocks both enable calls until Init clears the
 * flag.
 */
using UnityEngine;

public class DamageSmokeMove : MonoBehaviour 
{
	public Transform target;

	public Transform myTransform;

	public ParticleEmitter emit;

	public ParticleRenderer particleRender;

	public bool isActive = false;

	bool isBeforeDead = false;

	float woundEnableTime = 3f;

	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;

		emit = myTransform.GetComponent<ParticleEmitter>();

		particleRender = myTransform.GetComponent<ParticleRenderer>();

	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The target check uses Unity's object test, so a destroyed target stops the following.
		if (target && isActive) 
		{
			myTransform.position = target.position;

			myTransform.rotation = target.rotation;
		}

	}

	public void WoundedEnable()
	{
		if (isBeforeDead) 
		{
			return;
		}

		particleRender.enabled = true;

		emit.enabled = true;

		isActive = true;
		
		// Restarting the timer extends the smoke on each hit. Hits at t=0 and t=2 hide it at t=5.
		CancelInvoke("Disappear");

		Invoke("Disappear", woundEnableTime);
	}

	public void BeforeDeadEnable()
	{
		if (isBeforeDead) 
		{
			return;
		}

		isBeforeDead = true;
		
		// Dropping a pending Disappear keeps the smoke on for good.
		CancelInvoke("Disappear");

		emit.ClearParticles();

		particleRender.enabled = true;
		
		emit.enabled = true;

		isActive = true;
	}

	void Disappear()
	{
		particleRender.enabled = false;
		
		emit.enabled = false;

		isActive = false;

		emit.ClearParticles();
	}

	public void Init(Transform target)
	{
		this.target = target;

		emit.ClearParticles();

		particleRender.enabled = false;
		
		emit.enabled = false;

		isActive = false;

		isBeforeDead = false;
	}
}

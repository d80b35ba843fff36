/*
 * Runs a pooled fire effect that copies the target's position and rotation every frame after Play,
 * restarting its particle systems from empty. Once the target is null, Update calls End, which
 * returns the object to the pool named at Play.
 */
using UnityEngine;

public class PlaneFireFollowControl : MonoBehaviour 
{
	public Transform target;
	public ParticleSystem[] particleSystems;
	[HideInInspector]
	public string poolName;
	bool isEnable = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isEnable)
		{
			if(target != null)
			{
				transform.position = target.position;
				transform.rotation = target.rotation;
			}
			else
			{
				End();
			}
		}
	}

	public void End()
	{
		isEnable = false;
       	MonoSingleton<PoolManager>.inst.Pools[poolName].Unspawn(gameObject);
	}
	
	public void Play(string poolName,Transform target)
	{
		isEnable = true;
		this.poolName = poolName;
		this.target = target;
		this.transform.position = target.position;
		this.transform.rotation = target.rotation;
		foreach(ParticleSystem ps in particleSystems)
		{
			ps.Clear();
			ps.Play();
		}
	}
}

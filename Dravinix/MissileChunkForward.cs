/*
 * Moves a pooled missile chunk along its local negative z at speed units per second, but only
 * while it is enabled, and it starts disabled. DelayDestroy stops emission, waits one particle
 * start lifetime, then returns the object to "ChunkPool".
 */
using UnityEngine;
using System.Collections;

public class MissileChunkForward : MonoBehaviour 
{
    public ParticleSystem ps;
	Transform myTransform;
	public float speed = 600f;
    void Awake()
    {
        myTransform = transform;
        enabled = false;
    }

    void Update()
    {
		myTransform.Translate(0, 0, -speed * Time.deltaTime, Space.Self);
    }

    void OnDisable()
    {
        ps.enableEmission = false;
        ps.Clear();
        enabled = false;
    }

    public void DelayDestroy()
    {
        StartCoroutine("Fadeout");
    }

    IEnumerator Fadeout()
    {
        ps.enableEmission = false;
        yield return new WaitForSeconds(ps.startLifetime);
        MonoSingleton<PoolManager>.inst.Unspawn("ChunkPool", gameObject, 0f);
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The smoke trail of a missile: follows the missile while it flies; once the missile is gone it
/// drifts on at the missile's speed without new smoke and goes back to its pool when the smoke
/// has faded.
/// </summary>
public class MissileChunk : MonoBehaviour
{
    public ParticleSystem ps;

    private Transform _missile;
    private float _speed;

    public void Init(Transform missile)
    {
        StopAllCoroutines();
        _missile = missile;
        Follow();
        ps.Play(true);
    }

    private void LateUpdate()
    {
        if (_missile != null)
            Follow();
        else
            transform.Translate(0, 0, _speed * Time.deltaTime, Space.Self);
    }

    private void Follow()
    {
        transform.position = _missile.position;
        transform.rotation = _missile.rotation;
    }

    public void DelayDestroy(float speed)
    {
        _missile = null;
        _speed = speed;
        StartCoroutine(Fadeout());
    }

    private IEnumerator Fadeout()
    {
        ps.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        yield return new WaitForSeconds(ps.startLifetime);
        UnityObjectPool.GenericPoolManager<MissileChunk>.DestroyPooled(this);
    }
}

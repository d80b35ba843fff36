/*
 * Restarts every child particle system of a pooled explosion effect on demand, and keeps them idle
 * until then.
 */
using UnityEngine;

public class ExplosionParticleSystem : MonoBehaviour
{
    public ParticleSystem[] particleSystems;

    [ContextMenu("填充粒子字段")]
    void InitParticleSystem()
    {
        // Editor context-menu helper that fills the array with every child particle system.
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    // Use this for initialization
    void Awake()
    {
        foreach (var ps in particleSystems)
        {
            // Stops and clears at creation so a new pooled object shows nothing until MakeEffect.
            ps.Stop();
            ps.Clear();
        }
    }

    public void MakeEffect()
    {
        foreach (var ps in particleSystems)
        {
            ps.Clear();
            ps.Play();
        }
    }
}

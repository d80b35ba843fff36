using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the hangar camera for the reward chest: a push towards the chest and back when it
/// opens, a shake when it lands.
/// </summary>
public class LuckyCameraTween : MonoBehaviour
{
    public float pushDuration = 0.4f;
    public Vector3 pushOffset = new Vector3(0, 0, 2);
    public float shakeDuration = 0.2f;
    public float shakeStrength = 0.3f;

    public void PlayPush()
    {
        StopAllCoroutines();
        StartCoroutine(Push());
    }

    public void PlayShake()
    {
        StopAllCoroutines();
        StartCoroutine(Shake());
    }

    /// <summary>
    /// Out along the offset in the first half, back in the second.
    /// </summary>
    private IEnumerator Push()
    {
        Vector3 origin = transform.localPosition;
        for (float t = 0f; t < pushDuration; t += Time.deltaTime)
        {
            transform.localPosition = origin + pushOffset * Mathf.Sin(Mathf.PI * t / pushDuration);
            yield return null;
        }
        transform.localPosition = origin;
    }

    private IEnumerator Shake()
    {
        Vector3 origin = transform.localPosition;
        for (float t = 0f; t < shakeDuration; t += Time.deltaTime)
        {
            transform.localPosition = origin + Random.insideUnitSphere * shakeStrength * (1f - t / shakeDuration);
            yield return null;
        }
        transform.localPosition = origin;
    }
}

using UnityEngine;

/// <summary>
/// The red frame of a missile lock: it starts wide around the target and closes in on it during
/// the lock time, alike at every distance.
/// </summary>
public class LockRectMove : MonoBehaviour
{
    public float StartScale = 2f;

    private float _startTime;
    private float _lockTime;

    public void StartMove(float distance, float time)
    {
        _startTime = Time.time;
        _lockTime = time;
        transform.localScale = Vector3.one * StartScale;
        enabled = true;
    }

    public void ResetToNormal()
    {
        enabled = false;
        transform.localScale = Vector3.one;
    }

    private void Update()
    {
        float t = _lockTime > 0f ? (Time.time - _startTime) / _lockTime : 1f;
        transform.localScale = Vector3.one * Mathf.Lerp(StartScale, 1f, t);
        if (t >= 1f)
            enabled = false;
    }
}

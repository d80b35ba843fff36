using UnityEngine;

/// <summary>
/// Spins the object about Forward at Speed degrees per second, starting again from zero rotation on
/// each enable.
/// </summary>
public class RotateGameObject : MonoBehaviour {
    public float Speed = 10;
    public Vector3 Forward = new Vector3(0, 0, 1);
    
    void OnEnable() {
        transform.localEulerAngles = Vector3.zero;
    }
    
	void Update () {
        transform.Rotate(Speed * Time.deltaTime * Forward);
	}

    public float GetLapUseTime() {
        if (Speed == 0)
            return float.MaxValue;
        // For example, a speed of 30 gives 12 seconds per lap.
        return 360.0f / Speed;
    }
}

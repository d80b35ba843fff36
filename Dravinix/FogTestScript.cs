using UnityEngine;

public class FogTestScript : MonoBehaviour {

    public float currentVal;
    public float targetVal;

    [ContextMenu("TestDeltaAngle")]
    void TestDeltaAngle()
    {
        // For 350 and 10 this logs a delta of 20 and a value of 370; the sum is not wrapped back
        // into 0 to 360.
        float deltaA = Mathf.DeltaAngle(currentVal, targetVal);
        float val = currentVal + deltaA;
        Debug.Log(deltaA + "  " + val);
    }
}

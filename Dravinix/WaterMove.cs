using UnityEngine;

public class WaterMove : MonoBehaviour
{
    Material waterMat;
    private float moveOffset;
    float normalSpeed = 0.04f;

    // Use this for initialization
    void Start()
    {
        waterMat = this.transform.GetComponent<MeshRenderer>().sharedMaterial;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        moveOffset = Time.time * normalSpeed;
        // Only the fraction is sent, so it stays within 0 to 1: at 30 s, 1.2 becomes 0.2.
        waterMat.SetFloat("_NormalSpeed", moveOffset - Mathf.Floor(moveOffset));
    }
}

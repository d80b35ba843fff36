/*
 * Pins the world rotation to fixed Euler angles, converted once in Awake, so later edits to
 * Rotation are ignored.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class KeepRotation : MonoBehaviour
{

    [SerializeField]
    [FormerlySerializedAs("rotation")]
    Vector3 Rotation = Vector3.zero;

    private Quaternion rot = Quaternion.identity;

    private void Awake() //LUAREWRITE
    {
        rot = Quaternion.Euler(Rotation);
    }

    void Update() //LUAREWRITE
    {
        transform.rotation = rot;
    }
}

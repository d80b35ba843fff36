/*
 * Every frame, copies the world position, rotation or both from bindTrans onto this object, as
 * bindType selects.
 */
using UnityEngine;

public class TransformBind : MonoBehaviour
{
    public Transform bindTrans;
    public BindType bindType;
    public enum BindType
    {
        None,
         Position,
         Rotation,
         Both
    }
    /// <summary>
    /// Cached once in Awake.
    /// </summary>
    Transform myTrans;
    // Use this for initialization
    void Awake()
    {
        myTrans = transform;
    }
    // Update is called once per frame
    void Update()
    {
        // While bindTrans is null, the object keeps its last copied pose.
        if (bindTrans != null)
        {
            // None copies nothing; Position and Rotation leave the other component untouched.
            switch (bindType)
            {
                case BindType.Position:
                    myTrans.position = bindTrans.position;
                    break;
                case BindType.Rotation:
                    myTrans.rotation = bindTrans.rotation;
                    break;
                case BindType.Both:
                    myTrans.position = bindTrans.position;
                    myTrans.rotation = bindTrans.rotation;
                    break;
            }
        }
    }
}

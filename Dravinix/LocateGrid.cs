/*
 * Every frame, in the editor too, sets this object's local x to the panel's final clip region x
 * and keeps y and z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocateGrid : MonoBehaviour
{
    public UIPanel panel;

    Transform myTransform;

    void Awake()
    {
        myTransform = this.transform;
    }

    void Locate()
    {
        Vector3 v = myTransform.localPosition;
        v.x = panel.finalClipRegion.x;
        myTransform.localPosition = v;
    }

    void Update()
    {
        Locate();
    }
}

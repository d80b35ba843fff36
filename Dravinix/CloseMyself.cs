/*
 * Destroys this component as soon as it awakes, in edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CloseMyself: MonoBehaviourExtend
{
    void Awake()
    {
        DestroyImmediate(this);
    }
}

/*
 * Removes this component as soon as it awakes, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UILabelHelper : MonoBehaviour {
	private UILabel label;

    void Awake()
    {
        DestroyImmediate(this);
    }
}

/*
 * Empty MonoBehaviour with only an explicit parameterless constructor.
 */
using UnityEngine;

public class LensFlareControl : MonoBehaviour {

	public LensFlareControl() {}
}

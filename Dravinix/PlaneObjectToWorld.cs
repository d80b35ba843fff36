/*
 * Each LateUpdate, including edit mode, writes this renderer's object-to-world and world-to-local
 * matrices into its shared material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlaneObjectToWorld : MonoBehaviour {

	// Update is called once per frame
	void LateUpdate () {
        renderer.sharedMaterial.SetMatrix("localToWorldMatrix", renderer.localToWorldMatrix);
        renderer.sharedMaterial.SetMatrix("worldToLocalMatrix", renderer.worldToLocalMatrix);
    }
}

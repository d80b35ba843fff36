using UnityEngine;

/// <summary>
/// Copies the target's position every frame; it needs targetTrans set or it throws.
/// </summary>
public class MoveTail : MonoBehaviour {

	public Transform targetTrans;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
		transform.position = targetTrans.position;
	}
}

using UnityEngine;

/// <summary>
/// Empty press hook; it holds no state.
/// </summary>
public class JoyStickFore : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    void OnPress()
    {

    }
}

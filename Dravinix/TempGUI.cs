using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class TempGUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	    
	}
}

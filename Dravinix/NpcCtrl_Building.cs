/*
 * Defines a component whose Start and Update do nothing.
 */
using UnityEngine;
using Dravinix;

public class NpcCtrl_Building : MonoBehaviour
{
    void Start ()
    {
    }
	
	void Update ()
    {
    }
}

/*
 * Exposes the shared user profile as a bindable property once the component wakes.
 */
using UnityEngine;
using MyDebug;

public class CrystalBanner : EZData.MonoBehaviourContext  
{
	public UserProfile Profile { get; set;}
	void Awake()
	{
		Profile = UserProfile.inst;
	}
}

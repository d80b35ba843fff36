/*
 * Free-flight mission controller that ignores battlefield info updates and, on the "Surrender"
 * message, asks the cloud container to exit early, sending the player's hash code under byte key
 * 207.
 */
using UnityEngine;
using System.Collections.Generic;
using Dravinix;
using Photon;



public class FreeFlightController : BaseOnlineMissionController
{
	public override void UpdateBattlefieldInfo (Dictionary<byte, int> info)
	{
		
	}

	#region Event inherit

	protected override void AddListener ()
	{
		base.AddListener ();
		// Paired with the removal below, so the handler never outlives the listener lifetime.
		Messenger.AddListener("Surrender", OnSurrender);
	}

	protected override void RemoveListener ()
	{
		base.RemoveListener ();
		Messenger.RemoveListener("Surrender", OnSurrender);
	}

	#endregion

	public void OnSurrender ()
	{
		Game.CloudContainer.EarlyExit(new Dictionary<byte, object>() 
            {
                { (byte)207, HashCodeMgr.PlayerHashCode },
            }
		);
	}
}

/*
 * Drains the player's energy over time: each call takes 5 per second times deltaTime, about 0.083
 * at 60 fps. When no energy is left, it broadcasts "OutOfEnergy" and returns false. Init must be
 * called first to find PlayerPlaneAction.
 */
using UnityEngine;
using Dravinix;

public class EnergyProviderEF : IEnergyProvider {

	private PlayerPlaneAction playerPlaneAction;

	public void Init(GameObject player)
	{
		playerPlaneAction = player.GetComponent<PlayerPlaneAction> ();
	}

	public bool ReduceEnergy()
	{
		playerPlaneAction.ReduceEnergy (Time.deltaTime * 5.0f);
		if (!playerPlaneAction.HasEnergy ()) {
			Messenger.Broadcast ("OutOfEnergy");
			return false;
		}

		return true;
	}
}

/*
 * An energy provider that never drains: Init does nothing and ReduceEnergy returns true.
 */
using UnityEngine;

public class EnergyProviderMSO : IEnergyProvider {

	public void Init(GameObject player)
	{
	}

	public bool ReduceEnergy()
	{
		return true;
	}
}

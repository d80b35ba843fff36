/*
 * Asset storing one wave's unit placements along with its timing and flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitPosCreator : ScriptableObject {

	public List<UnitPos> unitList = new List<UnitPos>();

	public float nextWaveTime = 0;

	public bool ignoreNextWaveTime = false;

	public bool landing = false;

	public bool Wound = false;
}

/*
 * Start sets survival mode, snapshots the user profile, then loads Level4.
 */
using UnityEngine;

public class TestPlaneModel : CommonModel {

	public TestPlaneModel()
	{

	}
	

	public void Start()
	{
		MonoSingleton<BeforeGameInfo>.inst.gameMode = GameModes.SURVIVAL;
		UserProfile.inst.TakeSnapshot();
		Utils.LoadLevel("Level4");

	}
}

/*
 * Plays the player's entry animation once the level is fully ready, and feeds the animated motion
 * into the flight controller's speed. Start runs a coroutine that waits for LevelFullReady, zooms
 * the HUD out, and starts a clip chosen from the game mode, the kill count and the clip count. It
 * then fades in and schedules the HUD zoom-in. LateUpdate ends playback when EnterAnimMgr reports
 * no animation: it resets flight input, sets IsFinished and disables the component.
 */
using System.Collections;
using UnityEngine;
using Dravinix;

public class PlayerEnterAnimTrigger : MonoBehaviour
{
	private Vector3 lastPos;
	private bool isPlaying;
	private FlyController playerControl;
	private bool isFinished;
	public bool IsFinished
	{
		get
		{
			return this.isFinished;
		}
	}
	private void Awake()
	{
		this.isFinished = false;
	}
	private void Start()
	{
		this.lastPos = base.transform.position;
		base.StartCoroutine(this.WaitForLevelFullReady());
	}
	private void Update()
	{
		if (this.isPlaying)
		{
			// Speed comes from the displacement between frames; for example, moving 2 units in
			// 0.02 s gives 100.
			float num = (base.transform.position - this.lastPos).magnitude / Time.deltaTime;
			this.lastPos = base.transform.position;
			if (this.playerControl != null)
			{
				this.playerControl.powerSystem.currentSpeed = num;
			}
		}
	}
	private void LateUpdate()
	{
		if (!this.isPlaying)
		{
			return;
		}
		if (!Dravinix.EnterAnimMgr.IsAnimPlaying)
		{
			this.isPlaying = false;
			this.playerControl = null;
			this.isFinished = true;
			FlightAcceleration.ResetInput();
			base.enabled = false;
		}
	}
	private IEnumerator WaitForLevelFullReady()
	{
		while (!MonoSingleton<Level4>.inst.LevelFullReady)
		{
			yield return null;
		}
		Messenger.Broadcast("HUDPartZoomOut");
		this.Play();
		yield return null;
		// On the first life (no BattleManager, or no kills yet), the screen fades in and the HUD
		// zooms in after 0.2 s, except in LABS_NAVAL_BATTLE. A respawn skips the fade and zooms in
		// after 0.5 s.
		if (this.IsTheFirstPlayer())
		{
			MonoSingleton<FadeControl>.inst.ToTransparent();
			if (MonoSingleton<BeforeGameInfo>.inst.GameMode != GameModes.LABS_NAVAL_BATTLE)
			{
				// Invoke looks the method up by its name string, so renaming PlayHUDPartTween
				// breaks this call silently.
				base.Invoke("PlayHUDPartTween", 0.2f);
			}
		}
		else
		{
			base.Invoke("PlayHUDPartTween", 0.5f);
		}
		yield break;
	}
	private bool IsTheFirstPlayer()
	{
		bool result = true;
		if (BattleManager.Exist() && MonoSingleton<FightStatusDataMgr>.inst.PlayerKilledCnt > 0)
		{
			result = false;
		}
		return result;
	}
	private void Play()
	{
		this.playerControl = base.GetComponent<FlyController>();
		int playerEnterAnimIdx = DataMgrSingleton<LuaScriptMgr>.Inst.FuncMgr.GetPlayerEnterAnimIdx(CareerTaskMgr.ToGameMode(MonoSingleton<BeforeGameInfo>.inst.GameMode), MonoSingleton<FightStatusDataMgr>.inst.PlayerKilledCnt, Dravinix.EnterAnimMgr.Inst.PlayerAnimClipsCount);
		Dravinix.EnterAnimMgr.Inst.PlayPlayerBeginAnim(playerEnterAnimIdx);
		this.isPlaying = true;
	}
	private void PlayHUDPartTween()
	{
		Messenger.Broadcast("HUDPartZoomIn");
	}
}

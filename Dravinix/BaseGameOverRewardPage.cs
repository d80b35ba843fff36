/*
 * Gives game-over reward pages a hangar-return coroutine. It sets a busy flag, then waits for the
 * fight-finish page to stop waiting before loading Level2. If that takes over two seconds of real
 * time, it gives up and clears the flag so a later tap can retry.
 */
using System.Collections;
using UnityEngine;

public abstract class BaseGameOverRewardPage : BasePage {
	protected bool isInBackingCoroutine;

	protected IEnumerator BackToHangar() {
		isInBackingCoroutine = true;
		float time = Time.realtimeSinceStartup;
		while (FightFinishPageController.Inst.IsWaitingPageFinish) {
			if (Time.realtimeSinceStartup - time > 2f) {
				isInBackingCoroutine = false;
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		Utils.LoadLevel("Level2");
	}
}

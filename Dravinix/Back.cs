/*
 * Each frame, once the OBB and asset bundles are loaded, any battle's over page is ready and no
 * tutorial is running, an Escape press on Android or the macOS editor opens a quit confirmation
 * page.
 */
using UnityEngine;
using System;
using GameFramework;


public class Back : MonoBehaviour {
	static Action eck;

	void Update() {
		// 热更包加载完才响应按键，解决首热更未完成时操作导致游戏崩溃的问题
		if (!ObbManager.ObbLoaded)
		{
			return;
		}
		if (!ABManager.Loaded)
		{
			return;
		}

		//切关状态下会有部分UI由于时序原因无法正常初始化，导致此时按返回键关闭ui会引发游戏报错，此处作一层限制判断
		if (Dravinix.BattleManager.Exist() && !Dravinix.BattleManager.Inst.OverPageReady)
		{
			return;
		}

		if(MonoSingletonAC<Dravinix.TutorialMgr>.Exist() && MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
			return;

		if (Input.GetKeyDown(KeyCode.Escape)) {


			// Stays false on every other platform, so Escape does nothing there.
			bool b = false;
			if (Application.platform == RuntimePlatform.Android) {
				b = true;
			} else if (Application.platform == RuntimePlatform.OSXEditor) {
				b = true;
			}
			if (b) {
				VelviVo.ConfirmPage.Show("Quit", "ExitInfo", "Cancel", null, "Quit", Application.Quit);
			}
		}
	}
}

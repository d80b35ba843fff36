/*
 * Resolves naval battle subtask descriptions and dialogue lines to localized text. LoadConfig
 * fills two maps: dialogue line counts per subtask from navalBattleDramaTxt, and key aliases from
 * nbDramaTxtKeys. Each getter builds a key from mission, level and subtask index, swaps in the
 * alias if one exists, and passes the result to LanguageManager.GetValue.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;


namespace Dravinix
{
/// <summary>
/// 海战任务对白/子任务描述 或 对话文本 配置
/// </summary>
public class NavalBattleDramaTxtCfgData : INavalBattleDramaTxtCfgData
	{

		/// <summary>
		/// Dialogue line count per subtask, keyed as "M1_mission_level_task".
		/// </summary>
		Dictionary<string,int> subtaskDramaTxtCntDic;

		public NavalBattleDramaTxtCfgData(){
			this.subtaskDramaTxtCntDic = new Dictionary<string,int> ();
			this.txtKeys = new Dictionary<string,string> ();
		}



		public void LoadConfig(){
			LoadTxtCnt ();
			LoadTextKeys ();
		}



		private void LoadTxtCnt(){
			subtaskDramaTxtCntDic.Clear ();

			string content = ConfigDataHelper.ReadFileContent ("navalBattleDramaTxt");
			var jsonObj = Json.Deserialize (content) as Dictionary<string,object>;
			foreach(var item in jsonObj){
				var key = item.Key;
				// Each value is cast to string, so counts must be written as JSON strings such as
				// "3".
				int val = int.Parse ((string)item.Value);
				subtaskDramaTxtCntDic [key] = val;
			}
		}


		Dictionary<string,string> txtKeys;

		/// <summary>
		/// 文本的key相关配置
		/// </summary>
		private void LoadTextKeys(){
			txtKeys.Clear ();

			string content = ConfigDataHelper.ReadFileContent ("nbDramaTxtKeys");
			var jsonObj = Json.Deserialize (content) as Dictionary<string,object>;
			foreach (var item in jsonObj) {
				txtKeys [item.Key] = item.Value.ToString();
			}
		}

		private string GetTxtKeys(string combineCode){
			var code = combineCode;
			// On a miss, TryGetValue sets code to null, so the built key is restored; an unmapped
			// key is looked up exactly as built.
			if(!txtKeys.TryGetValue(combineCode,out code)){
				code = combineCode;
			}
			return code;
		}

		/// <summary>
		/// 获取子任务文本内容
		/// </summary>
		/// <returns>The subtask text.</returns>
		/// <param name="missionID">Mission I.</param>
		/// <param name="missionLev">Mission lev.</param>
		/// <param name="taskIdx">Task index.</param>
		public string GetSubtaskTxt(int missionID,int missionLev,int taskIdx){
			// For mission 2, level 1, subtask 3 this builds "NBST_2_1_3".
			var keyCode = "NBST_" + missionID + "_" + missionLev + "_" + taskIdx;
			var txtKeyCode = GetTxtKeys (keyCode);

            return LanguageManager.GetValue(txtKeyCode);
        }

		/// <summary>
		/// 获取子任务对白文本内容
		/// </summary>
		/// <returns>The drama text.</returns>
		/// <param name="missionID">Mission I.</param>
		/// <param name="missionLev">Mission lev.</param>
		/// <param name="taskIdx">Task index.</param>
		public List<string> GetDramaTxt(int missionID,int missionLev,int taskIdx){
			List<string> dramaTxtList = new List<string> ();
			var txtCnt = GetSubtaskDramaTxtCnt (missionID, missionLev, taskIdx);
			// Lines are numbered from 1. A count of 3 for mission 2, level 1, subtask 3 reads
			// NBDM_2_1_3_1 through NBDM_2_1_3_3 in order. A count of 0 gives an empty list.
			for (int dramaTxtIdx = 1; dramaTxtIdx <= txtCnt; dramaTxtIdx++) {
				var keyCode = "NBDM_" + missionID + "_" + missionLev + "_" + taskIdx + "_" + dramaTxtIdx;
				var txtKeyCode = GetTxtKeys (keyCode);
				var txt = LanguageManager.GetValue (txtKeyCode);
				dramaTxtList.Add (txt);
			}
			return dramaTxtList;
		}



		/// <summary>
		/// 获取任务下，子任务对白文本数量配置
		/// </summary>
		/// <returns>The subtask drama text cnt.</returns>
		/// <param name="missionID">Mission I.</param>
		/// <param name="missionLev">Mission lev.</param>
		/// <param name="taskIdx">Task index.</param>
		private int GetSubtaskDramaTxtCnt(int missionID,int missionLev,int taskIdx){
			var keyCode = "M1_" + missionID + "_" + missionLev + "_" + taskIdx;
			int cnt = 0;
			// A subtask with no entry has no dialogue lines.
			if (!subtaskDramaTxtCntDic.TryGetValue (keyCode, out cnt)) {
				cnt = 0;
			}
			return cnt;
		}

	}
}

/*
 * Loads naval battle configuration from three files and answers lookups on it. LoadConfig must run
 * before any getter. It fills a mission list from the navalBattleUnitData XML, nested as mission,
 * then level, then subtask elements. It also fills a scene-code-to-terrain map from the sceneCode
 * JSON and a reward map from the navalBattleRewardData JSON. Lookups by mission ID search the list
 * linearly, and level and terrain lookups chain through that search. The ship-code helpers use
 * fixed six-entry tables and need no loaded data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MiniJSON;
using UnityEngine;
using System;


namespace Dravinix
{
	public class NavalBattleCfgData : INavalBattleCfgData
	{

		/// <summary>
		/// Missions in XML order; lookups by ID return the first mission with a matching ID.
		/// </summary>
		List<NavalBattleBean> dataList;
		Dictionary<string,TerrainName> sceneDic;
		/// <summary>
		/// Keyed by "missionID_level_task", e.g. "3_2_1" for mission 3, level 2, task 1.
		/// </summary>
		Dictionary<string,NavalBattleRewardBean> rewardDic;

		public NavalBattleCfgData()
		{
			dataList = new List<NavalBattleBean> ();
			sceneDic = new Dictionary<string,TerrainName> ();
			rewardDic = new Dictionary<string,NavalBattleRewardBean> ();
		}

		/// <summary>
		/// Counts every loaded mission, open or not; GetOpenMissionCnt counts only open ones.
		/// </summary>
		public int MissionCnt{
			get{ 
				return dataList.Count;
			}
		}

		public void LoadConfig(){
			LoadNavalBattleUnitData ();
			LoadSceneCode ();
			LoadRewardData ();
		}
			
		private void LoadRewardData()
		{
			// Cleared first so that a reload drops rewards that are missing from the new file.
			rewardDic.Clear ();

			string content = ConfigDataHelper.ReadFileContent ("navalBattleRewardData");
			var jsonObj = Json.Deserialize (content) as Dictionary<string,object>;
			Type rewardTypeEnum = typeof(NavalBattleTaskRewardType);
			foreach(var item in jsonObj){
				var key = item.Key;
				var bean = new NavalBattleRewardBean ();
				rewardDic [key] = bean;

				var jsonBean = (Dictionary<string,object>)item.Value;
				// Each entry must have a kill object, or the indexer throws KeyNotFoundException.
				// Keys other than cbExp and mbExp are ignored.
				var jsonKill = (Dictionary<string,object>)jsonBean ["kill"];
				foreach (var childItem in jsonKill) {
					int bonus = int.Parse (childItem.Value.ToString ());
					switch(childItem.Key){
					case "cbExp":
						bean.cannonBatteryExp = bonus;
						break;
					case "mbExp":
						bean.missileBatteryExp = bonus;
						break;
					}
				}

				// The task object is optional. Names not defined in NavalBattleTaskRewardType are
				// skipped, because Enum.IsDefined matches the exact name before Enum.Parse runs.
				var jsonTask = DataUtil.TryGetDictionary (jsonBean, "task");
				if (jsonTask != null) {
					foreach (var taskItem in jsonTask) {
						if (Enum.IsDefined (rewardTypeEnum, taskItem.Key.ToString ())) {
							int amount = int.Parse (taskItem.Value.ToString ());

							var taskValue = (NavalBattleTaskRewardType)Enum.Parse (rewardTypeEnum, taskItem.Key.ToString ());
							NavalBattleTaskReward taskCfgData = new NavalBattleTaskReward ();
							taskCfgData.rewardType = taskValue;
							taskCfgData.rewardAmount = amount;

							bean.taskRewardList.Add (taskCfgData);
						}
					}
				}
			}
		}

		private void LoadSceneCode()
		{
			string content = ConfigDataHelper.ReadFileContent ("sceneCode");
			var jsonObj = Json.Deserialize (content) as Dictionary<string,object>;
			// Each value must name a TerrainName member or Enum.Parse throws; a repeated key keeps
			// the last value.
			foreach(var item in jsonObj){
				var key = item.Key;
				var sceneName = (TerrainName)Enum.Parse(typeof(TerrainName),item.Value.ToString());
				sceneDic [key] = sceneName;
			}
		}

		private void LoadNavalBattleUnitData(){

			string content = ConfigDataHelper.ReadFileContent ("navalBattleUnitData");
			var xml = XDocument.Parse (content);
			// Clearing happens after XDocument.Parse, so malformed XML throws before the
			// previously loaded missions are removed.
			dataList.Clear ();

			foreach(var xmlData in xml.Root.Elements()){
				int missionID = int.Parse (xmlData.Attribute ("id").Value);
				// Only the exact text "1" marks a mission open; any other value leaves it closed.
				bool isOpen = xmlData.Attribute ("open").Value == "1";
				NavalBattleBean navalBattleBean = new NavalBattleBean ();
				navalBattleBean.missionID = missionID;
				navalBattleBean.isOpen = isOpen;
				dataList.Add (navalBattleBean);

				navalBattleBean.levelBeanList = new List<NavalBattleLevelBean> ();
				foreach(var xmlLevelData in xmlData.Elements()){
					NavalBattleLevelBean levelBean = new NavalBattleLevelBean ();
					levelBean.level = int.Parse (xmlLevelData.Attribute ("id").Value);
					levelBean.sceneCode = xmlLevelData.Attribute ("scene").Value;
					levelBean.planeCategory = (PlaneCategory)Enum.Parse (typeof(PlaneCategory), xmlLevelData.Attribute ("planeCategory").Value);
					levelBean.maxWingmanAmt = int.Parse(xmlLevelData.Attribute ("maxWM").Value);
					levelBean.minWingmanAmt = int.Parse(xmlLevelData.Attribute ("minWM").Value);
					levelBean.subtaskList = new List<NavalBattleSubtaskBean> ();

					foreach(var xmlSubtaskData in xmlLevelData.Elements()){
						NavalBattleSubtaskBean bean = new NavalBattleSubtaskBean ();
						bean.id = int.Parse(xmlSubtaskData.Attribute ("id").Value);
						bean.taskType = (NavalBattleSubtaskType)Enum.Parse (typeof(NavalBattleSubtaskType), xmlSubtaskData.Attribute ("type").Value);
						bean.taskArg = float.Parse (xmlSubtaskData.Attribute ("arg").Value);
						bean.enemyPlaneModel = int.Parse (xmlSubtaskData.Attribute ("enemyPlaneModel").Value);
						bean.enemyPlaneLev = int.Parse (xmlSubtaskData.Attribute ("enemyPlaneLev").Value);
						bean.enemyPlaneAmt = int.Parse (xmlSubtaskData.Attribute ("enemyPlaneAmt").Value);
						bean.enemyCannonBatteryLev = int.Parse (xmlSubtaskData.Attribute ("cbLev").Value);
						bean.enemyMissileBatteryLev = int.Parse (xmlSubtaskData.Attribute ("mbLev").Value);

						//玩家战机坐标
						bean.playerCoordList = new List<string> ();
						// Every subtask needs all four child lists, because Element returns null
						// for a missing one and the loop then throws. Only each child's text is
						// kept, in document order.
						foreach(var playerElement in xmlSubtaskData.Element("playerCoord").Elements()){
							bean.playerCoordList.Add (playerElement.Value);
						}

						//敌机坐标
						bean.enemyPlaneCoordList = new List<string> ();
						foreach(var enemyPlaneElement in xmlSubtaskData.Element("enemyPlaneCoord").Elements()){
							bean.enemyPlaneCoordList.Add (enemyPlaneElement.Value);
						}

						//战舰列表
						bean.enemyWarshipList = new List<string> ();
						foreach(var warshipElement in xmlSubtaskData.Element("enemyWarship").Elements()){
							bean.enemyWarshipList.Add (warshipElement.Value);
						}

						//战舰坐标
						bean.enemyWarshipCoordList = new List<string> ();
						foreach(var coordElement in xmlSubtaskData.Element("enemyWarshipCoord").Elements()){
							bean.enemyWarshipCoordList.Add (coordElement.Value);
						}

						levelBean.subtaskList.Add (bean);
					}

					navalBattleBean.levelBeanList.Add (levelBean);
				}
			}


		}

		/// <summary>
		/// An unknown mission ID reports closed instead of throwing.
		/// </summary>
		public bool IsOpen(int missionID){
			bool isOpen = false;
			var bean = GetNavalBattleBean (missionID);
			if (bean != null) {
				isOpen = bean.isOpen;
			}
			return isOpen;
		}

		/// <summary>
		/// 开放的任务总数
		/// </summary>
		/// <returns>The open mission cnt.</returns>
		public int GetOpenMissionCnt(){
			int result = 0;
			foreach (var item in dataList) {
				if (item.isOpen)
					result += 1;
			}
			return result;
		}

		/// <summary>
		/// Maps mission IDs 1 to 6 by position to the code array, so 3 gives "CL". Any other ID
		/// gives an empty string.
		/// </summary>
		public string GetShipShortCode(int missionID){
			var codeID = new int[]{ 1, 2, 3, 4, 5, 6 };
			var code = new string[]{ "FF", "DD", "CL", "CA", "BC", "BB" };
			var result = string.Empty;
			for (int i = 0; i < codeID.Length; i++) {
				if (codeID [i] == missionID) {
					result = code [i];
					break;
				}
			}
			return result;
		}

		//FF驱逐舰前缀
		//DD驱逐舰前缀
		//CL轻巡洋舰前缀重巡
		//CA重巡洋舰前缀
		//BC战列巡洋舰前缀
		//BB战列舰前缀
		public string GetWarshipCode(string warhipCode){
			// Returns the first code that the argument starts with, so "CA02" gives "CA"; with no
			// match it falls back to "FF".
			var warshipCode = new string[]{ "FF", "DD", "CL", "CA", "BC", "BB" };
			string result = warshipCode [0];
			for (int i = 0; i < warshipCode.Length; i++) {
				if (warhipCode.StartsWith(warshipCode[i])) {
					result = warshipCode [i];
					break;
				}
			}
			return result;
		}

		public string GetWarshipPrefabName(string warhipCode){
			var warshipCode = new string[]{ "FF", "DD", "CL", "CA", "BC", "BB" };
			// Prefab names pair with the codes by index. A code with no match falls back to the
			// first prefab name.
			var warshipPrefabName = new string[]{ "Fubuki", "Tatsuda", "Yubari", "Mogami", "Fubuki", "Fubuki" };
			string result = null;
			for (int i = 0; i < warshipCode.Length; i++) {
				if (warhipCode.StartsWith(warshipCode[i])) {
					result = warshipPrefabName [i];
					break;
				}
			}
			if(string.IsNullOrEmpty(result)){
				result = warshipPrefabName [0];
			}
			return result;
		}

		public TerrainName GetTerrainName(string sceneCode){
			// Throws KeyNotFoundException for a scene code that was not loaded from sceneCode.
			return sceneDic [sceneCode];
		}

		public TerrainName GetTerrainName(int missionID, int level){
			// The mission must exist, because the bean is dereferenced without a null check. The
			// level's scene code must also be present in sceneDic.
			var navalBattleBean = GetNavalBattleBean (missionID);
			return GetTerrainName (navalBattleBean.GetLevelBean (level).sceneCode);
		}

		public NavalBattleBean GetNavalBattleBean(int missionID){
			// Linear search; returns null when no mission has the ID.
			return this.dataList.Where (item => item.missionID == missionID).FirstOrDefault ();
		}

		public NavalBattleLevelBean GetNavalBattleLevelBean(int missionID,int level){
			var navalBattleBean = GetNavalBattleBean (missionID);
			if (navalBattleBean != null) {
				return navalBattleBean.GetLevelBean(level);
			}
			return null;
		}

		public NavalBattleRewardBean GetNavalBattleRewardBean(int missionID,int level,int task){
			NavalBattleRewardBean bean = null;
			var key = missionID + "_" + level + "_" + task;
			// A missing key gets a fresh empty bean on every call. That bean is never added to
			// rewardDic, so edits to it are not kept.
			if (rewardDic.ContainsKey (key)) {
				bean = rewardDic [key];
			} else {
				bean = new NavalBattleRewardBean ();	//考虑任意配置没有填写的情况
			}

			return bean;
		}

	}
}

/*
 * Routes gameplay queries and checks to methods of the script types HotFixCode.DynamicData and
 * HotFixCode.DynamicChecker through the shared LSharpManager, and supplies a local fallback when
 * that call throws. Every method resolves the type and builds a new script instance. It then packs
 * its arguments into lsharpFunParam entries, whose declared type selects the script overload, and
 * calls dofunc by method name. Results come back as VBox and are converted to the expected
 * primitive. Each call also replaces the manager's remembered type and instance.
 */
using System;
using MyDebug;
using CLRSharp;


public class HotFixHelper
{
	/// <summary>
	/// Created on the first read of Inst and reused afterwards.
	/// </summary>
	static HotFixHelper _inst;

	private HotFixHelper(){}

	public static HotFixHelper Inst {
		get{ 
			if (_inst == null)
				_inst = new HotFixHelper ();
			return _inst; 
		}
	}
	/// <summary>
	/// The script sets flight parameters from agility; if anything in that path throws, the
	/// built-in formula in the catch block is applied instead.
	/// </summary>
	public void RefreshFlyParamWithFormula(PlayerControl5 playcontrol, FlyControl flyControl, float agility)
	{
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicData");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			var param = new LSharpManager.lsharpFunParam[3];

			param[0] = new LSharpManager.lsharpFunParam();
			param[0].type = typeof(PlayerControl5);
			param[0].param = playcontrol;

			param[1] = new LSharpManager.lsharpFunParam();
			param[1].type = typeof(FlyControl);
			param[1].param = flyControl;

			param[2] = new LSharpManager.lsharpFunParam();
			param[2].type = typeof(float);
			param[2].param = agility;

			DataMgrSingleton<LSharpManager>.Inst.dofunc("RefreshFlyParamWithFormula", param, type, inst);
		}catch(Exception e){
			UnityEngine.Debug.LogError("invoke dynamic method error :"+e);

			// Fallback formula, for example: agility 36 gives acceleration time 0.7, max angle 70,
			// offset y 2 and maxAngleX 6. Agility 52 gives 0.5, 74, 3.2 and 8. Beyond these values
			// the clamps hold each result within its range.
			playcontrol.flyControl.accelerationNeedTime.z = 0.7f - (agility - 36)/80;
			playcontrol.maxFighterAngle = UnityEngine.Mathf.Clamp((agility - 36) * 0.25f + 70, 70, 75);
			playcontrol.flyControl.maxAddAngleX = 0;
			// offsetPara is read into a local, its y is changed, and the whole value is assigned
			// back to the property.
			var offsetPara = playcontrol.flyControl.offsetPara;
			offsetPara.y = UnityEngine.Mathf.Clamp(2 + (agility - 36) * 0.075f, 2, 3.2f);

			playcontrol.flyControl.offsetPara = offsetPara;
			playcontrol.flyControl.maxAngleX = UnityEngine.Mathf.Clamp(6 + (agility - 36) / 8, 5, 8);
		}
	}

	public float GetMissileColliderSize(GameModes gameMode, float defaultVal) {
		// Returned unchanged if the script call or the VBox cast fails.
		var ret = defaultVal;
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicData");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			var param = new LSharpManager.lsharpFunParam[1];

			param[0] = new LSharpManager.lsharpFunParam();
			param[0].type = typeof(GameModes);
			param[0].param = gameMode;

			VBox ret2 = (VBox)DataMgrSingleton<LSharpManager>.Inst.dofunc("GetMissileColliderSize", param, type, inst);
			ret = ret2.ToFloat ();
		} catch(Exception e) {
			UnityEngine.Debug.LogError (e);
		}
		return ret;
	}

	public void RequestFightResult(string requestJson)
	{
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicChecker");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			var param = new LSharpManager.lsharpFunParam[1];

			param[0] = new LSharpManager.lsharpFunParam();
			param[0].type = typeof(string);
			param[0].param = requestJson;

			DataMgrSingleton<LSharpManager>.Inst.dofunc("Caf", param, type, inst);
		}catch(Exception e){
			UnityEngine.Debug.LogError (e);
			// On failure the raw JSON goes straight to the client as a PostResult request.
			MonoSingleton<Client>.inst.RequestWithoutMask("PostResult", new object[1]{requestJson});
		}
	}
	public bool StartBattle()
	{
		bool ret = true;
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicChecker");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);

			VBox result = (VBox)DataMgrSingleton<LSharpManager>.Inst.dofunc("StartBattle", null, type, inst);
			ret = result.ToBool ();
		}catch(Exception e){
			UnityEngine.Debug.LogError (e);
			// Any failure counts as allowed, so battle start is never blocked by a script error.
			ret = true;
		}
		return ret;
	}
	public bool EnterBettlefield()
	{
		bool ret = true;
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicChecker");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);

			VBox result = (VBox)DataMgrSingleton<LSharpManager>.Inst.dofunc("EnterBettlefield", null, type, inst);
			ret = result.ToBool ();
		}catch(Exception e){
			UnityEngine.Debug.LogError (e);
			// Same rule as StartBattle: an error yields true.
			ret = true;
		}
		return ret;
	}

	public bool CheckAfterProfileUpdate() {
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicChecker");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			DataMgrSingleton<LSharpManager>.Inst.dofunc("CheckAfterProfileUpdate", null, type, inst);
		} catch(Exception e)  {
			UnityEngine.Debug.LogError (e);
		}
		// Returns true whether or not the script call succeeded; only the log records a failure.
		return true;
	}

	[System.Obsolete("使用 GetPlayerEnterAnimIdx")]
	public int GetEnterAnimClipIdx(int maxClipCnt) {
		var animClip = 0;
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicData");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			var param = new LSharpManager.lsharpFunParam[1];

			param[0] = new LSharpManager.lsharpFunParam();
			param[0].type = typeof(int);
			param[0].param = maxClipCnt;

			VBox ret = (VBox)DataMgrSingleton<LSharpManager>.Inst.dofunc("GetEnterAnimClipIdx", param, type, inst);
			animClip = ret.ToInt();
		}catch(Exception e){
			// PvP fallback with a configured list: picks a random entry of a comma-separated
			// string such as "3,5,7". Random.Range with ints excludes the upper bound, so every
			// entry can be picked. An unparsable entry leaves animClip at 0.
			if(MonoSingleton<BeforeGameInfo>.inst.PvpMode && DataMgrSingleton<EtcParam>.Inst.specifyEnterAnimInPvp) {
				var arr = DataMgrSingleton<EtcParam>.Inst.specifyAnimIdxsInPvp.Split(',');
				if(arr.Length > 0) {
					var str = arr[UnityEngine.Random.Range(0, arr.Length)];
					if(str != null) {
						int.TryParse(str, out animClip);	
					}
				}
			} else {
				// Otherwise a random index below maxClipCnt; for example, 4 gives 0 to 3.
				animClip = UnityEngine.Random.Range(0, maxClipCnt);
			}
			UnityEngine.Debug.LogError(e);
		}
		return animClip;
	}
		
	public int GetPlayerEnterAnimIdx(GameModes gameMode, int playerPlaneIdx, int maxClipCnt) {
		var animClip = 0;
		try{
			var type = DataMgrSingleton<LSharpManager>.Inst.getWantType("HotFixCode.DynamicData");
			var inst = DataMgrSingleton<LSharpManager>.Inst.buildScriptInstance (type);
			var param = new LSharpManager.lsharpFunParam[3];

			param[0] = new LSharpManager.lsharpFunParam();
			param[0].type = typeof(GameModes);
			param[0].param = gameMode;

			param[1] = new LSharpManager.lsharpFunParam();
			param[1].type = typeof(int);
			param[1].param = playerPlaneIdx;

			param[2] = new LSharpManager.lsharpFunParam();
			param[2].type = typeof(int);
			param[2].param = maxClipCnt;

			VBox ret = (VBox)DataMgrSingleton<LSharpManager>.Inst.dofunc("GetPlayerEnterAnimIdx", param, type, inst);
			animClip = ret.ToInt();
		}catch(Exception){
			// This catch writes no log.
			if (gameMode == GameModes.TUTORIAL) {//教程模式直接使用第11个动画
				animClip = 10;
			}else if (playerPlaneIdx > 0) {//P2飞机直接使用第11个动画
				animClip = 10;
			} else {
				animClip = UnityEngine.Random.Range(0, maxClipCnt);
			}
		}
		return animClip;
	}
}

/*
 * Shows a technology that has reached its top level. It reads the plane and tech id that
 * TechnologyButton stored in TempData and clamps the stored level to the max. It then fills a
 * TechUpgradePageModel with a level string, icon, name and one line per attribute. Awake binds the
 * model to the view and routes its close event to OnTapClose, which hides the page only after the
 * bring-in has finished.
 */
using System.Collections;

public class TechLevFullPage : BasePage {
	TechUpgradePageModel rootDataModel;
	string planeName;
	int techID;
	bool finishBringIn;

	void Awake() {
		rootDataModel = new TechUpgradePageModel();
		rootDataModel.basePage = this;
		View.SetContext(rootDataModel);
		rootDataModel.OnTapCloseEvt = OnTapClose;
	}

	public override void OnCreate( Hashtable param ) {
	}

	public override void OnBringIn( Hashtable param ) {
		base.OnBringIn(param);
		RefreshPage();
		// Reset after RefreshPage, so a close tap during the bring-in is ignored until
		// OnFinishBringIn sets it again.
		finishBringIn = false;
	}

	public override void OnFinishBringIn( Hashtable param ) {
		base.OnFinishBringIn(param);
		finishBringIn = true;
	}

	public void RefreshPage() {
		// Both casts throw if a key is missing or holds another type.
		// TechnologyButton.OnTapTechBtn writes these keys before it opens this page.
		planeName = (string)MonoSingleton<TempData>.inst.Get("curUpgradePlane");
		techID = (int)MonoSingleton<TempData>.inst.Get("curUpgradeTechID");
		RefreshPage(planeName, techID);
	}

	void RefreshPage( string _planeName, int _techID ) {
		int curLevel = TechnologyRecordMgr.Inst.GetTechLevel(_planeName, _techID);
		int maxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(_planeName, _techID);
		if( curLevel > maxLevel ) {
			curLevel = maxLevel;
		}
		// For example, level 5 with max 5 gives "5/5". A stored level above the max is shown as
		// the max.
		rootDataModel.LevStatus = curLevel + "/" + maxLevel;

		TechnologyAttr techAttr = DataMgrSingleton<TechnologyAttrMgr>.Inst.GetTechnologyAttr(_techID);
		string attrTxt = string.Empty;
		for( int i = 0; i < techAttr.DataList.Count; i++ ) {
			TechnologyPara techPara = techAttr.DataList[i];
			// Levels are 1-based and AttrList is 0-based, so level 3 reads AttrList[2]. Level 0,
			// or a level past the end of the list, falls back to index 0 and logs an error.
			int idx = curLevel - 1;
			if( idx < 0 || idx >= techPara.AttrList.Count ) {
				idx = 0;
				MyDebug.Debug.LogError("data error :" + techAttr.TechType + "  invalid level:" + curLevel);
			}
			// These four types are shown as decreases, all others as increases. The value is
			// multiplied by 100, so 0.15 shows as a 15 percent change. The [00ff00]...[-] tags
			// color the number green.
			if( techPara.TechParaType == TechParaType.o_DZGR ||
					techPara.TechParaType == TechParaType.o_missileLockRange ||
					techPara.TechParaType == TechParaType.o_missileTraceAngle ||
					techPara.TechParaType == TechParaType.motionConsumption ) {
				attrTxt += LocalizeUtils.GetTechPara(techPara.TechParaType) + "[00ff00] -" + (techPara.AttrList[idx] * 100) + "%[-]";
				attrTxt += "\n";
			}
			else {
				attrTxt += LocalizeUtils.GetTechPara(techPara.TechParaType) + "[00ff00] +" + (techPara.AttrList[idx] * 100) + "%[-]";
				attrTxt += "\n";
			}

		}

		rootDataModel.Title = LanguageManager.inst.GetValue("UpgradeCompleted");
		rootDataModel.TechIcon = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetTechIconName(_techID);
		rootDataModel.TechName = LocalizeUtils.GetTechName(techAttr.TechType);
		rootDataModel.TechAttr = attrTxt;
	}

	public void OnTapClose() {
		if( finishBringIn ) {
			Hide();
		}
	}
}

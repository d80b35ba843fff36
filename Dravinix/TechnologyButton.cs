/*
 * One node button in a plane's technology tree. BindPlane looks up the tech at techPos and decides
 * whether it is unlocked. It then sets the icon, frame sprite, level label, click sound and the
 * tween's resting pose. A tap stores the plane and tech id in TempData and opens either the
 * full-level page or the upgrade page. A "TechnologyUpgradeFull" message plays the tween for the
 * matching tech, and disabling the object snaps it to its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TechnologyButton : MonoBehaviour {
	public xUIBtnSound buttonSound;

	public GameObject unlockObj;
	public UISprite techBox;
	public UISprite techIcon;
	public UILabel status;
	/// <summary>
	/// Tree slot shown by this button. It is used both to find the tech id and to find the
	/// prerequisite slots.
	/// </summary>
	public int techPos = 1;

	public GameObject tweenObj;

	string planeName;
	bool isOpen = false;
	int techID;
	bool isMaxLevel = false;
	/// <summary>
	/// True until the first BindPlane after enable. The tween pose is set only then, so later
	/// rebinds don't cut a playing tween.
	/// </summary>
	bool isFresh = true;
	bool isTweening = false;

	public bool IsMaxLevel {
		get { return isMaxLevel; }
	}

	void Awake() {
		// Registered in Awake and removed only in OnDestroy, so the button still receives messages
		// while disabled.
		Messenger<int>.AddListener("TechnologyUpgradeFull", OnTechnologyUpgradeFull);

		buttonSound = GetComponent<xUIBtnSound>();
	}

	void OnDestroy() {
		Messenger<int>.RemoveListener("TechnologyUpgradeFull", OnTechnologyUpgradeFull);
	}

	void OnDisable() {
		isFresh = true;
		StopTween();
	}

	public void BindPlane( string _planeName ) {
		planeName = _planeName;

		isMaxLevel = false;
		techID = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetTechIdOnPosition(_planeName, techPos);
		string techIconName = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetTechIconName(techID);
		techIcon.spriteName = techIconName;
		techIcon.MakePixelPerfect();
		// check if open
		isOpen = IsOpen();
		unlockObj.SetActive( isOpen );
		status.gameObject.SetActive( isOpen );
		if( isOpen ) {
			int techLevel = TechnologyRecordMgr.Inst.GetTechLevel(planeName, techID);
			int maxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(_planeName, techID);
			// A level above the max is clamped. For example, 7 with max 5 shows "5/5" and counts
			// as max level.
			if( techLevel >= maxLevel ) {
				techLevel = maxLevel;
				isMaxLevel = true;
			}

			status.text = techLevel + "/" + maxLevel;
		}

		if( isMaxLevel ) {
			// is full level technology
			techBox.spriteName = "Bottom_TECH_Upgrade_Icon";
			buttonSound.enabled = true;
			if( isFresh ) {
				SetTweenValue(1f);
			}
		}
		else {
			if( isOpen ) {
				techBox.spriteName = "Bottom_TECH_Icon";
				buttonSound.enabled = true;
			}
			else {
				techBox.spriteName = "Bottom_TECH_Icon_Locked";
				buttonSound.enabled = false;
			}
			if( isFresh ) {
				SetTweenValue(0f);
			}
		}
		techBox.MakePixelPerfect();
		isFresh = false;
	}

	bool IsOpen() {
		bool isOpen = false;
		int upgradeLev = TechnologyRecordMgr.Inst.GetTechLevel(planeName, techID);
		// A node with any level of its own is open, whatever its prerequisites.
		if( upgradeLev > 0 ) {
			isOpen = true;
		}
		else {
			List<int> prePosList = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetPrePos(techPos);
			foreach( var prePos in prePosList ) {
				// it's root node
				if( prePos == techPos ) {
					isOpen = true;
				}
				else {
					int preTechId = DataMgrSingleton<TechnologyTreeMgr>.Inst.GetTechIdOnPosition(planeName, prePos);
					int preMaxLevel = DataMgrSingleton<TechnologyLimitMgr>.Inst.GetPlaneTechnologyMaxLevel(planeName, preTechId);
					int preUpgradeLev = TechnologyRecordMgr.Inst.GetTechLevel(planeName, preTechId);
					// pre-condition match
					if( preUpgradeLev >= preMaxLevel ) {
						isOpen = true;
					}
				}
				if( isOpen ) {
					break;
				}
			}
		}

		return isOpen;
	}

	public void OnTapTechBtn() {
		if( isOpen ) {
			MonoSingleton<TempData>.inst.Put("curUpgradePlane", planeName);
			MonoSingleton<TempData>.inst.Put("curUpgradeTechID", techID);
			if( isMaxLevel ) {
				MonoSingleton<PageController>.inst.ShowTechLevFullPage();
			}
			else {
				MonoSingleton<PageController>.inst.ShowTechUpgradePage();
			}
		}
	}

	void OnTechnologyUpgradeFull( int _techID ) {
		// Only the button for the upgraded tech reacts. Each tweener restarts from its beginning.
		if( techID == _techID && tweenObj != null ) {
			tweenObj.SetActive(true);
			var tweeners = tweenObj.GetComponents<UITweener>();
			foreach( var tweener in tweeners ) {
				if( tweener != null ) {
					tweener.ResetToBeginning();
					tweener.PlayForward();
					isTweening = true;
				}
			}
		}
	}

	void StopTween() {
		if( isTweening && tweenObj != null ) {
			// Jumps to the end pose and disables the tweeners, so a half-played effect does not
			// resume when the object is re-enabled.
			SetTweenValue(1f, true);
			isTweening = false;
		}
	}

	void SetTweenValue( float tweenFactor, bool disableTween = false ) {
		if( tweenObj != null ) {
			var tweeners = tweenObj.GetComponents<UITweener>();
			foreach( var tweener in tweeners ) {
				if( tweener != null ) {
					tweener.tweenFactor = tweenFactor;
					tweener.Sample(tweenFactor, true);
					if( disableTween ) {
						tweener.enabled = false;
					}
				}
			}
		}
	}
}

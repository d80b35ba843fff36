/*
 * Finds planes that were unlocked and owned during a span of play and shows one popup per plane,
 * one after another. TakeSnapshot records the current unlocked-and-owned plane ids.
 * StatisticsNewPlane later compares the current set with that snapshot, passes the difference to
 * the local profile, and starts showing popups through PopNext. PopNext opens a popup for the
 * first queued id and removes it from the queue, and each popup's OnFinishDismiss calls PopNext
 * again, so the queue empties one popup at a time. Both lists are static and shared, so
 * TakeSnapshot must run before StatisticsNewPlane; with an empty snapshot, every owned plane
 * counts as new.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
	public class PopPage_PlaneUnlock : AbstractPage
	{
		private readonly Property<string> _privateTitleProperty = new Property<string>();
		private readonly Property<string> _privatePlaneIconProperty = new Property<string>();
		private readonly Property<string> _privatePlaneNameProperty = new Property<string>();
		private readonly Property<string> _privatePlaneClassProperty = new Property<string>();
		private readonly Property<string> _privatePlaneTypeProperty = new Property<string>();
		private readonly Property<string> _privateHintProperty = new Property<string>();

		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		private static XLua.DelegateBridge __Hotfix0_get_Title;
		private static XLua.DelegateBridge __Hotfix0_set_Title;
		private static XLua.DelegateBridge __Hotfix0_get_PlaneIcon;
		private static XLua.DelegateBridge __Hotfix0_set_PlaneIcon;
		private static XLua.DelegateBridge __Hotfix0_get_PlaneName;
		private static XLua.DelegateBridge __Hotfix0_set_PlaneName;
		private static XLua.DelegateBridge __Hotfix0_get_PlaneClass;
		private static XLua.DelegateBridge __Hotfix0_set_PlaneClass;
		private static XLua.DelegateBridge __Hotfix0_get_PlaneType;
		private static XLua.DelegateBridge __Hotfix0_set_PlaneType;
		private static XLua.DelegateBridge __Hotfix0_get_Hint;
		private static XLua.DelegateBridge __Hotfix0_set_Hint;
		private static XLua.DelegateBridge __Hotfix0_OnCreate;
		private static XLua.DelegateBridge __Hotfix0_OnBringIn;
		private static XLua.DelegateBridge __Hotfix0_OnFinishDismiss;
		private static XLua.DelegateBridge __Hotfix0_OnTapClose;
		private static XLua.DelegateBridge __Hotfix0_TakeSnapshot;
		private static XLua.DelegateBridge __Hotfix0_StatisticsNewPlane;
		private static XLua.DelegateBridge __Hotfix0_PopNext;

		public PopPage_PlaneUnlock() { XLua.DelegateBridge hotfix; if (null != (hotfix = _c__Hotfix0_ctor)) { hotfix.__Gen_Delegate_Imp70(this); return; } }


		public string Title
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_Title)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privateTitleProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_Title)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privateTitleProperty.SetValue(value, false); }
		}

		public string PlaneIcon
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_PlaneIcon)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privatePlaneIconProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_PlaneIcon)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privatePlaneIconProperty.SetValue(value, false); }
		}

		public string PlaneName
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_PlaneName)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privatePlaneNameProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_PlaneName)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privatePlaneNameProperty.SetValue(value, false); }
		}

		public string PlaneClass
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_PlaneClass)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privatePlaneClassProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_PlaneClass)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privatePlaneClassProperty.SetValue(value, false); }
		}

		public string PlaneType
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_PlaneType)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privatePlaneTypeProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_PlaneType)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privatePlaneTypeProperty.SetValue(value, false); }
		}

		public string Hint
		{
			get { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_get_Hint)) { return hotfix.__Gen_Delegate_Imp59(this); } return _privateHintProperty.GetValue(); }
			set { XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_set_Hint)) { hotfix.__Gen_Delegate_Imp60(this, value); return; } _privateHintProperty.SetValue(value, false); }
		}

		public override void OnCreate()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnCreate)) { hotfix.__Gen_Delegate_Imp70(this); return; }


		}

		public override void OnBringIn()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnBringIn)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// The plane id comes from the page parameters that PopNext supplies; a missing key
			// gives 0, and the fields then keep whatever the previous show set.
			int planeId = Param.ContainsKey("planeId") ? (int)Param["planeId"] : 0;
			if (planeId > 0)
			{
				var planeEtcInfo = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeId);
				var planeParam = Dravinix.CfgDataCollection.GetPlaneParameterCfgData().GetPlaneParameter(planeId);

				// The localized label with a colon added is joined to the configured category
				// text.
				PlaneClass = LanguageManager.GetAddColonValue("Class") + planeEtcInfo.Category;
				PlaneType = LanguageManager.GetAddColonValue("Type") + Dravinix.LocalizeUtils.GetPlaneNature(planeParam.Nature);
				Title = LanguageManager.GetValue("NewPlaneUnlocked");
				PlaneName = Dravinix.LocalizeUtils.GetPlaneName(planeId);
				// The icon is the texture of the plane's default coat.
				PlaneIcon = Dravinix.UIDataUtils.GetPlaneTexture(Dravinix.CfgDataCollection.GetCoatCfgData().GetDefaultCoat(planeId));
				Hint = LanguageManager.GetValue("NewPlaneUnlockedHint");
			}
		}

		public override void OnFinishDismiss()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnFinishDismiss)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			// Calling PopNext when a popup finishes closing chains the next queued plane, or
			// clears hasPlaneUnlock once the queue is empty.
			PopNext();
		}

		public void OnTapClose()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_OnTapClose)) { hotfix.__Gen_Delegate_Imp70(this); return; }

			Hide();
		}


		/// <summary>
		/// Plane ids recorded by the last TakeSnapshot call, used as the baseline for the
		/// comparison.
		/// </summary>
		private static List<int> lastUnlockedAndOwnedPlane = new List<int>();
		/// <summary>
		/// Queue of new plane ids still waiting for a popup; StatisticsNewPlane fills it and
		/// PopNext drains it from the front.
		/// </summary>
		private static List<int> newUnlockedAndOwnedPlane = new List<int>();
		public static void TakeSnapshot()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_TakeSnapshot)) { hotfix.__Gen_Delegate_Imp4(); return; }

			var allUnlockedAndOwnedPlanes = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData().GetCurrentUnlockedAndOwnedPlane();
			// The list is cleared first so repeated snapshots replace the baseline instead of
			// adding to it.
			lastUnlockedAndOwnedPlane.Clear();
			foreach (var planeId in allUnlockedAndOwnedPlanes)
			{
				lastUnlockedAndOwnedPlane.Add(planeId);
			}
		}

		public static void StatisticsNewPlane()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_StatisticsNewPlane)) { hotfix.__Gen_Delegate_Imp4(); return; }

			var allUnlockedAndOwnedPlanes = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData().GetCurrentUnlockedAndOwnedPlane();
			// Any entries still queued from an earlier run are dropped before the new comparison.
			newUnlockedAndOwnedPlane.Clear();
			foreach (var planeId in allUnlockedAndOwnedPlanes)
			{
				// For example, with snapshot {1, 2} and current {1, 2, 5, 7}, the queue becomes
				// {5, 7}. Each check is a linear scan of the snapshot.
				if (!lastUnlockedAndOwnedPlane.Contains(planeId))
				{
					newUnlockedAndOwnedPlane.Add(planeId);
				}
			}

			// The profile is given the same list object that PopNext later shortens.
			Dravinix.ProfileMgr.LocalUserProfile.AddNewUnlockPlane(newUnlockedAndOwnedPlane);
			PopNext();
		}

		private static void PopNext()
		{
			XLua.DelegateBridge hotfix; if (null != (hotfix = __Hotfix0_PopNext)) { hotfix.__Gen_Delegate_Imp4(); return; }

			// Tracing {5, 7}: plane 5 is shown and the queue becomes {7}. When that popup closes,
			// 7 is shown and the queue becomes empty. When the last popup closes, the else branch
			// sets the flag to false.
			if (newUnlockedAndOwnedPlane.Count > 0)
			{
				MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.hasPlaneUnlock = true;
				// The "planeId" key matches the key OnBringIn reads.
				PageMgr.ShowPopPage("PopPage_PlaneUnlock", PageParam.Hash("planeId", newUnlockedAndOwnedPlane[0]));
				// The id is removed after the popup is requested, so the next call moves on to the
				// following plane.
				newUnlockedAndOwnedPlane.RemoveAt(0);
			}
			else
			{
				MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.hasPlaneUnlock = false;
			}
		}
	}
}

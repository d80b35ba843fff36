/*
 * Holds the bindable display state of one reward cell (icons, flags, rotation, scale, amount) and
 * handles that cell's click and long press. Each property stores its value in a UIBinding property
 * object created in the constructor, unless the static DelegateBridge for that accessor is set; in
 * that case the call goes to the bridge and the local body is skipped. Click sends plane entries
 * and entries whose resId starts with "TZ_" to the chest reward detail popup. OnLongPress shows or
 * hides a bubble for every other entry. resId has to be set before either handler runs, since both
 * read it without a null check.
 */
using System;
using UIBinding;
using UnityEngine;
using Dravinix;
using XLua;

namespace VelviVo
{
	public class LuckyRewardContext : ItemContext
	{
		/// <summary>
		/// Key of the reward. For the Click path the text after the first underscore must parse as
		/// an int: "TZ_305" splits into "TZ" and "305", giving 305.
		/// </summary>
		public string resId;

		/// <summary>
		/// One static bridge per member, null unless assigned elsewhere; when non-null the matching
		/// member forwards to it and returns.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_Icon;
		private static DelegateBridge __Hotfix0_set_Icon;
		private static DelegateBridge __Hotfix0_get_BgIcon;
		private static DelegateBridge __Hotfix0_set_BgIcon;
		private static DelegateBridge __Hotfix0_get_CatIcon;
		private static DelegateBridge __Hotfix0_set_CatIcon;
		private static DelegateBridge __Hotfix0_get_IsPlane;
		private static DelegateBridge __Hotfix0_set_IsPlane;
		private static DelegateBridge __Hotfix0_get_Active;
		private static DelegateBridge __Hotfix0_set_Active;
		private static DelegateBridge __Hotfix0_get_IconEuler;
		private static DelegateBridge __Hotfix0_set_IconEuler;
		private static DelegateBridge __Hotfix0_get_IconScale;
		private static DelegateBridge __Hotfix0_set_IconScale;
		private static DelegateBridge __Hotfix0_get_Amt;
		private static DelegateBridge __Hotfix0_set_Amt;
		private static DelegateBridge __Hotfix0_Click;
		private static DelegateBridge __Hotfix0_OnLongPress;

		/// <summary>
		/// Backing store for Icon; every property below follows the same forward-or-store pattern.
		/// </summary>
		private readonly Property<string> _privateIconProperty;

		public string Icon
		{
			get
			{
				if (__Hotfix0_get_Icon != null)
				{
					return __Hotfix0_get_Icon.__Gen_Delegate_Imp59(this);
				}

				return _privateIconProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_Icon != null)
				{
					__Hotfix0_set_Icon.__Gen_Delegate_Imp60(this, value);
					return;
				}

				_privateIconProperty.SetValue(value, false);
			}
		}

		private readonly Property<string> _privateBgIconProperty;

		public string BgIcon
		{
			get
			{
				if (__Hotfix0_get_BgIcon != null)
				{
					return __Hotfix0_get_BgIcon.__Gen_Delegate_Imp59(this);
				}

				return _privateBgIconProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_BgIcon != null)
				{
					__Hotfix0_set_BgIcon.__Gen_Delegate_Imp60(this, value);
					return;
				}

				_privateBgIconProperty.SetValue(value, false);
			}
		}

		private readonly Property<string> _privateCatIconProperty;

		public string CatIcon
		{
			get
			{
				if (__Hotfix0_get_CatIcon != null)
				{
					return __Hotfix0_get_CatIcon.__Gen_Delegate_Imp59(this);
				}

				return _privateCatIconProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_CatIcon != null)
				{
					__Hotfix0_set_CatIcon.__Gen_Delegate_Imp60(this, value);
					return;
				}

				_privateCatIconProperty.SetValue(value, false);
			}
		}

		private readonly BoolProperty _privateIsPlaneProperty;

		/// <summary>
		/// Read by Click and OnLongPress to choose between the detail-page path and the bubble
		/// path.
		/// </summary>
		public bool IsPlane
		{
			get
			{
				if (__Hotfix0_get_IsPlane != null)
				{
					return __Hotfix0_get_IsPlane.__Gen_Delegate_Imp67(this);
				}

				return _privateIsPlaneProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_IsPlane != null)
				{
					__Hotfix0_set_IsPlane.__Gen_Delegate_Imp76(this, value);
					return;
				}

				_privateIsPlaneProperty.SetValue(value, false);
			}
		}

		private readonly BoolProperty _privateActiveProperty;

		public bool Active
		{
			get
			{
				if (__Hotfix0_get_Active != null)
				{
					return __Hotfix0_get_Active.__Gen_Delegate_Imp67(this);
				}

				return _privateActiveProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_Active != null)
				{
					__Hotfix0_set_Active.__Gen_Delegate_Imp76(this, value);
					return;
				}

				_privateActiveProperty.SetValue(value, false);
			}
		}

		private readonly Vector3Property _privateIconEulerProperty;

		public Vector3 IconEuler
		{
			get
			{
				if (__Hotfix0_get_IconEuler != null)
				{
					return __Hotfix0_get_IconEuler.__Gen_Delegate_Imp118(this);
				}

				return _privateIconEulerProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_IconEuler != null)
				{
					__Hotfix0_set_IconEuler.__Gen_Delegate_Imp185(this, value);
					return;
				}

				_privateIconEulerProperty.SetValue(value, false);
			}
		}

		private readonly Vector3Property _privateIconScaleProperty;

		public Vector3 IconScale
		{
			get
			{
				if (__Hotfix0_get_IconScale != null)
				{
					return __Hotfix0_get_IconScale.__Gen_Delegate_Imp118(this);
				}

				return _privateIconScaleProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_IconScale != null)
				{
					__Hotfix0_set_IconScale.__Gen_Delegate_Imp185(this, value);
					return;
				}

				_privateIconScaleProperty.SetValue(value, false);
			}
		}

		private readonly IntProperty _privateAmtProperty;

		public int Amt
		{
			get
			{
				if (__Hotfix0_get_Amt != null)
				{
					return __Hotfix0_get_Amt.__Gen_Delegate_Imp57(this);
				}

				return _privateAmtProperty.GetValue();
			}
			set
			{
				if (__Hotfix0_set_Amt != null)
				{
					__Hotfix0_set_Amt.__Gen_Delegate_Imp58(this, value);
					return;
				}

				_privateAmtProperty.SetValue(value, false);
			}
		}

		/// <summary>
		/// The backing objects are created before the constructor bridge runs, so a bridge sees
		/// them already initialized.
		/// </summary>
		public LuckyRewardContext()
		{
			this._privateIconProperty = new UIBinding.Property<string>();
			this._privateBgIconProperty = new UIBinding.Property<string>();
			this._privateCatIconProperty = new UIBinding.Property<string>();
			this._privateIsPlaneProperty = new UIBinding.BoolProperty();
			this._privateActiveProperty = new UIBinding.BoolProperty();
			this._privateIconEulerProperty = new UIBinding.Vector3Property();
			this._privateIconScaleProperty = new UIBinding.Vector3Property();
			this._privateAmtProperty = new UIBinding.IntProperty();

			if (LuckyRewardContext._c__Hotfix0_ctor != null)
			{
				LuckyRewardContext._c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
			}
		}

		public override void Click()
		{
			if (LuckyRewardContext.__Hotfix0_Click != null)
			{
				LuckyRewardContext.__Hotfix0_Click.__Gen_Delegate_Imp70(this);
				return;
			}

			// The base click runs for every entry, including those that take no redirect below.
			base.Click();
			if (this.IsPlane || this.resId.StartsWith("TZ_"))
			{
				// For a plane entry this is the plane id. For a "TZ_" entry it is first treated as
				// a coat id.
				var planeId = int.Parse(this.resId.Split('_')[1]);
				var coatId = 0;
				// For a "TZ_" entry the parsed number is the coat id, and the coat config supplies
				// its plane. For "TZ_305", coatId becomes 305 and planeId becomes that coat's
				// plane. For plane entries coatId stays 0.
				if (!this.IsPlane)
				{
					var coat = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(planeId);
					coatId = planeId;
					planeId = coat.plane;
				}

				// Lucky chest mode is exited before the redirect whenever the manager reports it
				// active.
				if (MonoSingleton<LuckyChestManager>.Inst.IsInLucky)
				{
					MonoSingleton<LuckyChestManager>.Inst.ExitLuckyChestPage();
				}

				var luckyChestPage = PageMgr.GetPage("LuckyChestPage", null, false, null) as LuckyChestPage;
				// Carries the chest page's active tab into the detail popup; it falls back to 0
				// when that page is not found.
				var index = luckyChestPage == null ? 0 : luckyChestPage.ActiveIndex;

				// gotoPage
				PageHepler.RedircetToBasePage("CloseUpPage", "LuckyChestPage", null, null, "PopPage_ChestRewardDetail",
					PageParam.Hash("index", index, "planeId", planeId, "coatId", coatId));
			}
		}

		/// <summary>
		/// param[0] must box an int, or the cast throws. A value of 1 shows the reward bubble and
		/// any other value hides it. An empty array does nothing.
		/// </summary>
		public void OnLongPress(object[] param)
		{
			if (LuckyRewardContext.__Hotfix0_OnLongPress != null)
			{
				LuckyRewardContext.__Hotfix0_OnLongPress.__Gen_Delegate_Imp60(this, param);
				return;
			}

			// Plane and "TZ_" entries open the detail page on click instead, so they get no
			// bubble.
			if (this.IsPlane || this.resId.StartsWith("TZ_"))
			{
				return;
			}

			if (param.Length > 0)
			{
				int enter = (int)param[0];
				if (enter == 1)
				{
					MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto,
						PageParam.Hash("rewardId", this.resId));
				}
				else
				{
					MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
				}
			}
		}
	}
}

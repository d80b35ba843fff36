/*
 * Shows one technology slot of the current plane as a popup: its level progress, the effect text
 * for the current level and the cost of the next level, and it lets the player buy that upgrade.
 * OnBringIn runs Refresh and then subscribes to two messenger events, and OnDismiss unsubscribes
 * them and clears Param. Refresh stores techPos, costId, CostVal and techCost in fields that
 * OnTapUpgrade reads later, so a tap always uses the values from the last Refresh. Either
 * subscribed message runs Refresh again, so the page follows level changes while it is open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class PopPage_TechUpgrade : AbstractPage
	{
		/// <summary>
		/// Each public property below reads and writes through its UIBinding property object rather
		/// than through a plain field.
		/// </summary>
		private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
		public string Title
		{
			get => _privateTitleProperty.GetValue();
			set => _privateTitleProperty.SetValue(value);
		}

		private readonly UIBinding.Property<string> _privateIconProperty = new UIBinding.Property<string>();
		public string Icon
		{
			get => _privateIconProperty.GetValue();
			set => _privateIconProperty.SetValue(value);
		}

		private readonly UIBinding.Property<string> _privateProgressStrProperty = new UIBinding.Property<string>();
		public string ProgressStr
		{
			get => _privateProgressStrProperty.GetValue();
			set => _privateProgressStrProperty.SetValue(value);
		}

		private readonly UIBinding.Property<string> _privateEffectStrProperty = new UIBinding.Property<string>();
		public string EffectStr
		{
			get => _privateEffectStrProperty.GetValue();
			set => _privateEffectStrProperty.SetValue(value);
		}

		private readonly UIBinding.Property<string> _privateCostIconProperty = new UIBinding.Property<string>();
		public string CostIcon
		{
			get => _privateCostIconProperty.GetValue();
			set => _privateCostIconProperty.SetValue(value);
		}

		private readonly UIBinding.Vector3Property _privateCostIconScaleProperty = new UIBinding.Vector3Property();
		public Vector3 CostIconScale
		{
			get => _privateCostIconScaleProperty.GetValue();
			set => _privateCostIconScaleProperty.SetValue(value);
		}

		private readonly UIBinding.IntProperty _privateCostValProperty = new UIBinding.IntProperty();
		public int CostVal
		{
			get => _privateCostValProperty.GetValue();
			set => _privateCostValProperty.SetValue(value);
		}

		private readonly UIBinding.BoolProperty _privateIsMaxProperty = new UIBinding.BoolProperty();
		public bool IsMax
		{
			get => _privateIsMaxProperty.GetValue();
			set => _privateIsMaxProperty.SetValue(value);
		}

		private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();
		public bool MoneyEnough
		{
			get => _privateMoneyEnoughProperty.GetValue();
			set => _privateMoneyEnoughProperty.SetValue(value);
		}

		public override void OnCreate()
		{
		}

		public override void OnBringIn()
		{
			Refresh();

			// The listeners are paired with the removals in OnDismiss, so each showing adds them
			// once and removes them once.
			Messenger.AddListener("TechnologyUpdate", OnTechnologyUpdate);
			Messenger.AddListener("TechUpgradeSuccess", OnUpgradeSuccess);
		}

		public override void OnDismiss()
		{
			Messenger.RemoveListener("TechnologyUpdate", OnTechnologyUpdate);
			Messenger.RemoveListener("TechUpgradeSuccess", OnUpgradeSuccess);

			// Clearing Param means a later showing that passes no "techPos" falls back to slot 0
			// instead of reusing this one.
			Param.Clear();
			base.OnDismiss();
		}

		/// <summary>
		/// Refresh fills these fields and OnTapUpgrade reads them; techCost and costId change only
		/// when the tech is not at max.
		/// </summary>
		private int techPos = 0;
		private string costId;
		private int curTechLev = 0;
		private ResCost techCost;

		private void Refresh()
		{
			// 读参数
			techPos = Param.ContainsKey("techPos") ? (int)Param["techPos"] : 0;
			int planeId = MonoSingleton<Han>.Inst.CurrentPlaneId;
			var planeInfo = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeId);
			int techId = CfgDataCollection.GetTechCfgData().GetTechIdOnPosition(planeId, techPos);
			curTechLev = ProfileMgr.TechnologyProfile.GetTechLevel(planeId, techId);
			int techMaxLev = CfgDataCollection.GetTechLimitCfgData().GetPlaneTechnologyMaxLevel(planeId, techId);
			// The floor of 1 keeps the clamp range below valid: a configured max of 0 becomes 1,
			// so the range is 0..0 and progress reads "0/1".
			techMaxLev = Mathf.Max(1, techMaxLev);
			// The displayed level is capped, so a profile level of 7 with a max of 5 shows "5/5".
			if (curTechLev >= techMaxLev)
			{
				curTechLev = techMaxLev;
				IsMax = true;
			}
			else
			{
				IsMax = false;
			}
			ProgressStr = $"{curTechLev}/{techMaxLev}";
			Icon = CfgDataCollection.GetTechLimitCfgData().GetTechIconName(techId);
			// 读属性
			var _tech = CfgDataCollection.GetTechAttrCfgData().GetTechnologyAttr(techId);
			string _effect = string.Empty;
			for (int i = 0; i < _tech.DataList.Count; i++)
			{
				var dataInfo = _tech.DataList[i];
				// The index runs from 0 to max-1: with max 5, level 0 reads entry 0 and level 5
				// reads entry 4. The value is multiplied by 100, so 0.15 shows as 15%.
				int _cLv = Mathf.Clamp(curTechLev, 0, techMaxLev - 1);
				{
					// These four parameter types get a minus sign in front; the stored value
					// itself is not negated.
					if (dataInfo.TechParaType == ParameterType.o_DZGR ||
						dataInfo.TechParaType == ParameterType.o_missileLockRange ||
						dataInfo.TechParaType == ParameterType.o_missileTraceAngle ||
						dataInfo.TechParaType == ParameterType.motionConsumption)
					{
						_effect += LocalizeUtils.GetTechPara(dataInfo.TechParaType) + LanguageManager.GetLanguageSpace() +
									"<color=#67EBEEFF>-" + dataInfo.AttrList[_cLv] * 100f + "%</color>";
						_effect += "\n";
					}
					else
					{
						_effect += LocalizeUtils.GetTechPara(dataInfo.TechParaType) + LanguageManager.GetLanguageSpace() +
									"<color=#67EBEEFF>+" + dataInfo.AttrList[_cLv] * 100f + "%</color>";
						_effect += "\n";
					}
				}
			}

			// At max no price is looked up, so CostIcon, CostVal and MoneyEnough keep whatever the
			// previous Refresh set.
			if (!IsMax)
			{
				//科技下一级升级费用
				if (planeInfo.TPS == TechnologPriceSys.T2)
				{
					// The price table depends on the plane's TPS, and the price requested is for
					// the next level, curTechLev + 1.
					techCost = CfgDataCollection.GetTechCfgData().GetPrice_Dark(planeId, techId, curTechLev + 1);
				}
				else
				{
					techCost = CfgDataCollection.GetTechCfgData().GetPrice(planeId, techId, curTechLev + 1);
				}
				//技能消耗的货币类型
				costId = techCost.CostType;
				CostIcon = UIDataUtils.GetResIcon(costId);
				// Crystal cost icons are drawn at 0.4 scale; all other icons are drawn at full
				// size.
				CostIconScale = Utils.IsCrystal(techCost.CostType) == true ? new Vector3(0.4f, 0.4f, 0.4f) : Vector3.one;
				//技能消耗货币值
				CostVal = techCost.CostValue;
				//钱可是否能刷新
				MoneyEnough = ResHelper.IsResEnough(costId, CostVal);
			}
			// 最后刷新Title 为了骗过数据绑定
			Title = LocalizeUtils.GetTechName(_tech.Id);
			EffectStr = _effect;
		}

		/// <summary>
		/// Reads the level from the profile again rather than using the capped field, and does
		/// nothing once the raw level reaches the configured max.
		/// </summary>
		public void OnTapUpgrade()
		{
			int planeId = MonoSingleton<Han>.Inst.CurrentPlaneId;
			int techID = CfgDataCollection.GetTechCfgData().GetTechIdOnPosition(planeId, techPos);
			int curTechLev = ProfileMgr.TechnologyProfile.GetTechLevel(planeId, techID);
			int techMaxLev = CfgDataCollection.GetTechLimitCfgData().GetPlaneTechnologyMaxLevel(planeId, techID);
			if (curTechLev >= techMaxLev)
				return;
			// The delegate does the upgrade and the analytics call; its captured curTechLev is the
			// level before the upgrade, and the final argument is passed as null.
			Singleton<PurchaseWorkflow>.Inst.StartPurchase(costId, CostVal, "科技升级", delegate {
				//升级
				ProfileMgr.TechnologyProfile.UpgradeTechnology(planeId, techID);
				//TalkingData追踪
				GA.GameAnalysis.GA_UpgradeTech(new List<ResCost>() { techCost }, planeId, techID, curTechLev);
			}, null);
		}

		private void OnTechnologyUpdate()
		{
			Refresh();
		}

		private void OnUpgradeSuccess()
		{
			// Plays the particle effect and the sound first, then rebuilds the display for the new
			// level.
			UIParticleSystem.PlayByID("TechUpgrade");
			UnitsAudioHelper.PlayeUIClip("UpgradeTech");
			Refresh();
		}

		public void OnTapClose()
		{
			Hide();
		}
	}
}

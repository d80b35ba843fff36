/*
 * Fills a bound view model with one plane's name, combat power and attribute progress bars, each
 * bar comparing base, owned and fully upgraded values. Refresh builds wrappers for owned and full
 * technology and equipment, plus the active coat. It then computes four fixed attributes and one
 * optional fifth attribute. The working values go into shared fields that DisplayAtrr and
 * DisplayFifthAtrr read, so those fields must be set before each display call. OnTapPlaneInfo
 * leaves the main page for a close-up page.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
	using Dravinix;
	public class PlaneAttrProgress_UGUI : UGUIMonoContext
	{
		/// <summary>
		/// Backing bindable values behind the public properties; the setters pass false to SetValue
		/// on every write.
		/// </summary>
		readonly UIBinding.Property<string> _privateCurrentPlaneNameProperty;
		readonly UIBinding.FloatProperty _privateCurrentPlanePowerProperty;
		/// <summary>
		/// Holds one slot per displayed bar: four fixed attributes at indices 0–3 and the optional
		/// fifth at index 4.
		/// </summary>
		readonly UIBinding.Collection<PlaneAttrProgressContext> _privateAttrs;

		public string CurrentPlaneName
		{
			get
			{
				return this._privateCurrentPlaneNameProperty.GetValue();
			}
			set
			{
				this._privateCurrentPlaneNameProperty.SetValue(value, false);
			}
		}

		public float CurrentPlanePower
		{
			get
			{
				return this._privateCurrentPlanePowerProperty.GetValue();
			}
			set
			{
				this._privateCurrentPlanePowerProperty.SetValue(value, false);
			}
		}

		public UIBinding.Collection<PlaneAttrProgressContext> Attrs
		{
			get
			{
                return _privateAttrs;
			}
		}

        /// <summary>
        /// Set by Refresh and read again in DisplayFifthAtrr, so DisplayFifthAtrr relies on Refresh
        /// having run first for the same plane.
        /// </summary>
        private PlaneParameter planePara;
        /// <summary>
        /// The owned wrappers reflect what the player has. The full wrappers reflect every upgrade
        /// for the plane. Together they set the owned and max bar lengths.
        /// </summary>
        private TechnologyParaWrapper ownedTpWrapper, fullTpWrapper;
        private EquipmentAttrWrapper ownedEaWrapper, fullEaWrapper;

        public PlaneAttrProgress_UGUI()
		{
            _privateCurrentPlaneNameProperty = new UIBinding.Property<string>();
            _privateCurrentPlanePowerProperty = new UIBinding.FloatProperty();
            _privateAttrs = new UIBinding.Collection<PlaneAttrProgressContext>();
            // Starts the divisor at the largest float, so any progress computed before GetRefVal
            // assigns a real reference comes out near zero.
            refVal = float.MaxValue;
        }

        /// <summary>
        /// Rebuilds every bar for planeId. A plane the player does not own gets a technology
        /// wrapper built from nulls, so its owned technology bonus comes from GetAttrOrDefault on
        /// an empty wrapper.
        /// </summary>
        public void Refresh(int planeId)
		{
            CurrentPlaneName = LocalizeUtils.GetPlaneName(planeId);
            var planeAttr = CfgDataCollection.GetPlaneCommonAttrCfgData();
            var equipments = CfgDataCollection.GetEquipmentAttrCfgData();
            var techAttrs = CfgDataCollection.GetTechAttrCfgData();
            var coat = ProfileMgr.CoatProfile.GetActiveCoat(planeId);
            var coatAttrWrapper = new CoatAttrWrapper(coat, CfgDataCollection.GetCoatAttrCfgData());
            CurrentPlanePower = MatchFactorCalc.GetDisplayCombatPower(planeId);
            planePara = CfgDataCollection.GetPlaneParameterCfgData().GetPlaneParameter(planeId);

            var own = ProfileMgr.PlaneProfile.ContainsPlane(planeId);
            var own_tech = ProfileMgr.TechnologyProfile.GetTechRecordDic(planeId);
            ownedTpWrapper = own ? new TechnologyParaWrapper(own_tech, techAttrs) : new TechnologyParaWrapper(null, null);
            ownedEaWrapper = new
				Dravinix.EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetEquipmentRecordDic());

            var fullTloT = CfgDataCollection.GetTechCfgData().GetFullTech(planeId);
            fullTpWrapper = new TechnologyParaWrapper(fullTloT, techAttrs);
            fullEaWrapper = new EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetFullEquipmentRecord(planeId));

            float fullEqpAttrVal = 0, fullTechAttrVal = 0;
            float ownEqpAttrVal = 0, ownTechAttrVal = 0;
            float coatAttrVal = 0;

            // Order here fixes slot order: agility, armor, missile damage, cannon damage take
            // indices 0 to 3.
            var pTypeList = new List<Dravinix.ParameterType>()
            {
                Dravinix.ParameterType.agility,
                Dravinix.ParameterType.armor,
                Dravinix.ParameterType.missileDamage,
                Dravinix.ParameterType.cannonDamage
            };

            int i = 0, len = pTypeList.Count;
            for (; i < len; i++)
            {
                var item = UIBindingHelper.GetItem(i, this.Attrs);
                var pType = pTypeList[i];
                item.AttrName = LocalizeUtils.GetPlanePara(pType);
                // Each bar is scaled against a per-type upper value from config rather than
                // against this plane's own maximum.
                refVal = GetRefVal(pType) ;
                // Agility alone has a display offset subtracted from its combined base value
                // before any bonus is added.
                var disOffset = pType == ParameterType.agility ? UIDataUtils.AGILITY_DISPLAY_OFFSET : 0;
                combineBasicAttrVal = planePara.GetCombineAttr(pType, planeAttr)- disOffset;

                fullEqpAttrVal = fullEaWrapper.GetEquipmentAttrValue(planeId, pType, equipments);
                ownEqpAttrVal = ownedEaWrapper.GetEquipmentAttrValue(planeId, pType, equipments);

                //fullTechParam
                fullTechAttrVal = fullTpWrapper.GetAttrOrDefault(pType);
                ownTechAttrVal = ownedTpWrapper.GetAttrOrDefault(pType);

                coatAttrVal = coatAttrWrapper.GetAttrOrDefault(pType);
                // Bonuses combine differently per type. Agility adds equipment and coat flatly.
                // Armor scales base by technology plus equipment; for example base 100, full tech
                // 0.2, full equipment 0.1, coat 5 gives 100*1.3+5 = 135. Missile and cannon damage
                // scale base by technology only and add the coat, with no equipment term.
                switch (pType)
                {
                    case Dravinix.ParameterType.agility:
                        maxAttrVal = combineBasicAttrVal + fullEqpAttrVal + coatAttrVal;
                        ownedAttVal = combineBasicAttrVal + ownEqpAttrVal + coatAttrVal;
                        break;
                    case Dravinix.ParameterType.armor:
                        maxAttrVal = combineBasicAttrVal * (1 + fullTechAttrVal + fullEqpAttrVal) + coatAttrVal;
                        ownedAttVal = combineBasicAttrVal * (1 + ownTechAttrVal + ownEqpAttrVal) + coatAttrVal;
                        break;
                    case Dravinix.ParameterType.missileDamage:
                        maxAttrVal = combineBasicAttrVal + coatAttrVal + combineBasicAttrVal * fullTechAttrVal;
                        ownedAttVal = combineBasicAttrVal + coatAttrVal + combineBasicAttrVal * ownTechAttrVal;
                        break;
                    case Dravinix.ParameterType.cannonDamage:
                        maxAttrVal = combineBasicAttrVal + coatAttrVal + combineBasicAttrVal * fullTechAttrVal;
                        ownedAttVal = combineBasicAttrVal + coatAttrVal + combineBasicAttrVal * ownTechAttrVal;
                        break;
                }
                // Reads refVal, maxAttrVal, combineBasicAttrVal and ownedAttVal set just above, so
                // these assignments must stay before this call.
                DisplayAtrr(item, pType);
            }

            //fifth_attr
            var extri = UIBindingHelper.GetItem(i, this.Attrs);
            var fifth_effective_pType = new Dravinix.ParameterType[]
            {
                ParameterType.missileLockSpeed,
                ParameterType.missileLockRange,
                ParameterType.reducedDamage,
                ParameterType.missileTraceAngle,
                ParameterType.reloadMissileTime,
                ParameterType.criticalStrike,
                ParameterType.cannonOverheatThreshold,
                ParameterType.energyRegeneration,
                ParameterType.planeSpeed,
                ParameterType.cannonCoolingTime,
                ParameterType.cannonPrecision
            };
            var attrName = ParameterType.none;
            // Picks the first type in list order whose plane offset is not approximately zero. If
            // none qualifies, attrName stays none and the fifth slot is hidden.
            foreach (var pType in fifth_effective_pType)
            {
                var offset = planePara.GetOffsetAttrOrDefault(pType);
                if (!Mathf.Approximately(offset, 0))
                {
                    attrName = pType;
                    break;
                }
            }

            fullEqpAttrVal = fullEaWrapper.GetEquipmentAttrValue(planeId, attrName, equipments);
            ownEqpAttrVal = ownedEaWrapper.GetEquipmentAttrValue(planeId, attrName, equipments);

            //fullTechParam
            fullTechAttrVal = fullTpWrapper.GetAttrOrDefault(attrName);
            ownTechAttrVal = ownedTpWrapper.GetAttrOrDefault(attrName);
            coatAttrVal = coatAttrWrapper.GetAttrOrDefault(attrName);
            if (attrName != ParameterType.none)
            {
                refVal = GetRefVal(attrName);
                combineBasicAttrVal = planePara.GetBasicAttr(attrName, planeAttr);
                var additional = planePara.GetOffsetAttrOrDefault(attrName);

                var planeBasePropertyCfgData = CfgDataCollection.GetPlaneBasePropertyCfgData();

                // Cooling time is better when lower, so this branch bypasses DisplayFifthAtrr. It
                // draws bars as the reduction from the base and returns early. Example: combined
                // base 20, max 15 gives MaxProgress (20-15)/20 = 0.25, while BasicProgress is
                // fixed at 0.
                if (attrName == ParameterType.cannonCoolingTime)
                {
                    // Uses the same CalcAttrVal inputs as the general path below; only the
                    // progress mapping differs.
                    maxAttrVal = planeBasePropertyCfgData.CalcAttrVal(attrName, combineBasicAttrVal, additional, fullEqpAttrVal, fullTechAttrVal, coatAttrVal);
                    ownedAttVal = planeBasePropertyCfgData.CalcAttrVal(attrName, combineBasicAttrVal, additional, ownEqpAttrVal, ownTechAttrVal, coatAttrVal);
                    extri.Exist = true;
                    extri.AttrName = LocalizeUtils.GetPlanePara(attrName);

                    //将具体的数值转换成进度条的数值
                    var basicAttr = planePara.GetBasicAttr(attrName, planeAttr);
                    extri.MaxProgress = (combineBasicAttrVal - maxAttrVal) / basicAttr;
                    extri.BasicProgress = 0f;
                    extri.OwnedProgress = (combineBasicAttrVal - ownedAttVal) / basicAttr;
                     
                    //拥有的属性值增加百分比 例如：18-16/18 = 11.11% 因前面取反的方式实现属性和增益效果相同的视觉表现。
                    var offsetAttr = Mathf.Abs((ownedAttVal - basicAttr) / basicAttr);
                    extri.AttrVal = CfgDataCollection.GetPlaneBasePropertyCfgData().FormatNormalAddStr(attrName, offsetAttr);

                    return;
                }

                //计算全碎片的属性
                maxAttrVal = planeBasePropertyCfgData.CalcAttrVal(attrName, combineBasicAttrVal, additional, fullEqpAttrVal, fullTechAttrVal, coatAttrVal);
                ownedAttVal = planeBasePropertyCfgData.CalcAttrVal(attrName, combineBasicAttrVal, additional, ownEqpAttrVal, ownTechAttrVal, coatAttrVal);

                DisplayFifthAtrr(extri, attrName, planeAttr);
            }
            else
            {
                extri.Exist = false;
            }
        }

        /// <summary>
        /// Maps the shared working values onto one bar, each as a fraction of refVal. Cannon damage
        /// text uses the two-decimal formatter and every other type uses one decimal.
        /// </summary>
        void DisplayAtrr(PlaneAttrProgressContext item, Dravinix.ParameterType attrName)
        {
            item.Exist = true;
            item.AttrName = LocalizeUtils.GetPlanePara(attrName);
            item.MaxProgress = maxAttrVal / refVal;
            item.BasicProgress = combineBasicAttrVal/ refVal;
            item.OwnedProgress = ownedAttVal/ refVal;
            item.AttrVal = attrName == ParameterType.cannonDamage
             ? UIDataUtils.FormatFloat_D2(ownedAttVal) : UIDataUtils.FormatFloat_D1(ownedAttVal);
        }

        /// <summary>
        /// Differs from DisplayAtrr in using the plain basic attribute, not the combined one, as
        /// the base bar. Its label shows the relative gain over that basic value instead of the raw
        /// owned value.
        /// </summary>
        void DisplayFifthAtrr(PlaneAttrProgressContext item, Dravinix.ParameterType attrName, Dravinix.PlaneCommonAttrCfgData commonAttr)
        {
            item.Exist = true;
            item.AttrName = LocalizeUtils.GetPlanePara(attrName);
            var basicAttr = planePara.GetBasicAttr(attrName, commonAttr);
            item.MaxProgress = maxAttrVal / refVal;
            item.BasicProgress = basicAttr / refVal;
            item.OwnedProgress = ownedAttVal / refVal;
            // Relative gain over the basic value, taken as an absolute value so that decreases
            // also read as a positive change.
            var offsetAttr = Mathf.Abs((ownedAttVal - basicAttr) / basicAttr) ;
            // Critical strike is shown as a percentage-point difference: basic 0.05 and owned 0.08
            // give (0.03)*100 = 3, displayed as "+3%".
            if (attrName == ParameterType.criticalStrike)
            {
                offsetAttr = (ownedAttVal - basicAttr) * 100;
                item.AttrVal = "+" + offsetAttr.ToString("F0") + "%";
            }
            else
            {
                item.AttrVal = CfgDataCollection.GetPlaneBasePropertyCfgData().FormatNormalAddStr(attrName, offsetAttr);
            }
        }
        /// <summary>
        /// Working values written by Refresh for the attribute being processed and overwritten on
        /// each iteration, so they only hold the most recent attribute.
        /// </summary>
        float refVal;
        float combineBasicAttrVal, maxAttrVal, ownedAttVal;
        /// <summary>
        /// Upper value from plane base property config, used as the denominator for every progress
        /// ratio except the cooling-time branch.
        /// </summary>
        float GetRefVal(ParameterType _pType)
        {
            return CfgDataCollection.GetPlaneBasePropertyCfgData().GetUpperValue(_pType);
        }

        /// <summary>
        /// Acts only when the main page exists and is currently shown. It then closes that page
        /// and, in the exit callback, redirects to the close-up page with the main page as base.
        /// </summary>
        public void OnTapPlaneInfo()
        {
            var page = PageMgr.GetPage("MainPage") as MainPage;
            if (page != null && page.Shown)
            {
                page.ExitMe(() => PageHepler.RedircetToBasePage("CloseUpPage", "MainPage"));
            }
        }
    }
}

/*
 * Fills a plane's attribute detail panel with rich-text rows. Refresh resets the scroll and
 * restarts a coroutine that reads the plane's parameters, tech records, equipment records and
 * active coat. In the same frame it writes four combat rows and a fifth row into the first list,
 * then waits one frame and writes type, class and four flight rows into the second list, along
 * with the name, combat power and intro tip. Each row has a base value plus optional tech and
 * equipment bonus strings, and FormatAttrAlignItem moves a lone equipment bonus into the tech
 * slot. The coroutine stores the wrappers in fields so HandleFifthAttr can reuse them.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace VelviVo
{
    using Dravinix;
    public class PlaneAttrDetail : UGUIMonoContext
    {
        public ScrollRect scroll;

        /// <summary>
        /// Rows are fetched by index through UIBindingHelper.GetItem. This list uses slots 0 to 3
        /// for the combat attributes and slot 4 for the fifth-attribute row.
        /// </summary>
        private readonly Collection<PlaneAttrDetailContext> _privateDetailList_1 = new Collection<PlaneAttrDetailContext>();
        public Collection<PlaneAttrDetailContext> DetailList_1
        {
            get
            {
                return _privateDetailList_1;
            }
        }

        /// <summary>
        /// Second list: slot 0 is type, slot 1 is class, and slots 2 to 5 are the four flight
        /// attributes.
        /// </summary>
        private readonly Collection<PlaneAttrDetailContext> _privateDetailList_2 = new Collection<PlaneAttrDetailContext>();

        public Collection<PlaneAttrDetailContext> DetailList_2
        {
            get
            {
                return _privateDetailList_2;
            }
        }

        private readonly Property<string> _privateTipProperty = new Property<string>();

        public string Tip
        {
            get
            {
                return _privateTipProperty.GetValue();
            }
            set
            {
                _privateTipProperty.SetValue(value);
            }
        }

        private readonly Property<string> _privatePlaneNameProperty = new Property<string>();

        public string PlaneName
        {
            get
            {
                return _privatePlaneNameProperty.GetValue();
            }
            set
            {
                _privatePlaneNameProperty.SetValue(value);
            }
        }

        private readonly FloatProperty _privatePlanePowerProperty = new FloatProperty();

        public float PlanePower
        {
            get
            {
                return _privatePlanePowerProperty.GetValue();
            }
            set
            {
                _privatePlanePowerProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The coroutine only replaces the height. The width keeps whatever value it already had.
        /// </summary>
        private readonly Vector2Property _privateTipSizeProperty = new Vector2Property();

        public Vector2 TipSize
        {
            get
            {
                return _privateTipSizeProperty.GetValue();
            }
            set
            {
                _privateTipSizeProperty.SetValue(value);
            }
        }

        /// <summary>
        /// These are set at the start of Refresh_Coroutine and read again in HandleFifthAttr, so
        /// HandleFifthAttr must run after they are assigned.
        /// </summary>
        private PlaneParameter planePara;
        private TechnologyParaWrapper tpWrapper;
        private int currentPlaneId;
        private EquipmentAttrWrapper eaWrapper;
        private CoatAttrWrapper coatAttrWrapper;

        /// <summary>
        /// A vertical normalized position of 1 scrolls to the top. StopAllCoroutines cancels a
        /// refresh still waiting between its two halves, so an earlier plane's second half cannot
        /// overwrite the new plane's data. Unity cannot start a coroutine on an inactive object, so
        /// an inactive panel is left unfilled.
        /// </summary>
        public void Refresh(int planeId)
        {
            if (scroll != null)
            {
                scroll.verticalNormalizedPosition = 1f;
            }

            StopAllCoroutines();
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(Refresh_Coroutine(planeId));
            }
        }

        System.Collections.IEnumerator Refresh_Coroutine(int planeId)
        {
            currentPlaneId = planeId;
            PlaneName = LocalizeUtils.GetPlaneName(planeId);
            planePara = CfgDataCollection.GetPlaneParameterCfgData().GetPlaneParameter(planeId);
            var planeAttrCfgData = CfgDataCollection.GetPlaneCommonAttrCfgData();
            var equipmentAttrCfgData = CfgDataCollection.GetEquipmentAttrCfgData();
            var techAttrCfgData = CfgDataCollection.GetTechAttrCfgData();
            PlanePower = MatchFactorCalc.GetDisplayCombatPower(planeId, 0);
            var contain = ProfileMgr.PlaneProfile.ContainsPlane(planeId);
            var recordDic =ProfileMgr.TechnologyProfile.GetTechRecordDic(planeId);
            // Tech bonuses only count for a plane the profile contains. Otherwise the wrapper is
            // built with null records and null config.
            tpWrapper = contain ? new TechnologyParaWrapper(recordDic, techAttrCfgData) : new TechnologyParaWrapper(null,null);
            eaWrapper = new EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetEquipmentRecordDic());
            var activeCoat = ProfileMgr.CoatProfile.GetActiveCoat(planeId);
            coatAttrWrapper = new CoatAttrWrapper(activeCoat, CfgDataCollection.GetCoatAttrCfgData());
            var list1 = new List<ParameterType>() {
                ParameterType.agility,
                ParameterType.armor,
                ParameterType.missileDamage,
                ParameterType.cannonDamage,
            };
            string tempStr = string.Empty;
            for (int i = 0, len = list1.Count; i < len; i++)
            {
                var item = UIBindingHelper.GetItem(i, DetailList_1);
                var pType = list1[i];
                tempStr = LocalizeUtils.GetPlanePara(pType);
                // Agility's displayed base is lowered by a fixed display offset. Other attributes
                // subtract 0.
                float diff = pType == ParameterType.agility ? UIDataUtils.AGILITY_DISPLAY_OFFSET : 0f;
                var basicVal = planePara.GetCombineAttr(pType, planeAttrCfgData) - diff;
                var techVal = tpWrapper.GetAttrOrDefault(pType);
                var equipVal = eaWrapper.GetEquipmentAttrValue(currentPlaneId, pType, equipmentAttrCfgData);
                var coatVal = coatAttrWrapper.GetAttrOrDefault(pType);
                // Tech bonuses for armor and both damage types are scaled by the base to give an
                // absolute addition, so a base of 200 with 0.05 shows +10. Armor's equipment value
                // is scaled the same way. Agility shows no tech bonus, and both damage rows show
                // no equipment bonus.
                switch (pType)
                {
                    case ParameterType.agility: techVal = 0f; break;
                    case ParameterType.armor: techVal *= basicVal; equipVal *= basicVal; break;
                    case ParameterType.missileDamage: techVal *= basicVal; equipVal = 0f; break;
                    case ParameterType.cannonDamage: techVal *= basicVal; equipVal = 0f; break;
                }
                item.TechAddStr = techVal > 0f ? GetTechAddStr(techVal) : string.Empty;
                item.EquipAddStr = equipVal > 0f ? GetEquipAddStr(equipVal) : string.Empty;
                // The coat value is added into the shown base rather than shown as a separate
                // bonus. Cannon damage gets two decimals; the others get one.
                item.BasicStr = GetBasicStr(tempStr, pType == ParameterType.cannonDamage ? UIDataUtils.FormatFloat_D2(basicVal + coatVal) : UIDataUtils.FormatFloat_D1(basicVal + coatVal));
                FormatAttrAlignItem(item);
            }

            // Slot 4 comes right after the four combat rows.
            var item1 = UIBindingHelper.GetItem(list1.Count, DetailList_1);
            HandleFifthAttr(item1, equipmentAttrCfgData);
            FormatAttrAlignItem(item1);

            // The second list is filled one frame later.
            yield return null;

            // This index keeps counting through the loop below, so the flight rows start at slot
            // 2.
            int index = 0;
            var item2 = UIBindingHelper.GetItem(index++, DetailList_2);
            tempStr = LanguageManager.GetValue("Type");
            item2.BasicStr = GetBasicStr(tempStr, LocalizeUtils.GetPlaneNature(planePara.Nature));
            item2.TechAddStr = string.Empty;
            item2.EquipAddStr = string.Empty;
            tempStr = LanguageManager.GetValue("Class");

            var item3 = UIBindingHelper.GetItem(index++, DetailList_2);
            // The second format argument is empty, so only the category is shown.
            item3.BasicStr = GetBasicStr(tempStr, string.Format("{0}{1}"
                , CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId)
                , string.Empty));
            item3.TechAddStr = string.Empty;
            item3.EquipAddStr = string.Empty;

            var list2 = new List<ParameterType>() {
                ParameterType.planeSpeed,
                ParameterType.totalEnergy,
                ParameterType.missileLockRange,
                ParameterType.missileTraceAngle,
            };
            // Only the speed row uses this scale. Every other row in this loop uses a factor of 1.
            var speedScale = CfgDataCollection.GetMiscCfgData().Get<float>("PlaneSpeedDisplayScale", 0f);
            for (int i = 0, len = list2.Count; i < len; i++, ++index)
            {
                var item = UIBindingHelper.GetItem(index, DetailList_2);
                var pType = list2[i];
                tempStr = LocalizeUtils.GetPlanePara(pType);
                float factor = pType == ParameterType.planeSpeed ? speedScale : 1f;
                var basicVal = planePara.GetCombineAttr(pType, planeAttrCfgData) * factor;
                var techVal = tpWrapper.GetAttrOrDefault(pType);
                var equipVal = eaWrapper.GetEquipmentAttrValue(planeId, pType, equipmentAttrCfgData);
                var coatVal = coatAttrWrapper.GetAttrOrDefault(pType);
                // For speed, lock range and trace angle, the tech, equipment and coat values are
                // each multiplied by the scaled base. For example, base 300 with coat 0.1 shows
                // 330. totalEnergy scales only the tech value and leaves the equipment and coat
                // values as read.
                switch (pType)
                {
                    case ParameterType.planeSpeed: techVal *= basicVal; equipVal *= basicVal; coatVal *= basicVal; break;
                    case ParameterType.totalEnergy: techVal *= basicVal; break;
                    case ParameterType.missileLockRange: techVal *= basicVal; equipVal *= basicVal; coatVal *= basicVal;  break;
                    case ParameterType.missileTraceAngle: techVal *= basicVal; equipVal *= basicVal; coatVal *= basicVal; break;
                    default: techVal *= basicVal; equipVal *= basicVal; coatVal *= basicVal; break;
                }
                item.BasicStr = GetBasicStr(tempStr, UIDataUtils.FormatFloat_D1(basicVal + coatVal));
                item.TechAddStr = techVal > 0f ? GetTechAddStr(techVal) : string.Empty;
                item.EquipAddStr = equipVal > 0f ? GetEquipAddStr(equipVal) : string.Empty;
                FormatAttrAlignItem(item);
            }

            var planeIntro = LocalizeUtils.GetPlaneIntro(planeId);
            // Measures the intro text at width 562 to get its preferred height. The tip box is set
            // to that height plus 90.
            Vector2 tipVec2Size = MonoSingleton<TextInterceptionMgr>.Inst.GetTextPreferredRectSize(
                planeIntro,
                562f,
                26,
                0,
                1f);
            TipSize = new Vector2(this.TipSize.x, tipVec2Size.y + 90f);
            Tip = planeIntro;
        }

        /// <summary>
        /// If only the equipment bonus is set, it moves into the tech slot so a single bonus always
        /// sits in the first bonus position. Rows where both bonuses are set, or both are empty,
        /// stay unchanged.
        /// </summary>
        void FormatAttrAlignItem(PlaneAttrDetailContext item)
        {
            if (string.IsNullOrEmpty(item.TechAddStr) && !string.IsNullOrEmpty(item.EquipAddStr))
            {
                item.TechAddStr = item.EquipAddStr;
                item.EquipAddStr = string.Empty;
            }
        }

        /// <summary>
        /// Picks the first parameter in ptArr whose plane offset is not approximately zero, so
        /// array order decides priority when several are set. The row shows the offset as a
        /// relative change, (combine − basic) / basic, so basic 10 and combined 12 shows 0.2.
        /// criticalStrike uses the absolute difference instead. If no offset is found, the row is
        /// cleared and pType is set to none.
        /// </summary>
        void HandleFifthAttr(PlaneAttrDetailContext item, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            ParameterType[] ptArr = new ParameterType[]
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
                ParameterType.cannonPrecision,
            };
            var pType = ParameterType.none;
            foreach (var p in ptArr)
            {
                var addVal = planePara.GetOffsetAttrOrDefault(p);
                if (!Mathf.Approximately(addVal, 0f))
                {
                    pType = p;
                    break;
                }
            }
            float techVal = 0f;
            float equipVal = 0f;
            if (pType != ParameterType.none)
            {
                // Uses the basic attribute, not the combined one, so the plane offset can be
                // measured against it.
                var basicVal = planePara.GetBasicAttr(pType, CfgDataCollection.GetPlaneCommonAttrCfgData());
                var planeOffsetVal = planePara.GetOffsetAttrOrDefault(pType);
                techVal = tpWrapper.GetAttrOrDefault(pType);
                equipVal = eaWrapper.GetEquipmentAttrValue(currentPlaneId, pType, equipmentAttrCfgData);
                float planeOffsetRate = 0f;
                var planebasePropertyCfgData = CfgDataCollection.GetPlaneBasePropertyCfgData();
                var combineVal = planebasePropertyCfgData.CalcAttrVal(pType, basicVal, planeOffsetVal, 0f, 0f, 0f);
                if (pType == ParameterType.criticalStrike)
                {
                    planeOffsetRate = Mathf.Abs(combineVal - basicVal);
                }
                else
                {
                    planeOffsetRate = Mathf.Abs((combineVal - basicVal) / basicVal);
                }

                var pname = LocalizeUtils.GetPlanePara(pType);
                item.BasicStr = GetBasicStr(pname, planebasePropertyCfgData.FormatNormalAddStr(pType, planeOffsetRate));
                item.pType = pType;
                if (!Mathf.Approximately(techVal, 0f))
                {
                    // This row shows bonuses as raw percentages, so 0.05 shows +5%. The main rows
                    // instead show absolute values through GetTechAddStr and GetEquipAddStr.
                    item.TechAddStr = "<color=#6BEFF7FF>+" + techVal * 100f + "%</color>";
                }
                else
                {
                    item.TechAddStr = string.Empty;
                }
                if (!Mathf.Approximately(equipVal, 0f))
                {
                    item.EquipAddStr = "<color=#EB63FCFF>+" + equipVal * 100f + "%</color>";
                }
                else
                {
                    item.EquipAddStr = string.Empty;
                }
            }
            else
            {
                item.pType = pType;
                item.BasicStr = string.Empty;
                item.TechAddStr = string.Empty;
                item.EquipAddStr = string.Empty;
            }
        }

        /// <summary>
        /// Wraps the localized label and colon in one color and the value in white, with a
        /// localized space between them.
        /// </summary>
        string GetBasicStr(string attrName, string basicVal)
        {
            return $"<color=#9FC3D8FF>{attrName}{LanguageManager.GetLanguageColon()}</color>{LanguageManager.GetLanguageSpace()}<color=#FFFFFF>{basicVal}</color>";
        }

        /// <summary>
        /// Returns empty for values within float.Epsilon of zero. Every caller in this class
        /// already checks for a value above zero, so negative values never reach it from here.
        /// </summary>
        string GetTechAddStr(float addVal)
        {
            if (Mathf.Abs(addVal) > float.Epsilon)
            {
                return $"<color=#6BEFF7FF>+{UIDataUtils.FormatFloat_D1(addVal)}</color>";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Works like GetTechAddStr but uses the equipment bonus color.
        /// </summary>
        string GetEquipAddStr(float addVal)
        {
            if (Mathf.Abs(addVal) > float.Epsilon)
            {
                return $"<color=#EB63FCFF>+{UIDataUtils.FormatFloat_D1(addVal)}</color>";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}

/*
 * Shows one plane's attribute sheet. Awake binds a PlaneDetailModel to the view and shrinks the
 * opening tween when the page is too wide. OnBringIn passes the "planeName" entry to RefreshPage,
 * which fills the title, icon and intro text and then calls RefreshAttribute. RefreshAttribute
 * rebuilds the parameter, tech and equipment wrappers and fills five rows in each of two
 * collections with a base value and optional tech and equipment bonus strings. FormatAttrAlign
 * runs last and only rearranges and colours the strings already written. Rows are reused between
 * refreshes, so a new plane overwrites the previous plane's rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneDetailPage : BasePage
{
    /// <summary>
    /// Subtracted from the combined agility before it is shown: a combined value of 30 displays as
    /// 6.
    /// </summary>
    public const int AGILITY_DISPLAY_OFFSET = 24;

    /// <summary>
    /// Created once in Awake and bound as the view context; every refresh writes into this same
    /// model.
    /// </summary>
    private PlaneDetailModel rootDataModel;

    private string planeName;

    /// <summary>
    /// planePara, tpWrapper and eaWrapper are rebuilt at the start of each RefreshAttribute, and
    /// HandleFifthAttr reads them, so it must run after they are set.
    /// </summary>
    private PlaneParameter planePara;

    private TechnologyParaWrapper tpWrapper;

    private EquipmentAttrWrapper eaWrapper;

    /// <summary>
    /// Tech bonuses are drawn in TECH_COLOR and equipment bonuses in EQUIP_COLOR, including an
    /// equipment bonus that FormatAttrAlignItem has moved into the tech column.
    /// </summary>
    private static Color TECH_COLOR = UIDataUtils.ConvertColor(92, 255, 106, 255);

    private static Color EQUIP_COLOR = UIDataUtils.ConvertColor(212, 143, 255, 255);

    // Use this for initialization
    void Awake()
    {
        rootDataModel = new PlaneDetailModel();
        View.SetContext(rootDataModel);
        rootDataModel.basePage = this;

        Bounds selfBounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
        // Ratio of the page's width to the screen width in UI units, where 1 means the page is as
        // wide as the screen.
        float scale = selfBounds.size.x / (Screen.width * UIRoot.GetPixelSizeAdjustment(UICamera.current.gameObject));
        // Pages wider than 80% of the screen get a tween target that ends at 80%: a ratio of 1.0
        // gives 0.8, and a ratio of 1.6 gives 0.5. This needs a TweenScale component on the same
        // object.
        if (scale > 0.8f)
        {
            TweenScale ts = GetComponent<TweenScale>();
            ts.to = Vector3.one * 0.8f / scale;
        }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // A missing key gives null from the Hashtable, and RefreshPage then falls back to the
        // basic plane.
        string planeName = (string)(param["planeName"]);
        RefreshPage(planeName);
        
    }

    private void RefreshPage(string _planeName)
    {
        // Stored in the field because RefreshAttribute and HandleFifthAttr read the name from
        // there.
        planeName = _planeName;
        if (String.IsNullOrEmpty(planeName))
        {
            planeName = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetBasicPlane();
        }
        MyDebug.Debug.Log(planeName + " " + UIDataUtils.GetPlaneTexture(planeName));
        rootDataModel.Title = LocalizeUtils.GetPlaneName(planeName);
        rootDataModel.PlaneIcon = UIDataUtils.GetPlaneTexture(planeName);
        rootDataModel.Intro = LocalizeUtils.GetPlaneIntro(planeName);
        rootDataModel.TechBonus = LanguageManager.inst.GetValue("TechBonus");
        rootDataModel.EquipmentBonus = LanguageManager.inst.GetValue("EquipmentBonus");

        RefreshAttribute();
    }

    private void RefreshAttribute()
    {
        planePara = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        // The records are fetched either way, but a plane that is not unlocked gets wrappers built
        // from null, so its bonuses are not taken from the player's tech records or owned
        // equipment.
        bool hasUnlockedThisPlane = Singleton<PlaneRecordMgr>.inst.ContainsPlane(planeName);
        Dictionary<string, int> techRecordDic = TechnologyRecordMgr.Inst.GetTechRecordDic(planeName);
        tpWrapper = hasUnlockedThisPlane ? new TechnologyParaWrapper(techRecordDic) : new TechnologyParaWrapper(null);
        List<string> equipList = EquipmentRecordMgr.Inst.GetOwnedEquipmentList();
        eaWrapper = hasUnlockedThisPlane ? new EquipmentAttrWrapper(equipList) : new EquipmentAttrWrapper(null);

        PlaneCommonAttr commonAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;
        // Row order is fixed: agility, armor, missile damage, cannon damage, then the optional
        // fifth attribute.
        PlaneAttrItemModel agilityModel = GetOrCreateItem(rootDataModel.AttrCollect1, 0);
        PlaneAttrItemModel armorModel = GetOrCreateItem(rootDataModel.AttrCollect1, 1);
        PlaneAttrItemModel missileDamageModel = GetOrCreateItem(rootDataModel.AttrCollect1, 2);
        PlaneAttrItemModel canonDamageModel = GetOrCreateItem(rootDataModel.AttrCollect1, 3);
        PlaneAttrItemModel fifthAttrModel = GetOrCreateItem(rootDataModel.AttrCollect1, 4);

        //敏捷
        agilityModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.agility) + LanguageManager.inst.GetValue(":");
        // Agility has no tech bonus, and its equipment value is shown as a raw number rather than
        // multiplied by the base.
        float agilityBasicVal = planePara.GetCombineAttr(ParameterType.agility) - AGILITY_DISPLAY_OFFSET;
        float agilityEquipVal = eaWrapper.GetEquipmentAttrValue(ParameterType.agility);
        agilityModel.AttrBasicVal = agilityBasicVal.ToString();
        agilityModel.AttrTechAddVal = string.Empty;
        agilityModel.AttrEquipmentAddVal = agilityEquipVal == 0 ? string.Empty : "+" + agilityEquipVal;


        //装甲
        armorModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.armor) + LanguageManager.inst.GetValue(":");
        float armorBasicVal = planePara.GetCombineAttr(ParameterType.armor);
        float armorTechVal = tpWrapper.GetAttrOrDefault(TechParaType.armor);
        float armorEquipVal = eaWrapper.GetEquipmentAttrValue(ParameterType.armor);
        armorModel.AttrBasicVal = armorBasicVal.ToString();
        // Tech and equipment values are fractions of the base: a base of 200 with a tech value of
        // 0.1 shows "+20". A zero value leaves the column empty.
        armorModel.AttrTechAddVal = armorTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(armorTechVal * armorBasicVal);
        armorModel.AttrEquipmentAddVal = armorEquipVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(armorEquipVal * armorBasicVal);


        //导弹攻击力
        missileDamageModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.missileDamage) + LanguageManager.inst.GetValue(":");
        float missileDamageBasicVal = planePara.GetCombineAttr(ParameterType.missileDamage);
        float missileDamageTechVal = tpWrapper.GetAttrOrDefault(TechParaType.missileDamage);
        missileDamageModel.AttrBasicVal = missileDamageBasicVal.ToString();
        missileDamageModel.AttrTechAddVal = missileDamageTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(missileDamageTechVal * missileDamageBasicVal);
        // Missile and cannon damage show only a tech bonus.
        missileDamageModel.AttrEquipmentAddVal = string.Empty;


        //加农炮攻击力
        canonDamageModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.cannonDamage) + LanguageManager.inst.GetValue(":");
        float cannonDamageBasicVal = planePara.GetCombineAttr(ParameterType.cannonDamage);
        float cannonDamageTechVal = tpWrapper.GetAttrOrDefault(TechParaType.cannonDamage);
        canonDamageModel.AttrBasicVal = cannonDamageBasicVal.ToString();
        canonDamageModel.AttrTechAddVal = cannonDamageTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(cannonDamageTechVal * cannonDamageBasicVal);
        canonDamageModel.AttrEquipmentAddVal = string.Empty;


        //第五条属相特殊处理，因为有可能没有
        HandleFifthAttr(fifthAttrModel);

        // The second collection holds type, speed, energy, missile lock range and missile trace
        // angle, in that order.
        PlaneAttrItemModel typeModel = GetOrCreateItem(rootDataModel.AttrCollect2, 0);
        PlaneAttrItemModel speedModel = GetOrCreateItem(rootDataModel.AttrCollect2, 1);
        PlaneAttrItemModel totalEnergyModel = GetOrCreateItem(rootDataModel.AttrCollect2, 2);
        PlaneAttrItemModel missileLockRangeModel = GetOrCreateItem(rootDataModel.AttrCollect2, 3);
        PlaneAttrItemModel missileTraceAngleModel = GetOrCreateItem(rootDataModel.AttrCollect2, 4);

        //机种
        typeModel.AttrName = LanguageManager.inst.GetValue("Type") + LanguageManager.inst.GetValue(":");
        // The type row is text only and has no bonuses.
        typeModel.AttrBasicVal = Dravinix.LocalizeUtils.GetPlaneNature(planePara.Nature);
        typeModel.AttrTechAddVal = string.Empty;
        typeModel.AttrEquipmentAddVal = string.Empty;


        //速度
        speedModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.planeSpeed) + LanguageManager.inst.GetValue(":");
        float planeSpeedScale = DataMgrSingleton<EtcParam>.Inst.planeSpeedDisplayScale;
        // The base speed is scaled for display, and both speed bonuses are multiplied by this
        // scaled value, not the raw one.
        float speedBasicVal = planePara.GetCombineAttr(ParameterType.planeSpeed) * planeSpeedScale;
        float speedTechVal = tpWrapper.GetAttrOrDefault(TechParaType.planeSpeed);
        float speedEquipVal = eaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed);
        speedModel.AttrBasicVal = speedBasicVal.ToString();
        speedModel.AttrTechAddVal = speedTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(speedTechVal * speedBasicVal);
        speedModel.AttrEquipmentAddVal = speedEquipVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(speedEquipVal * speedBasicVal);


        //能量
        totalEnergyModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.totalEnergy) + LanguageManager.inst.GetValue(":");
        float totalEnergyBasicVal = planePara.GetCombineAttr(ParameterType.totalEnergy);
        float totalEnergyTechVal = tpWrapper.GetAttrOrDefault(TechParaType.totalEnergy);
        float totalEnergyEquipVal = eaWrapper.GetEquipmentAttrValue(ParameterType.totalEnergy);
        totalEnergyModel.AttrBasicVal = totalEnergyBasicVal.ToString();
        totalEnergyModel.AttrTechAddVal = totalEnergyTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(totalEnergyTechVal * totalEnergyBasicVal);
        // The energy equipment bonus is shown as a raw number, while its tech bonus is multiplied
        // by the base.
        totalEnergyModel.AttrEquipmentAddVal = totalEnergyEquipVal == 0 ? string.Empty : "+" + totalEnergyEquipVal;


        //追踪距离
        missileLockRangeModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.missileLockRange) + LanguageManager.inst.GetValue(":");
        // Lock range and trace angle come from the shared PlaneCommonAttr, so every plane shows
        // the same base value here.
        float missileLockRangeBasicVal = commonAttr.MissileLockRange;
        float missileLockRangeTechVal = tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange);
        missileLockRangeModel.AttrBasicVal = missileLockRangeBasicVal.ToString();
        missileLockRangeModel.AttrTechAddVal = missileLockRangeTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(missileLockRangeTechVal * missileLockRangeBasicVal);
        missileLockRangeModel.AttrEquipmentAddVal = string.Empty;


        //追踪角度
        missileTraceAngleModel.AttrName = LocalizeUtils.GetPlanePara(ParameterType.missileTraceAngle) + LanguageManager.inst.GetValue(":");
        float missileTraceAngleBasicVal = commonAttr.MissileTraceAngle;
        float missileTraceAngleTechVal = tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle);
        missileTraceAngleModel.AttrBasicVal = missileTraceAngleBasicVal.ToString();
        missileTraceAngleModel.AttrTechAddVal = missileTraceAngleTechVal == 0 ? string.Empty : "+" + UIDataUtils.FormatFloat(missileTraceAngleTechVal * missileTraceAngleBasicVal);
        missileTraceAngleModel.AttrEquipmentAddVal = string.Empty;

        // Must run after every row is filled, because it moves and colours the strings written
        // above.
        FormatAttrAlign();

    }

    /// <summary>
    /// Fills the fifth row from the first type in toCheckType whose offset on this plane is
    /// non-zero, so list order decides which one wins. Values are shown as percentages: an offset
    /// of 0.15 displays as 15%, and the tech and equipment fractions are shown the same way. If
    /// every offset is zero, the row is blanked.
    /// </summary>
    private void HandleFifthAttr(PlaneAttrItemModel item)
    {
        ParameterType[] toCheckType = new ParameterType[]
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

        // Stays none when no type in the list has a non-zero offset, which leads to the blank row
        // below.
        ParameterType existingAttrType = ParameterType.none;

        foreach (ParameterType type in toCheckType)
        {
            if (planePara.GetOffsetAttrOrDefault(type) != 0)
            {
                existingAttrType = type;
                break;
            }
        }

        float techValue = 0;
        float equipValue = 0;
        // Each type reads only the bonus sources listed in its case. cannonOverheatThreshold reads
        // neither, so it shows its base value alone.
        switch (existingAttrType)
        {
            case ParameterType.missileLockSpeed:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed);
                    break;
                }
            case ParameterType.missileLockRange:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange);
                    break;
                }
            case ParameterType.reducedDamage:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.reducedDamage);
                    equipValue = eaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage);
                    break;
                }
            case ParameterType.missileTraceAngle:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle);
                    break;
                }
            case ParameterType.reloadMissileTime:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime);
                    break;
                }
            case ParameterType.criticalStrike:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
                    break;
                }
            case ParameterType.cannonOverheatThreshold:
                {
                    break;
                }
            case ParameterType.energyRegeneration:
                {
                    equipValue = eaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration);
                    break;
                }
            case ParameterType.planeSpeed:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.planeSpeed);
                    equipValue = eaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed);
                    break;
                }
            case ParameterType.cannonCoolingTime:
                {
                    techValue = tpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime);
                    equipValue = eaWrapper.GetEquipmentAttrValue(ParameterType.cannonCoolingTime);
                    break;
                }
            case ParameterType.cannonPrecision:
                {
                    equipValue = eaWrapper.GetEquipmentAttrValue(ParameterType.cannonPrecision);
                    break;
                }
        }

        if (existingAttrType != ParameterType.none)
        {
            item.AttrName = LocalizeUtils.GetPlanePara(existingAttrType) + LanguageManager.inst.GetValue(":");
            // The offset is a fraction, so multiplying by 100 turns it into a percent.
            item.AttrBasicVal = "+" + planePara.GetOffsetAttrOrDefault(existingAttrType) * 100 + "%";
            if (techValue != 0)
            {
                item.AttrTechAddVal = "+" + techValue * 100 + "%";
            }
            else
            {
                item.AttrTechAddVal = string.Empty;
            }
            if (equipValue != 0)
            {
                item.AttrEquipmentAddVal = "+" + equipValue * 100 + "%";
            }
            else
            {
                item.AttrEquipmentAddVal = string.Empty;
            }
        }
        else
        {
            item.AttrName = string.Empty;
            item.AttrBasicVal = string.Empty;
            item.AttrTechAddVal = string.Empty;
            item.AttrEquipmentAddVal = string.Empty;
        }
    }

    /// <summary>
    /// Returns the row at _idx if the collection already has one, or appends a new row. Because Add
    /// puts the row at the end, callers must request indexes in ascending order from 0 so the new
    /// row lands at _idx.
    /// </summary>
    private PlaneAttrItemModel GetOrCreateItem(EZData.Collection<PlaneAttrItemModel> _collect, int _idx)
    {
        PlaneAttrItemModel ret = null;
        if (_collect.Count > _idx)
        {
            ret = _collect.GetItem(_idx);
        }
        else
        {
            ret = new PlaneAttrItemModel();
            _collect.Add(ret);
        }
        return ret;
    }

    /// <summary>
    /// Applies the column alignment to every row of both collections.
    /// </summary>
    private void FormatAttrAlign()
    {
        for (int i = 0; i < rootDataModel.AttrCollect1.Count; i++)
        {
            FormatAttrAlignItem(rootDataModel.AttrCollect1.GetItem(i));
        }
        for (int i = 0; i < rootDataModel.AttrCollect2.Count; i++)
        {
            FormatAttrAlignItem(rootDataModel.AttrCollect2.GetItem(i));
        }
    }

    /// <summary>
    /// When the tech column is empty but an equipment bonus exists, the equipment bonus moves into
    /// the tech column in the equipment colour, so no gap is left before it. When a tech bonus
    /// exists, each column gets its own colour. When both are empty, the colours are left as they
    /// were.
    /// </summary>
    private void FormatAttrAlignItem(PlaneAttrItemModel item)
    {
        if (String.IsNullOrEmpty(item.AttrTechAddVal))
        {
            if (!String.IsNullOrEmpty(item.AttrEquipmentAddVal))
            {
                item.AttrTechAddVal = item.AttrEquipmentAddVal;
                item.TechColor = EQUIP_COLOR;
                item.AttrEquipmentAddVal = String.Empty;
            }
        }
        else
        {
            item.TechColor = TECH_COLOR;
            item.EquipColor = EQUIP_COLOR;
        }
    }

    public void OnTapClose()
    {
        Hide();
    }
}

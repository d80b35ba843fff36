/*
 * Shows the reward popup for one claimed level-race step. OnBringIn reads the mode, race type and
 * level from the param table and hands them to RefreshPage. RefreshPage asks the data manager for
 * that mode to fill parallel reward type and count arrays. It then writes each count into a bound
 * string property and hides every reward slot whose count is not positive. After that the grid is
 * repositioned so the visible slots close up. On final dismissal the fight-finish controller's
 * extra-page flag is cleared, if that controller exists.
 */
using System.Collections;
using UnityEngine;
using EZData;

public class LevelRaceBonusPage : BasePage
{
    public GameObject goldObj;
    public GameObject diamondObj;
    public GameObject fragmentObj;
    public GameObject shardObj;
    public GameObject crystalObj;
    public UIGrid grid;

    private readonly Property<string> _privateGoldProperty = new Property<string>();
    public Property<string> GoldProperty { get { return this._privateGoldProperty; } }
    public string Gold
    {
        get { return this.GoldProperty.GetValue(); }
        set { this.GoldProperty.SetValue(value); }
    }

    private readonly Property<string> _privateDiamondProperty = new Property<string>();
    public Property<string> DiamondProperty { get { return this._privateDiamondProperty; } }
    public string Diamond
    {
        get { return this.DiamondProperty.GetValue(); }
        set { this.DiamondProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePowerFragmentProperty = new Property<string>();
    public Property<string> PowerFragmentProperty { get { return this._privatePowerFragmentProperty; } }
    public string PowerFragment
    {
        get { return this.PowerFragmentProperty.GetValue(); }
        set { this.PowerFragmentProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePowerShardProperty = new Property<string>();
    public Property<string> PowerShardProperty { get { return this._privatePowerShardProperty; } }
    public string PowerShard
    {
        get { return this.PowerShardProperty.GetValue(); }
        set { this.PowerShardProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePowerCrystalProperty = new Property<string>();
    public Property<string> PowerCrystalProperty { get { return this._privatePowerCrystalProperty; } }
    public string PowerCrystal
    {
        get { return this.PowerCrystalProperty.GetValue(); }
        set { this.PowerCrystalProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTitileProperty = new Property<string>();
    public Property<string> TitileProperty { get { return this._privateTitileProperty; } }
    public string Titile
    {
        get { return this.TitileProperty.GetValue(); }
        set { this.TitileProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMessageProperty = new Property<string>();
    public Property<string> MessageProperty { get { return this._privateMessageProperty; } }
    public string Message
    {
        get { return this.MessageProperty.GetValue(); }
        set { this.MessageProperty.SetValue(value); }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);

        // The param table must hold "levelRaceMode", "raceType" and "level" as boxed ints; a
        // missing key or a different boxed type makes these unbox casts throw.
        var levelRaceMode = (GameModes)(int)param["levelRaceMode"];
        var raceType = (LevelRaceType)(int)param["raceType"];
        var level = (int)param["level"];

        this.RefreshPage(levelRaceMode, raceType, level);

        // Reposition runs after RefreshPage so the grid lays out only the slots RefreshPage left
        // active.
        this.grid.Reposition();
    }

    private void RefreshPage(GameModes levelRaceMode, LevelRaceType raceType, int level)
    {
        var raceData = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(raceType, level);

        this.Titile = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Congratulations");
        this.Message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LevelRaceBonusHint", raceType, level);

        // Slot order is diamond, gold, fragment, shard, crystal, and it must match the index order
        // of rewardCnts: index 0 is diamond, 1 is gold, and so on.
        var goList = new GameObject[] {
            this.diamondObj,
            this.goldObj,
            this.fragmentObj,
            this.shardObj,
            this.crystalObj,
        };

        // Both arrays start empty and are replaced through ref by CalcBonus. The mode must be
        // LEVEL_RACE or LEVEL_RACE_X2; otherwise they stay empty and reading index 0 below throws.
        var rewardTypes = new CostType[] { };
        var rewardCnts = new int[] { };

        var lraExtraBonus = LevelRaceRecordMgr.Inst.GetExtraBonus(levelRaceMode);

        if (levelRaceMode == GameModes.LEVEL_RACE)
        {
            DataMgrSingleton<LevelRaceDataMgr>.Inst.CalcBonus(
                ref rewardTypes, ref rewardCnts, lraExtraBonus, raceType, level);
        }
        else if (levelRaceMode == GameModes.LEVEL_RACE_X2)
        {
            DataMgrSingleton<LevelRaceX2DataMgr>.Inst.CalcBonus(
                ref rewardTypes, ref rewardCnts, lraExtraBonus, raceType, level);
        }

        // Each count becomes text such as "x 30" for a count of 30, and at least five counts are
        // expected.
        this.Diamond = "x " + rewardCnts[0];
        this.Gold = "x " + rewardCnts[1];
        this.PowerFragment = "x " + rewardCnts[2];
        this.PowerShard = "x " + rewardCnts[3];
        this.PowerCrystal = "x " + rewardCnts[4];

        // The loop is bounded by rewardCnts.Length, so goList needs at least that many entries.
        // For example, counts {5, 0, 2, 0, 0} show diamond and fragment and hide the other three
        // slots.
        for (var i=0; i<rewardCnts.Length; ++i)
        {
            goList[i].SetActive(rewardCnts[i] > 0);
        }
    }

    public void OnTapClose()
    {
        this.Hide();
    }

    public override void OnDismiss(Hashtable param)
    {
        base.OnDismiss(param);
        // Stops any Invoke or InvokeRepeating calls this component scheduled, so none fire while
        // the page is going away.
        CancelInvoke();
    }

    public override void OnFinishDismiss(Hashtable param)
    {
        base.OnFinishDismiss(param);

        // IsExist is checked before touching Inst, so dismissing with no fight-finish controller
        // does nothing more.
        if (FightFinishPageController.IsExist)
        {
            FightFinishPageController.Inst.hasExtraPage = false;
        }
    }
}

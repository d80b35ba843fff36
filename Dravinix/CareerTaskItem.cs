/*
 * Bindable model for one task card on the career page. BindTask must run before any tap: it stores
 * the CareerTask and fills the name, lock state, three star sprites, status text, icon path and
 * index from CareerRecordMgr and CareerTaskMgr. OnTapTask starts the mission only when the card is
 * unlocked. StartMission then writes the mode, mission ID and terrain into BeforeGameInfo,
 * snapshots the user profile, and loads "Level4" half a second later. Both BindTask and
 * StartMission look up the same display item from CareerTaskMgr by mode and mission ID.
 */
using UnityEngine;

///
/// Descriptions: 单人战役界面中任务Item的数据模型
///

using EZData;
using System;
using CYBEVIO;

public class CareerTaskItem : Context
{

    #region 字段

    /// <summary>
    /// CareerTask
    /// </summary>
    private CareerTask careerTask;

    #endregion


    #region Properties


    private readonly Property<string> _privateTaskNameProperty = new Property<string>();

    /// <summary>
    /// 任务名称
    /// </summary>
    public string TaskName
    {
        get { return TaskNameProperty.GetValue(); }
        set { TaskNameProperty.SetValue(value); }
    }

    /// <summary>
    /// TaskName Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> TaskNameProperty
    {
        get
        {
            return _privateTaskNameProperty;
        }
    }


    /// <summary>
    /// Set only by BindTask; OnTapTask reads it to decide whether a tap starts the mission.
    /// </summary>
    private readonly Property<bool> _privateIsLockedProperty = new Property<bool>();

    /// <summary>
    /// 是否锁定
    /// </summary>
    public bool IsLocked
    {
        get { return IsLockedProperty.GetValue(); }
        set { IsLockedProperty.SetValue(value); }
    }

    /// <summary>
    /// IsLocked Property.
    /// </summary>
    /// <returns></returns>
    public Property<bool> IsLockedProperty
    {
        get
        {
            return _privateIsLockedProperty;
        }
    }


    /// <summary>
    /// BindTask writes this only for locked tasks and leaves it untouched for unlocked ones.
    /// </summary>
    private readonly Property<string> _privateRequireProperty = new Property<string>();

    /// <summary>
    /// 要求星数
    /// </summary>
    public string Require
    {
        get { return RequireProperty.GetValue(); }
        set { RequireProperty.SetValue(value); }
    }

    /// <summary>
    /// Require Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> RequireProperty
    {
        get
        {
            return _privateRequireProperty;
        }
    }

    

    /// <summary>
    /// Holds a sprite name, which BindTask sets to either "Icon_Star" or "Icon_Star_Gray"; Star2
    /// and Star3 follow the same rule.
    /// </summary>
    private readonly Property<string> _privateStar1Property = new Property<string>();

    /// <summary>
    /// 第一颗星的图片
    /// </summary>
    public string Star1
    {
        get { return Star1Property.GetValue(); }
        set { Star1Property.SetValue(value); }
    }

    /// <summary>
    /// Star1 Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> Star1Property
    {
        get
        {
            return _privateStar1Property;
        }
    }


    private readonly Property<string> _privateStar2Property = new Property<string>();

    /// <summary>
    /// 第二颗星的图片
    /// </summary>
    public string Star2
    {
        get { return Star2Property.GetValue(); }
        set { Star2Property.SetValue(value); }
    }

    /// <summary>
    /// Star2 Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> Star2Property
    {
        get
        {
            return _privateStar2Property;
        }
    }


    private readonly Property<string> _privateStar3Property = new Property<string>();

    /// <summary>
    /// 第三颗星的图片
    /// </summary>
    public string Star3
    {
        get { return Star3Property.GetValue(); }
        set { Star3Property.SetValue(value); }
    }

    /// <summary>
    /// Star3 Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> Star3Property
    {
        get
        {
            return _privateStar3Property;
        }
    }





    private readonly Property<string> _privateStatusProperty = new Property<string>();

    /// <summary>
    /// 状态
    /// </summary>
    public string Status
    {
        get { return StatusProperty.GetValue(); }
        set { StatusProperty.SetValue(value); }
    }

    /// <summary>
    /// Status Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> StatusProperty
    {
        get
        {
            return _privateStatusProperty;
        }
    }




    private readonly Property<string> _privateMissionIconProperty = new Property<string>();

    /// <summary>
    /// 任务Icon
    /// </summary>
    public string MissionIcon
    {
        get { return MissionIconProperty.GetValue(); }
        set { MissionIconProperty.SetValue(value); }
    }

    /// <summary>
    /// MissionIcon Property.
    /// </summary>
    /// <returns></returns>
    public Property<string> MissionIconProperty
    {
        get
        {
            return _privateMissionIconProperty;
        }
    }



    private readonly Property<int> _privateTaskIdxProperty = new Property<int>();

    /// <summary>
    /// 任务序号
    /// </summary>
    /// <value>The task index.</value>
    public int TaskIdx
    {
        get { return TaskIdxProperty.GetValue(); }
        set { TaskIdxProperty.SetValue(value); }
    }

    /// <summary>
    /// TaskIdx Property.
    /// </summary>
    /// <returns>The property.</returns>
    public Property<int> TaskIdxProperty
    {
        get
        {
            return _privateTaskIdxProperty;
        }
    }



    #endregion


    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="_careerTask"></param>
    public void BindTask(CareerTask _careerTask)
    {
        // Kept for OnTapTask and StartMission, which read its mode and mission ID; a tap before
        // BindTask dereferences null.
        careerTask = _careerTask;//数值

        //Sprite
        string _tStarSprite      = "Icon_Star";
        string _tStarGraySprite  = "Icon_Star_Gray";

        // The task name is the localized value keyed by the enum name of the mission mode.
        TaskName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(careerTask.MissionMode.ToString());

        int _tTotalStar = CareerRecordMgr.Inst.GetTotalStar();
        // Locks by comparing the player's total from CareerRecordMgr with this task's NeedStar;
        // for example, a total of 7 against NeedStar 9 locks the card, sets Require to "9" and
        // greys all three stars.
        if (_tTotalStar < careerTask.NeedStar)
        {
            IsLocked = true;
            //需要多少顆星解鎖
            Require = careerTask.NeedStar.ToString();
            
            Star1 = _tStarGraySprite;
            Star2 = _tStarGraySprite;
            Star3 = _tStarGraySprite;
        }
        else
        {
            IsLocked = false;

            //具体任务有的星数
            int _tStarNum = CareerRecordMgr.Inst.GetStarNum(careerTask.MissionMode, careerTask.MissionID);
            // Stars light in order up to the earned count; for example, 2 lights Star1 and Star2
            // and greys Star3, any count above 3 lights all three, and 0 greys all three.
            Star1 = _tStarNum >= 1 ? _tStarSprite : _tStarGraySprite;
            Star2 = _tStarNum >= 2 ? _tStarSprite : _tStarGraySprite;
            Star3 = _tStarNum >= 3 ? _tStarSprite : _tStarGraySprite;
        }

        

        //状态：Boss等级、敌机名称、时间或波次
        CareerDisplayItem _tItem = DataMgrSingleton<CareerTaskMgr>.Inst.GetDisplayItem(careerTask.MissionMode, careerTask.MissionID);
        // Para means something different for each DType: boss level, enemy ID, a time value or a
        // wave number. Any other DType leaves Status as it was.
        switch (_tItem.DType)
        {
            case CareerDisplayType.BossLv:
                int _tBossLv = _tItem.Para;
                // For example, boss level 5 gives the military rank from GetBossMilitaryRank, a
                // space, the localized "LV" text, then 5.
                Status = DataMgrSingleton<CareerTaskMgr>.Inst.GetBossMilitaryRank(_tBossLv) + " " + MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LV") + _tBossLv;
                break;
            case CareerDisplayType.Enemy:
                int _tEnemyId = _tItem.Para;
                Status = Dravinix.LocalizeUtils.GetEnemyPlaneName(_tEnemyId);
                break;
            case CareerDisplayType.Time:
                // The time Para is formatted by UIDataUtils.ConvertToTimeIgnoreHours after the
                // localized "Time:" prefix.
                Status = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Time") + ":" + UIDataUtils.ConvertToTimeIgnoreHours(_tItem.Para);
                break;
            case CareerDisplayType.Wave:
                Status = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Wave") + ":" + _tItem.Para;
                break;
        }


        //任务Icon
        MissionIcon = "Texture/Career/" + _tItem.MissionIcon;


        //序号
        TaskIdx = _careerTask.TaskIdx;
    }

    /// <summary>
    /// 点击Card
    /// </summary>
    public void OnTapTask()
    {
        // Logs the time, mode and mission ID on every tap, whether the card is locked or not.
        MyDebug.Debug.Log(Time.time + "  OnTapTask  "+careerTask.MissionMode+"    "+careerTask.MissionID);
        // Taps on locked cards do nothing beyond the log line.
        if (!IsLocked)
        {
            StartMission();
        }
    }

    private void StartMission()
    {
        #region 设置下一场游戏的信息

        // The two mode enums share their names.
        MonoSingleton<BeforeGameInfo>.inst.GameMode = (GameModes)Enum.Parse(typeof(GameModes), careerTask.MissionMode.ToString());
        // The next game is described through BeforeGameInfo before the scene loads, since the
        // scene loaded below is the same for every mission.
        MonoSingleton<BeforeGameInfo>.inst.missionIndex = careerTask.MissionID;

        UserProfile.inst.TakeSnapshot();

        #endregion

        CareerDisplayItem _tItem = DataMgrSingleton<CareerTaskMgr>.Inst.GetDisplayItem(careerTask.MissionMode,careerTask.MissionID);

        // The display item's Terrain string must exactly match a TerrainNames member name;
        // otherwise Enum.Parse throws ArgumentException and the load below is never scheduled.
        MonoSingleton<BeforeGameInfo>.inst.TerrainName = (TerrainNames)Enum.Parse(typeof(TerrainNames), _tItem.Terrain);

        // Schedules the scene load through RealTimeInvoker 0.5 seconds after the game info is set.
        RealTimeInvoker.InvokeDelay(DelayLoad, 0.5f);
    }

    private void DelayLoad()
    {
        // Every career mission loads the scene named "Level4"; the mission played is chosen by the
        // BeforeGameInfo fields set in StartMission.
        Utils.LoadLevel("Level4");
    }
     
    
}

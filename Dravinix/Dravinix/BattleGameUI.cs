using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Security;

using Dravinix;
using VelviVo;

#if UNITY_EDITOR
#endif

public struct EquipmentTypeComparer : IEqualityComparer<EquipmentType>
{
    public bool Equals(EquipmentType x, EquipmentType y)
    {
        return x == y;
    }

    public int GetHashCode(EquipmentType x)
    {
        return (int)x;
    }
}

public struct ParameterTypeComparer : IEqualityComparer<Dravinix.ParameterType>
{
    public bool Equals(Dravinix.ParameterType x, Dravinix.ParameterType y)
    {
        return x == y;
    }

    public int GetHashCode(Dravinix.ParameterType x)
    {
        return (int)x;
    }
}

public struct UnitTypeComparer : IEqualityComparer<UnitType>
{
    public bool Equals(UnitType x, UnitType y)
    {
        return x == y;
    }

    public int GetHashCode(UnitType x)
    {
        return (int)x;
    }
}

namespace Dravinix
{
public class BattleUIAgent : MonoSingleton<BattleUIAgent>
{
    private HUDPage _hud;
    private MissileDamageEffect _missileDamageEffect;
    private BulletHoleControl _bulletHoleControl;

    public MissileDamageEffect MissileDamageEffect
    {
        get
        {
            if (_missileDamageEffect != null)
            {
                return _missileDamageEffect;
            }

            _missileDamageEffect = FindObjectOfType<MissileDamageEffect>();

            return _missileDamageEffect;
        }

    }

    public BulletHoleControl BulletHoleControl
    {
        get
        {
            if (_bulletHoleControl != null)
            {
                return _bulletHoleControl;
            }

            _bulletHoleControl = FindObjectOfType<BulletHoleControl>();
            return _bulletHoleControl;
        }
    }

    public HUDPage HUD
    {
        get
        {
            if (_hud != null)
            {
                return _hud;
            }

            _hud = PageMgr.GetPage("HUDPage") as HUDPage;
 
            return _hud;
        }
    }
    public HUDTopDataAdapter TopDataAdapter
    {
        get
        {
            if (HUD != null)
            {
                return HUD.TopDataAdapter;
            }
            return null;
        }
    }
    #region Public Members

    public static void BringInHUD()
    {
        PageMgr.ShowBasePage("HUDPage");
    }

    public static void BringOutHUD()
    {
        PageMgr.Hide("HUDPage");
    }

    public void GameOver()
    {
        if (HUD != null)
        { 
            HUD.GameOver();
        }
    }

    public static void HideHUDWithoutMovement()
    {
        PageMgr.Hide("HUDPage");
    }

    /// <summary>
    /// 共同（连续） 战波数更新
    /// </summary>
    public static void UpdateWaveCombine(int currentWave, int maxWave)
    {
        PageMgr.GetPage("HUDPage");
    }

     /// <summary>
    /// 冲刺中的战波数更新
    /// </summary>
    public static void UpdateWaveMiddle(int currentWave)
    {
        PageMgr.GetPage("HUDPage");
    }

    public static void WarningTime(float time)
    {
        string value = LanguageManager.GetValue("TimeRemaining");
        TextManager.Inst.ShowWarningTime(value + ": " + Mathf.FloorToInt(time), 3);
    }

    public static void WarningTime(float time, float sustain)
    {
        string value = LanguageManager.GetValue("TimeRemaining");
        TextManager.Inst.ShowWarningTime(value + ": " + Mathf.FloorToInt(time), sustain);
    }

    public static void WarningTime(string val, float sustain)
    {
        TextManager.Inst.ShowWarningTime(val, sustain);
    }

    public static void HideWaringTime()
    {
        TextManager.Inst.HideWarningTime();
    }

    public static void CountdownTime(float time)
    {
        UnitsAudioHelper.PlayeUIClip("Clock");
        TextManager.Inst.ShowCountdownTime(time);
    }

    public static void HideCountdownTime()
    {
        TextManager.Inst.HideCountdownTime();
    }

    public static void HideNavalBattleFightStatus(bool hide)
    {

    }

    public void UpdateTime(float time)
    {
        if (HUD != null)
        { 
            HUD.DoUpdateTime(time);
            if (TopDataAdapter != null)
                TopDataAdapter.DoUpdateTime(time); 
        }
    }

    public void UpdateScore(int blueScore, int redScore)
    {
    }

    public void UpdatePingColor(bool active)
    {
        if (HUD != null)
        {
            HUD.IsOutOfPhotonRoom = active;
        }
    }

    public void UpdateWave_Survival(int wave)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateWave_Survival(wave);
        }
    }

    public void UpdateHitRate_CannonOnly(float hitRate)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateHitRate_CannonOnly(hitRate);
        }
    }

    public void UpdateWave_CannonOnly(int curWave, int maxWave)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateWave_CannonOnly(curWave, maxWave);
        }
    }

    public void UpdateWave_Boss(int curWave, int maxWave)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateWave_Boss(curWave, maxWave);
        }
    }

    public void UpdateSubtask_Boss(CareerSubtaskType taskType, object value)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateSubtask_Boss(taskType, value);
        }
    }
#endregion

    #region Duel

    public void UpdateTime_Duel(float gameTime)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateTime_Duel(gameTime);
        }
    }

    public void UpdateScore_Duel(int myScore, int oppoScore)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateScore_Duel(myScore, oppoScore);
        }
    }

    public void UpdateKillCount_Duel(int killCnt)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateKillCount_Duel(killCnt);
        }
    }

    #endregion Duel

    #region Scuffle

    public void UpdateKillCount_Scuffle(int killCnt)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateKillCount_Scuffle(killCnt);
        }
    }

    public void UpdateTime_Scuffle(float gameTime)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateTime_Scuffle(gameTime);
        }
    }

    public void UpdateRank_Scuffle(int myRank, int totalCnt)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateRank_Scuffle(myRank, totalCnt);
        }
    }

    #endregion Scuffle

    #region NavalBattle

    public void UpdateWave_NavalBattle(int wave, int maxWave)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateWave_NavalBattle(wave, maxWave);
        }
    }

    public void UpdateFightTime_NavalBattle(float fightTime, Color color)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateFightTime_NavalBattle(fightTime, color);
        }
    }

    public void UpdateDisplay_NavalBattle(bool hasCountdown)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateDisplay_NavalBattle(hasCountdown);
        }
    }

    #endregion NavalBattle

    #region LevelRace

    public void UpdateTime_LevelRace(float time)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateTime_LevelRace(time);
        }
    }

    #endregion LevelRace

    #region LevelRace2

    public void UpdateScore_LevelRace2(int myScore, int targetScore)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateScore_LevelRace2(myScore, targetScore);
        }
    }

    public void UpdateTime_LevelRace2(float time)
    {
        if (TopDataAdapter != null)
        {
            TopDataAdapter.UpdateTime_LevelRace2(time);
        }
    }

    #endregion LevelRace2

    #region Public Methods
    public void ShowCannonDamage()
    {
        if (BulletHoleControl != null)
        {
            BulletHoleControl.ShowBulletHole();
            Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByCannon);
        }
    }

    public void ShowMissileDamage()
    {
        if (MissileDamageEffect != null)
        {
            MissileDamageEffect.Enable();
            Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByMissile);
        }
    }

    public void EnableEnergyAnim(bool active)
    {
        if (HUD != null)
        {
            HUD.EnableEnergyAnim(active);
        }
    }
    #endregion

    #region Private Members

    protected override void Construct()
    {
    }
    #endregion

    #region IManager implemtation

    public override void Release()
    {
    }

    #endregion

}
}

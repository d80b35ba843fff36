/*
 * Routes level race queries to one of two record managers: LevelRaceRecordMgr for the normal mode
 * and LevelRaceX2RecordMgr for the double mode. The normal mode is checked first, so when both
 * report open the normal one wins. Some methods take the mode explicitly. CalcProgress and
 * HasAnyReward instead use whichever mode GetOpenLevelRaceMode finds open.
 */
using UnityEngine;

public class LevelRaceRecordHelper
{
    /// <summary>
    /// The double manager is queried only when the normal one is closed. When a mode is open, its
    /// rest time is returned. When neither is open, the smaller of the two rest times is returned.
    /// </summary>
    public static bool CalcOpenTimeOffset(out int _restTime)
    {
        int restTime = 0;
        bool open = LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out restTime);

        bool x2Open = false;
        int x2RestTime = 0;
        if (!open)
        {
            x2Open = LevelRaceX2RecordMgr.Inst.CalcOpenTimeOffset(out x2RestTime);
        }

        bool retOpen = (open || x2Open);
        if (!retOpen)
        {
            _restTime = Mathf.Min(restTime, x2RestTime);
        }
        else
        {
            _restTime = open ? restTime : x2RestTime;
        }

        return retOpen;
    }

    public static GameModes GetOpenLevelRaceMode()
    {
        int restTime;
        bool open = LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out restTime);
        if (open)
        {
            return GameModes.LEVEL_RACE;
        }

        open = LevelRaceX2RecordMgr.Inst.CalcOpenTimeOffset(out restTime);
        if (open)
        {
            return GameModes.LEVEL_RACE_X2;
        }

        return GameModes.NULL;
    }

    public static bool IsComingSoon(GameModes levelRaceType, LevelRaceType raceType)
    {
        if (levelRaceType == GameModes.LEVEL_RACE)
        {
            return LevelRaceRecordMgr.Inst.IsComingSoon(raceType);
        }
        else if (levelRaceType == GameModes.LEVEL_RACE_X2)
        {
            return LevelRaceX2RecordMgr.Inst.IsComingSoon(raceType);
        }
        // Any mode other than the two race modes counts as coming soon.
        return true;
    }

    public static float CalcProgress()
    {
        GameModes levelRaceType = GetOpenLevelRaceMode();
        if (levelRaceType == GameModes.LEVEL_RACE)
        {
            return LevelRaceRecordMgr.Inst.CalcProgress();
        }
        else if (levelRaceType == GameModes.LEVEL_RACE_X2)
        {
            return LevelRaceX2RecordMgr.Inst.CalcProgress();
        }
        // When neither mode is open, progress is 0.
        return 0;
    }

    public static bool HasAnyReward()
    {
        GameModes levelRaceType = GetOpenLevelRaceMode();
        if (levelRaceType == GameModes.LEVEL_RACE)
        {
            return LevelRaceRecordMgr.Inst.HasAnyReward();
        }
        else if (levelRaceType == GameModes.LEVEL_RACE_X2)
        {
            return LevelRaceX2RecordMgr.Inst.HasAnyReward();
        }
        // When neither mode is open, no reward is reported.
        return false;
    }

    public static bool IsFullPassed(GameModes levelRaceMode, LevelRaceType raceType)
    {
        if (levelRaceMode == GameModes.LEVEL_RACE)
        {
            return LevelRaceRecordMgr.Inst.IsFullPassed(raceType);
        }
        else if (levelRaceMode == GameModes.LEVEL_RACE_X2)
        {
            return LevelRaceX2RecordMgr.Inst.IsFullPassed(raceType);
        }
        // Any other mode counts as fully passed.
        return true;
    }

    public static bool IsInOpenTime(GameModes levelRaceMode)
    {
        int rest;
        if (levelRaceMode == GameModes.LEVEL_RACE)
        {
            return LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out rest);
        }
        else if (levelRaceMode == GameModes.LEVEL_RACE_X2)
        {
            return LevelRaceX2RecordMgr.Inst.CalcOpenTimeOffset(out rest);
        }
        // Any other mode is never in its open time.
        return false;
    }
}

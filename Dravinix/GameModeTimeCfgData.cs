/*
 * Reads a pair of times per game mode from the gameModeTime JSON object. It falls back to
 * GameModeHelper for any mode it lacks, or when nothing has been loaded.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using Dravinix;

public class GameModeTimeCfgData : TextCfgData
{
    private string _configFileName;

    public override string ConfigFileName
    {
        get { return "gameModeTime"; }
    }

    private Dictionary<GameMode, int[]> _gameTimes;

    protected override void Load(string cfgDataContent)
    {
        var dic = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
        if (dic != null)
        {
            _gameTimes = new Dictionary<GameMode, int[]>(new GameModeComparer());
            foreach (KeyValuePair<string, object> kt in dic)
            {
                // Keys must be GameMode names, and Enum.Parse throws on any other text.
                var mode = (GameMode)Enum.Parse(typeof(GameMode), kt.Key);
                // A value such as "180,10" gives 180 from GetGameTime and 10 from GetGameOverTime,
                // so each value needs at least two numbers.
                var times = DataUtil.ParseIntList(kt.Value.ToString(), ',');
                _gameTimes.Add(mode, times.ToArray());
            }
        }
    }

    public int GetGameTime(GameMode gameMode)
    {
        if (_gameTimes != null && _gameTimes.ContainsKey(gameMode))
        {
            return _gameTimes[gameMode][0];
        }

        return GameModeHelper.GetGameTime(gameMode);
    }

    public int GetGameOverTime(GameMode gameMode)
    {
        if (_gameTimes != null && _gameTimes.ContainsKey(gameMode))
        {
            return _gameTimes[gameMode][1];
        }

        return GameModeHelper.GetGameOverTime(gameMode);
    }
}

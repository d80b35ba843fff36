/*
 * Serializable map from GameMode to a list of days of the week; values are held through
 * DayOfWeekListStorage.
 */
using System;
using System.Collections.Generic;
using Dravinix;

/// <summary>
/// Game mode dictionary.
/// </summary>
[Serializable]
public class GameModeDayOfWeekListDictionary : SerializableDictionary<GameMode, List<DayOfWeek>, DayOfWeekListStorage>
{
    /// <summary>
    /// Key comparison uses the supplied GameModeComparer, which is passed straight to the base
    /// dictionary.
    /// </summary>
    public GameModeDayOfWeekListDictionary(GameModeComparer comparer) : base(comparer)
    {

    }
}

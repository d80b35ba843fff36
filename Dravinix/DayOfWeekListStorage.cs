/*
 * Closes the generic Storage over a list of DayOfWeek, giving it a named serializable type.
 */
using static SerializableDictionary;
using System;
using System.Collections.Generic;

[Serializable]
public class DayOfWeekListStorage : Storage<List<DayOfWeek>>
{
}

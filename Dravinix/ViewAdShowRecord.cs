using System;

/// <summary>
/// How many video ads the player saw on one server day (yyyy-MM-dd).
/// </summary>
[Serializable]
public class ViewAdShowRecord
{
    public string Date;
    public int Count;
}

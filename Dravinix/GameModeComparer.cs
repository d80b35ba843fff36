using System.Collections.Generic;
using Dravinix;

/// <summary>
/// Compares game modes as numbers, so dictionaries keyed by them do not box.
/// </summary>
public class GameModeComparer : IEqualityComparer<GameMode>
{
    public bool Equals(GameMode x, GameMode y)
    {
        return x == y;
    }

    public int GetHashCode(GameMode obj)
    {
        return (int)obj;
    }
}

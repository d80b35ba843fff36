using System.Collections.Generic;
using Dravinix;

public class GameModeComparer : IEqualityComparer<GameMode>
{
}

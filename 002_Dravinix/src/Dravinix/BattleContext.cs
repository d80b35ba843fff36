using UnityEngine;

namespace Dravinix
{
    public static class BattleContext
    {
    }
}

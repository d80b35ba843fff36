using UnityEngine;

namespace Dravinix
{
    public class BattleManager : MonoSingleton<BattleManager>
    {
    }
}

using UnityEngine;

namespace Dravinix
{
    public class PlaneArrangementInfo
    {
    }
}

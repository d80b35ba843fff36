using UnityEngine;

namespace Dravinix
{
    public class WatchFightCameraUtil : MonoBehaviour
    {
    }
}

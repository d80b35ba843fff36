/*
 * Declares an empty Unity component class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dravinix
{
    public class AirportCamera : MonoBehaviour
    {

    }
}

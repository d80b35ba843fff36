/*
 * Component ordered to run before all other scripts; OnDestroy does nothing.
 */
using UnityEngine;

[DefaultExecutionOrder(int.MinValue)]
public class AppDebug : MonoBehaviour
{
    void OnDestroy()
    {

    }
}

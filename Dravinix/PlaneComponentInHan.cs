/*
 * An empty MonoBehaviour: adding it gives an object no behavior, only its type.
 */
using UnityEngine;

public class PlaneComponentInHan : MonoBehaviour
{
}

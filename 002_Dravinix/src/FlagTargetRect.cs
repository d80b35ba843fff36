using UnityEngine;

public class FlagTargetRect : MonoBehaviour
{
}

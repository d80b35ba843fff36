using UnityEngine;

public class LockRectMove : MonoBehaviour
{
}

using UnityEngine;

public class AutoFly : MonoBehaviour
{
}

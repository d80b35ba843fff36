using UnityEngine;

public class MissileArrow : MonoBehaviour
{
}

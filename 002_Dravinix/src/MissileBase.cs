using UnityEngine;

public abstract class MissileBase : MonoBehaviour
{
}

using UnityEngine;

public abstract class Arrow : MonoBehaviour
{
}

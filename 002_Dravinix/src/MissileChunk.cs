using UnityEngine;

public class MissileChunk : MonoBehaviour
{
}

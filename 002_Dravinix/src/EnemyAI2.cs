using UnityEngine;

public class EnemyAI2 : MonoBehaviour
{
}

using UnityEngine;

public static class EnemyAIUtil
{
}

using UnityEngine;

public class PlaneSmokeControl : MonoBehaviour
{
}

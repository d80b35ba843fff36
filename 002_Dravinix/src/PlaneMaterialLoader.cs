using UnityEngine;

public class PlaneMaterialLoader : MonoBehaviour
{
}

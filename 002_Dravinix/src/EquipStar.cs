using UnityEngine;

public class EquipStar : MonoBehaviour
{
}

using UnityEngine;

public class UnitManager : MonoBehaviour
{
}

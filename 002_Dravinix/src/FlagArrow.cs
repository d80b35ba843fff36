using UnityEngine;

public class FlagArrow : MonoBehaviour
{
}

using UnityEngine;

public class DecoyOne : MonoBehaviour
{
}

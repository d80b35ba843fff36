using UnityEngine;

public class GlobalFogControl : MonoBehaviour
{
}

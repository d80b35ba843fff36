// Stand-in for NGUI's UIButton: marks a clickable widget.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}

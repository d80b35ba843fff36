// Stand-in for NGUI's UISpriteAnimation: a sprite frame animation, switched on and off through enabled.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}

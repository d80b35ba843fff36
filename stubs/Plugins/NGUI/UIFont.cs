// Stand-in for NGUI's UIFont: a font asset backed by a dynamic Unity font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public Font dynamicFont;
}

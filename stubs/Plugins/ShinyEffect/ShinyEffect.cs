// Stand-in for the UI effect component ShinyEffect: the settings of a shine that sweeps across a UI graphic (drawn by its shader, not here).
using UnityEngine;

public class ShinyEffect : MonoBehaviour
{
    public float location;
    public float width;
    public float softness;
    public float brightness;
    public float rotation;
    public float highlight;
}

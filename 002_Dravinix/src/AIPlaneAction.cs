using UnityEngine;
using Dravinix;

public class AIPlaneAction : PlaneActionBase
{
}

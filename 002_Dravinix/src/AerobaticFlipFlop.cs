using UnityEngine;

public class AerobaticFlipFlop
{
}

using UnityEngine;

public class AerobaticClimbout
{
}

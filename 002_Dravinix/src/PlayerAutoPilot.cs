using UnityEngine;

public static class PlayerAutoPilot
{
}

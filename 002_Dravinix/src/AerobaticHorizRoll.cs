using UnityEngine;

public class AerobaticHorizRoll
{
}

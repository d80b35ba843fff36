using UnityEngine;

public static class FlightAcceleration
{
}

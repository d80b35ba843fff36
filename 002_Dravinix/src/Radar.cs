using UnityEngine;

public class Radar : MonoSingleton<Radar>
{
}

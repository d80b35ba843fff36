using UnityEngine;

public class LocalTrace
{
}

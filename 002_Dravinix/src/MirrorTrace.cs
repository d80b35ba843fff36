using UnityEngine;

public class MirrorTrace
{
}

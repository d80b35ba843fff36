using UnityEngine;

/// <summary>
/// Black smoke of a badly hit plane: stays on the plane's model while it has one.
/// </summary>
public class PlaneSmokeControl : MonoBehaviour
{
    public Transform target;

    public Transform Target
    {
        get { return target; }
        set { target = value; }
    }

    private void LateUpdate()
    {
        if (target != null)
            transform.position = target.position;
    }
}

// Stand-in for NGUI's SpringPanel: springs a panel to a target position, moving its clip offset along, then reports the end and its direction.
// Compiled with the game: the end is reported with the game's own SpringPanelDirection (UIScrollView, which springs through it, comes along).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished(SpringPanelDirection direction);

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;
    SpringPanelDirection mDirection;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        Vector3 move = pos - go.transform.localPosition;
        sp.mDirection = Mathf.Abs(move.y) >= Mathf.Abs(move.x)
            ? (move.y > 0 ? SpringPanelDirection.Up : SpringPanelDirection.Down)
            : (move.x > 0 ? SpringPanelDirection.Right : SpringPanelDirection.Left);
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished(mDirection);
    }
}

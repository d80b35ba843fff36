/*
 * Fades a CanvasGroup by writing the z of each tweened vector to its alpha; defaults give a
 * 0.2-second fade-in.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class PageAlphaTweener : DoTweenPageTweener
{
    private CanvasGroup _canvasGroup;

    private void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    protected override void UpdateValue(Vector3 newValue)
    {
        // Only z is read, so x and y of From and To have no effect.
        _canvasGroup.alpha = newValue.z;
    }


    public void Reset()
    {
        From = new Vector3(0, 0, 0);
        To = new Vector3(1, 1, 1);

        Delay = 0;
        Duration = 0.2f;
    }
}

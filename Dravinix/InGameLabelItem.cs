using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the in-game info feed: fades its text in, holds it, then fades out and is free
/// again.
/// </summary>
public class InGameLabelItem : MonoBehaviour
{
    public Text Label;
    public CanvasGroup CanvasGroup;

    /// <summary>
    /// True while the line is on screen.
    /// </summary>
    public bool VisibleHint { get; private set; }

    public void ShowText(float fadeInTime, float fadeOutTime, float showTime, string text)
    {
        StopAllCoroutines();
        Label.text = text;
        VisibleHint = true;
        StartCoroutine(Show(fadeInTime, fadeOutTime, showTime));
    }

    private IEnumerator Show(float fadeInTime, float fadeOutTime, float showTime)
    {
        yield return Fade(0f, 1f, fadeInTime);
        yield return new WaitForSeconds(showTime);
        yield return Fade(1f, 0f, fadeOutTime);
        VisibleHint = false;
    }

    private IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            CanvasGroup.alpha = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        CanvasGroup.alpha = to;
    }
}

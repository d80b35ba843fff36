/*
 * Animates a two-part ring overlay in response to "ShowDfmRing" and "UnShowDfmRing" broadcasts.
 * Showing resets both textures to double size and zero alpha. Over 0.3 s it fades them in while
 * shrinking them toward normal size. It then drains the inner ring's fill over the rest of the
 * player plane's DFMFollowTime and finally dismisses itself. Dismissing fades both out over at
 * most 0.2 s while they grow, then disables them. Each transition stops whatever coroutine is
 * running first, so the show and dismiss animations never run together.
 */
using UnityEngine;
using System.Collections;

public class DfmGuiControl : MonoBehaviour
{
    public UITexture dfmInTexture;
    public UITexture dfmOutTexture;

    void Start ()
    {
        Messenger.AddListener("ShowDfmRing", ShowAll);
        Messenger.AddListener("UnShowDfmRing", DismissAll);
    }
	
	void OnDestroy()
	{
		// Unsubscribing stops the Messenger from calling methods on a destroyed component.
		Messenger.RemoveListener("ShowDfmRing", ShowAll);
		Messenger.RemoveListener("UnShowDfmRing", DismissAll);
	}

    private void DismissAll()
    {
        StopAllCoroutines();
        // Started by name, so StopAllCoroutines can also stop it.
        StartCoroutine("Dismiss");
    }

    private IEnumerator Dismiss()
    {
        float alpha = dfmInTexture.alpha;
        float fadeOutTime = 0.2f;
        float time = Time.time;
        // The fade ends when alpha reaches 0 or 0.2 s have passed, whichever comes first. Starting
        // from alpha 1, both happen at about the same time.
        while (alpha > 0f && Time.time - time < fadeOutTime)
        {
            alpha -= Time.deltaTime / fadeOutTime;
            alpha = Mathf.Clamp01(alpha);
            dfmInTexture.alpha = alpha;
            dfmOutTexture.alpha = alpha;
            // Scale grows by 1 per second, so the rings gain roughly 0.2 in scale during a full
            // fade.
            dfmInTexture.transform.localScale += Vector3.one * Time.deltaTime;
            dfmOutTexture.transform.localScale += Vector3.one * Time.deltaTime;
            yield return null;
        }
        // Both textures are disabled even if the time limit ended the loop before alpha reached 0.
        dfmInTexture.enabled = false;
        dfmOutTexture.enabled = false;
    }

    void ShowAll()
    {
        // Every show restarts from the same state, at double scale, invisible and with a full
        // inner ring, even if a previous animation was cut short.
        dfmInTexture.transform.localScale = 2 * Vector3.one;
        dfmOutTexture.transform.localScale = 2 * Vector3.one;
        dfmInTexture.alpha = 0f;
        dfmOutTexture.alpha = 0f;
        dfmInTexture.fillAmount = 1f;
        dfmInTexture.enabled = true;
        dfmOutTexture.enabled = true;
        StopAllCoroutines();
        StartCoroutine("Show");
    }

    private IEnumerator Show()
    {
        float alpha = 0f;
        float time = Time.time;
        float fakeInTime = 0.3f;

        ExecuteOrder executeOrder = GameInfo.inst.Player.GetComponent<ExecuteOrder>();
        // The fade-in time is subtracted so the whole effect lasts DFMFollowTime: with 3 s, the
        // drain runs for 2.7 s. If DFMFollowTime is 0.3 or less, the drain loop is skipped and the
        // rings are dismissed right after the fade-in.
        float duringTime = executeOrder.playerPlaneAction.PlaneProperty.DFMFollowTime - fakeInTime;
        float scale = 2f;

        while (alpha < 1f && Time.time - time < fakeInTime)
        {
            alpha += Time.deltaTime / fakeInTime;
            alpha = Mathf.Clamp01(alpha);
            dfmInTexture.alpha = alpha;
            dfmOutTexture.alpha = alpha;
            float lerpVal = (Time.time - time) / fakeInTime;
            // Lerping from the current scale with a growing fraction eases the rings from 2 toward
            // 1, moving faster near the end.
            scale = Mathf.Lerp(scale, 1, lerpVal);

            dfmInTexture.transform.localScale = scale * Vector3.one;
            dfmOutTexture.transform.localScale = scale * Vector3.one;

            yield return null;
        }

        dfmInTexture.alpha = 1;
        dfmOutTexture.alpha = 1;

        float passTime = 0f;
        while (passTime < duringTime)
        {
            passTime += Time.deltaTime;
            passTime = Mathf.Clamp(passTime, 0, duringTime);
            // The fill falls linearly from 1 to 0: with 2.7 s to drain, 0.9 s in gives
            // (2.7-0.9)/2.7 ≈ 0.67.
            UpdateDfmIn((duringTime - passTime) / duringTime);
            yield return null;
        }

        // DismissAll stops this coroutine and starts the fade-out.
        DismissAll();
    }

    private void UpdateDfmIn(float val)
    {
        dfmInTexture.fillAmount = val;
    }
}

/*
 * Drives a ring of UI sprites over a backing texture from four Messenger events: show, early
 * dismiss, start blinking and stop blinking. ShowAll makes everything visible and starts the
 * UnShow coroutine. UnShow hides the sprites one by one, from the last index down, over the
 * player's DFMFollowTime, then fades the backing out. DismissAll only sets a flag that makes
 * UnShow skip its remaining waits. The blink and the countdown change the alpha of the same
 * widgets, so each entry point first stops the blink, which restores full alpha.
 */
using UnityEngine;

public class DfmTest : MonoBehaviour {
    public UISprite[] childs;
    public UITexture back;
    /// <summary>
    /// Set by DismissAll and cleared by ShowAll; while true, UnShow hides every remaining sprite in
    /// the same frame without waiting.
    /// </summary>
    bool immidialyDismiss;
    /// <summary>
    /// Stops a second Flicker_Real from starting, and lets StopFlicker skip its work when nothing
    /// is blinking.
    /// </summary>
    bool isFlicker;
    void Start() {
        Messenger.AddListener("ShowDfmRing", ShowAll);
        Messenger.AddListener("UnShowDfmRing", DismissAll);
        Messenger.AddListener("FlickerDfmRing", Flicker);
        Messenger.AddListener("StopFlickerDfmRing", StopFlicker);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ShowDfmRing", ShowAll);
        Messenger.RemoveListener("UnShowDfmRing", DismissAll);
        Messenger.RemoveListener("FlickerDfmRing", Flicker);
        Messenger.RemoveListener("StopFlickerDfmRing", StopFlicker);
    }

    void ShowAll() {
        StopFlicker();
        if (GameInfo.inst.Player == null) {
            return;
        }
        immidialyDismiss = false;
        // Stops a countdown that is already running, found by name, so a repeated show restarts
        // the timing instead of running two countdowns.
        StopCoroutine("UnShow");
        back.gameObject.SetActive(true);
        back.alpha = 1f;
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].gameObject.SetActive(true);
        }
        StartCoroutine("UnShow");
    }
    System.Collections.IEnumerator UnShow() {
        StopFlicker();
        ExecuteOrder orderComponent = GameInfo.inst.Player.GetComponent<ExecuteOrder>();
        float needTime = orderComponent.playerPlaneAction.PlaneProperty.DFMFollowTime; //预计消失时间为玩家的导弹预警时间
        // Example: with a DFMFollowTime of 3 and 6 sprites, each sprite stays visible 0.5 s longer
        // than the one hidden before it.
        float time = needTime / childs.Length;  //平均每一个消失的时间
        for (int i = childs.Length - 1; i >= 0; i--) {
            if (GameInfo.inst.Player != null && !immidialyDismiss)
            {
                yield return new WaitForSeconds(time);
            }
            childs[i].gameObject.SetActive(false);
        }


        float fadeTime = 0;
        while (back.alpha > 0f)
        {
            back.alpha = Mathf.Lerp(1f, 0f, fadeTime);
            // fadeTime grows by twice the frame time, so the alpha goes from 1 to 0 in about half
            // a second.
            fadeTime += Time.deltaTime*2;   //乘以缩放倍数
            yield return null;
        }
        back.gameObject.SetActive(false);
    }
    void DismissAll()
    {
        StopFlicker();
        immidialyDismiss = true;    //立即消失信号 coroutine会做相应处理
    }
    void Flicker() {
        if (isFlicker)
        {
            //如果正在flicker,  不执行
            return;
        }
        isFlicker = true;
        StartCoroutine("Flicker_Real");
    }
    System.Collections.IEnumerator Flicker_Real() {
        float alpha = 0f;
        while (true) {
            for (int i = 0; i < childs.Length; i++)
            {
                childs[i].alpha = alpha;
            }
            back.alpha = alpha;
            alpha = 1f - alpha;
            // Alpha alternates between 0 and 1 every 0.7 s, starting invisible, until
            // StopCoroutine ends the loop.
            yield return new WaitForSeconds(0.7f);
        }
    }
    void StopFlicker() {
        if (!isFlicker)
        {
            //如果没有flicker 不执行
            return;
        }
        StopCoroutine("Flicker_Real");
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].alpha = 1f;
        }
        back.alpha = 1f;
        isFlicker = false;
    }
}

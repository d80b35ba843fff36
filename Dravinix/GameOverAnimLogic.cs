/*
 * Shows a game-over hint banner whose text and color live in a bindable context attached to an
 * NGUI view, and animates it in and out with tweens. Init localizes the text, sets the color and
 * brings the banner in, while a tap on the view reaches Bring(false) through the context to
 * dismiss it. Both directions run as coroutines timed in real seconds, and isShow records whether
 * a full bring-in with movement has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;
using MyDebug;

public class GameOverAnimeLogicContext : Context
{
    private readonly Property<string> _privateHintProperty = new Property<string>();
    public Property<string> HintProperty { get { return _privateHintProperty; } }
    public string Hint
    {
        get { return HintProperty.GetValue(); }
        set { HintProperty.SetValue(value); }
    }

    private readonly Property<Color> _privateHintColorProperty = new Property<Color>();
    public Property<Color> HintColorProperty { get { return _privateHintColorProperty; } }
    public Color HintColor
    {
        get { return HintColorProperty.GetValue(); }
        set { HintColorProperty.SetValue(value); }
    }

    /// <summary>
    /// Routes a tap on the bound view to the singleton's dismissal path.
    /// </summary>
    public void OnTap()
    {
        MonoSingleton<GameOverAnimLogic>.inst.Bring(false);
    }
}

public class GameOverAnimLogic : MonoSingleton<GameOverAnimLogic>
{
    UIPlayTween playTween;
    public UIPlayTween labelTween;
    public UIPlayTween spriteTween;

    public NguiRootContext View;

    public GameOverAnimeLogicContext Context;
    public bool isShow = false;

    void Awake()
    {
        // The context is created and bound in Awake so that Init, called later, writes into
        // properties the view already watches.
        Context = new GameOverAnimeLogicContext();
        View.SetContext(Context);
    }

    // Use this for initialization
    void Start()
    {
        playTween = GetComponent<UIPlayTween>();
    }

    public void Init(string text, Color color, bool needMove = true)
    {
        // The text argument is a language key, and the banner shows its localized value.
        Context.Hint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(text);
        Context.HintColor = color;
        Bring(true, needMove);
    }

    public void Bring(bool bringIn, bool needMove = true)
    {
        StartCoroutine(Bring_ienum(bringIn, needMove));
    }

    IEnumerator Bring_ienum(bool bringIn, bool needMove)
    {
        // A bring-in is ignored once isShow is set, while a bring-out runs in any state.
        if (bringIn && !isShow)
        {
            playTween.tweenGroup = 0;
            playTween.Play(true);
            if (needMove)
            {
                yield return StartCoroutine(YieldTime(2));
                labelTween.Play(true);
                spriteTween.Play(true);
                yield return StartCoroutine(YieldTime(1));
                isShow = true;
            }
            else
            {
                // Without movement the banner stays for two seconds, then tween group 0 plays in
                // reverse to hide it, leaving isShow false.
                yield return StartCoroutine(YieldTime(2));
                playTween.Play(false);
                isShow = false;
            }

        }
        else if (!bringIn)
        {
            // Cancels pending bring-in waits so a late isShow = true or reverse play cannot follow
            // the dismissal.
            StopAllCoroutines();
            isShow = false;
            playTween.tweenGroup = 1;
            playTween.Play(true);
        }
    }

    IEnumerator YieldTime(float needTime)
    {
        // Real time ignores Time.timeScale, so these waits still end while the game is paused.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < needTime)
        {
            yield return null;
        }
    }

    public override void Release()
    {

    }
}

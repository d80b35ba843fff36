/*
 * Runs the in-game pause page. When the page is brought in, it mutes in-game audio, shows the main
 * pause view and pauses time; dismissing it reverses each of these steps. It builds a
 * PausePanelContext, binds it to the view and hands it the three tweens, so the context's button
 * handlers can switch between the pause, help and setting views. Broadcast messages close the
 * calibrate page after recalibration and close this page on game over.
 */
using System.Collections;
using UnityEngine;

public class PausePanel : BasePage
{
    public PausePanelContext Context;
    public UIPlayTween pauseTween;
    public UIPlayTween helpTween;
    public UIPlayTween settingTween;
    /// <summary>
    /// True between OnBringIn and OnDismiss, so GameOver closes the page only while it is showing.
    /// </summary>
    private bool isBringIn;

    #region Lock Screen Rotation

    /// <summary>
    /// Autorotate values saved before landscape rotation is forced on, so they can be put back
    /// afterwards.
    /// </summary>
    private bool preAutorotateToLandscapeLeft;
    private bool preAautorotateToLandscapeRight;
    /// <summary>
    /// Guards the restore, so saved values are written back only after a store.
    /// </summary>
    private bool storedAutorotate;

    #endregion

    void Awake()
    {
        Messenger.AddListener("Recalibrate", RecalibateOver);
        Messenger.AddListener("GameOver", GameOver);
      
        // The context is built and bound first, and the tween references are copied into it before
        // RefreshSetting fills the bound properties from the user profile.
        Context = new PausePanelContext();

        View.SetContext(Context);

        Context.helpTween = helpTween;
        Context.pauseTween = pauseTween;
        Context.settingTween = settingTween;
        Context.RefreshSetting();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("Recalibrate", RecalibateOver);
        Messenger.RemoveListener("GameOver", GameOver);
    }

    void RecalibateOver()
    {
        MonoSingleton<PageController>.inst.ShowCalibratePage(false);
    }

    public override void OnCreate(Hashtable param)
    {
        
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);

        // Sends false to mute in-game audio while paused; OnDismiss sends true to turn it back on.
        Messenger<bool>.Broadcast("TurnInGameAudio", false);
      
        Context.SetSubPage(PausePanelContext.SubPage.Pause);
        isBringIn = true;
        // Plays the pause view forward and the help and setting views backward, so only the main
        // pause view shows, whichever subpage was open last.
        pauseTween.Play(true);
        helpTween.Play(false);
        settingTween.Play(false);

        // Pausing and resuming share this flag, so with IgnorePauseMode set, time keeps running
        // and is never resumed on dismiss.
        if (!MonoSingleton<BeforeGameInfo>.inst.IgnorePauseMode)
        {
            TimeEx.PauseTime();
        }
    }

    public override void OnDismiss(Hashtable param)
    {
        base.OnDismiss(param);

        Context.SetSubPage(PausePanelContext.SubPage.None);
        Messenger<bool>.Broadcast("TurnInGameAudio", true);
        isBringIn = false;

        if (!MonoSingleton<BeforeGameInfo>.inst.IgnorePauseMode)
        {
            TimeEx.ResumeTime();
        }
    }

    void GameOver()
    {
        if (isBringIn)
        {
            MonoSingleton<PageController>.inst.ShowPausePage(false);
        }
    }

    #region Lock Screen Rotation
    void StoreScreenAutorotate()
    {
        storedAutorotate = true;
        preAutorotateToLandscapeLeft = Screen.autorotateToLandscapeLeft;
        preAautorotateToLandscapeRight = Screen.autorotateToLandscapeRight;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
    }

    void RetrieveScreenAutorotate()
    {
        if (storedAutorotate)
        {
            Screen.autorotateToLandscapeLeft = preAutorotateToLandscapeLeft;
            Screen.autorotateToLandscapeRight = preAautorotateToLandscapeRight;
            storedAutorotate = false;
        }
    }
    #endregion
}

/*
 * Bindable state and click handlers of the settings list. Each value is an EZData Property behind
 * a [Binding] wrapper, and the sound and music setters also write a localized "On" or "Off" status
 * string, so the label follows the flag. The click handlers toggle values held by
 * LocalSettingManager and copy the result back, open other popup pages, or run the account check.
 * That check may first authenticate with the social service and then call itself again.
 */
using EZData;
using GameFramework;

public class SettingModel : Context
{
    private readonly Property<string> _privateAccountTextProperty = new Property<string>();
    private readonly Property<bool> _privateMusicOnProperty = new Property<bool>();
    private readonly Property<bool> _privateSoundOnProperty = new Property<bool>();
    private readonly Property<string> _privateMusicStatusProperty = new Property<string>();
    private readonly Property<string> _privateSoundStatusProperty = new Property<string>();
    private readonly Property<string> _privateLanguageProperty = new Property<string>();
    private readonly Property<bool> _privateAccountVisibleProperty = new Property<bool>();
    private readonly Property<bool> _privateCreditVisibleProperty = new Property<bool>();
    /// <summary>
    /// 账号
    /// </summary>
    public Property<string> AccountTextProperty
    {
        get
        {
            return _privateAccountTextProperty;
        }
    }

    [Binding]
    public string AccountText
    {
        get
        {
            return AccountTextProperty.GetValue();
        }
        set
        {
            AccountTextProperty.SetValue(value);
        }
    }
    /// <summary>
    /// 背景音乐
    /// </summary>
    public Property<bool> MusicOnProperty
    {
        get
        {
            return _privateMusicOnProperty;
        }
    }

    [Binding]
    public bool MusicOn
    {
        get
        {
            return MusicOnProperty.GetValue();
        }
        set
        {
            MusicOnProperty.SetValue(value);

            // Only this wrapper keeps MusicStatus in step; writing MusicOnProperty directly leaves
            // the old status text in place.
            MusicStatus = value ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("On") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Off");
        }
    }
    /// <summary>
    /// 声效
    /// </summary>
    public Property<bool> SoundOnProperty
    {
        get
        {
            return _privateSoundOnProperty;
        }
    }

    [Binding]
    public bool SoundOn
    {
        get
        {
            return SoundOnProperty.GetValue();
        }
        set
        {
            SoundOnProperty.SetValue(value);

            // Same pairing as MusicOn: SoundStatus is refreshed only through this setter.
            SoundStatus = value ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("On") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Off");
        }
    }
    public Property<string> MusicStatusProperty
    {
        get
        {
            return _privateMusicStatusProperty;
        }
    }

    [Binding]
    public string MusicStatus
    {
        get
        {
            return MusicStatusProperty.GetValue();
        }
        set
        {
            MusicStatusProperty.SetValue(value);
        }
    }
    public Property<string> SoundStatusProperty
    {
        get
        {
            return _privateSoundStatusProperty;
        }
    }

    [Binding]
    public string SoundStatus
    {
        get
        {
            return SoundStatusProperty.GetValue();
        }
        set
        {
            SoundStatusProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 语言
    /// </summary>
    public Property<string> LanguageProperty
    {
        get
        {
            return _privateLanguageProperty;
        }
    }

    [Binding]
    public string Language
    {
        get
        {
            return LanguageProperty.GetValue();
        }
        set
        {
            LanguageProperty.SetValue(value);
        }
    }
    /// <summary>
    /// 账号是否可以点击
    /// </summary>
    public Property<bool> AccountVisibleProperty
    {
        get
        {
            return _privateAccountVisibleProperty;
        }
    }

    [Binding]
    public bool AccountVisible
    {
        get
        {
            return AccountVisibleProperty.GetValue();
        }
        set
        {
            AccountVisibleProperty.SetValue(value);
        }
    }
    /// <summary>
    /// 供应商是否可以点击
    /// </summary>
    public Property<bool> CreditVisibleProperty
    {
        get
        {
            return _privateCreditVisibleProperty;
        }
    }

    [Binding]
    public bool CreditVisible
    {
        get
        {
            return CreditVisibleProperty.GetValue();
        }
        set
        {
            CreditVisibleProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Declared apart from the other fields but used the same way. SettingPageLogic hides this row
    /// together with CreditVisible when SeparateChineseVersion is set.
    /// </summary>
    private readonly Property<bool> _privateLanguageVisibleProperty = new Property<bool>();
    public Property<bool> LanguageVisibleProperty
    {
        get
        {
            return _privateLanguageVisibleProperty;
        }
    }

    [Binding]
    public bool LanguageVisible
    {
        get
        {
            return LanguageVisibleProperty.GetValue();
        }
        set
        {
            LanguageVisibleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// LocalSettingManager holds the real setting. It is flipped there first and then read back, so
    /// the model shows whatever the manager stored, and the setter refreshes SoundStatus.
    /// </summary>
    public void ClickSound()
    {
        MonoSingleton<LocalSettingManager>.inst.SoundOn = !MonoSingleton<LocalSettingManager>.inst.SoundOn;
        SoundOn = MonoSingleton<LocalSettingManager>.inst.SoundOn;
    }

    /// <summary>
    /// Same toggle-then-read-back order as ClickSound, applied to music.
    /// </summary>
    public void ClickMusic()
    {
        MonoSingleton<LocalSettingManager>.inst.MusicOn = !MonoSingleton<LocalSettingManager>.inst.MusicOn;
        MusicOn = MonoSingleton<LocalSettingManager>.inst.MusicOn;
    }

    public void ClickLanguage()
    {
        // Reopens SettingPage at sub page 1, inner page 2. SettingNewsControllerPage shows a back
        // button for any inner page other than 1.
        MonoSingleton<PageController>.inst.ShowPopPage("SettingPage", iTween.Hash("SubPage", 1, "SubInnerPage", 2));
    }

    public void ClickTutorial()
    {
        TutorialMgr.Inst.LearnHowToFight();
    }

    /// <summary>
    /// Thin entry point for the view. The work is done in CheckAccount, which the authentication
    /// callback also calls.
    /// </summary>
    public void ClickAccount()
    {
        CheckAccount();
    }

    /// <summary>
    /// When the social service is authenticated, a user id that differs from the profile's
    /// SocialUserId is sent to the server as a "CheckAccount" request, and a matching id only shows
    /// the already-bound dialog. When it is not authenticated, authentication runs first.
    /// </summary>
    private void CheckAccount()
    {
        if (Singleton<SocialManager>.inst.Authed())
        {
            if(Singleton<SocialManager>.inst.GetUserId() != UserProfile.inst.SocialUserId)
            {
                MonoSingleton<Client>.inst.Request("CheckAccount", new object[] { Singleton<SocialManager>.inst.GetUserId() });
            }
            else
            {
                ConfirmDialogPage.Show("Info", "AccountHasBinding", "OK", null, false);
            }
            
        }
        else
        {
            // On success the method calls itself, and because the service now reports
            // authenticated it takes the first branch. On failure, App Store builds get their own
            // message and every other platform gets a generic error.
            Singleton<SocialManager>.inst.Authenticate((bool success, string result) => {
                if (success)
                {
                    CheckAccount();
                }
                else
                {
                    if(MonoSingleton<GameConfigManager>.inst.Config.currentPlatform == Platform.appstore)
                    {
                        ConfirmDialogPage.Show("LoginFailed", "AppStoreLoginInfo", "OK", null, false);
                    }
                    else
                    {
                        ConfirmDialogPage.Show("Error", "LoginFailed", "OK", null, false);
                    }
                }
            });
        }
    }

    public void ClickCredits()
    {
        MonoSingleton<PageController>.inst.ShowPopPage("CreditPage");
    }
}

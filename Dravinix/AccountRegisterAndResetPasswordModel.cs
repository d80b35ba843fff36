/*
 * Drives a two-step phone-number flow that either registers an account (pageType 1) or resets a
 * password (any other pageType), and holds the bound values the page shows. Step 1 checks the
 * number and requests an SMS code. Step 2 checks the code and password and submits them through
 * UserManager. Each request shows a blocking MaskPage that its completion callback hides.
 * Registration chains sign-up, a password update and, outside level 1, user binding. A successful
 * send sets SMSCodeResendTime to 60, and the owning page counts it down once a second.
 */
using CYBEVIO;
using LeanCloud;
using EZData;
using UnityEngine;

public class AccountRegisterAndResetPasswordModel : Context {
    /// <summary>
    /// 1 selects registration and any other value selects password reset; fromPageType is handed
    /// back to AccountLoginPage as its "type" whenever this flow returns there.
    /// </summary>
    public int pageType = 1;
    public int fromPageType = 1;
    /// <summary>
    /// The owning page; it is hidden on a successful sign-up or reset, and on close outside level
    /// 1.
    /// </summary>
    private BasePage View;
    /// <summary>
    /// Number the last code request was made for; ClickRight compares against it so that returning
    /// to step 1 and going forward again with the same number does not send a second SMS.
    /// </summary>
    public string LastPhoneNumber;
    public AccountRegisterAndResetPasswordModel(
        BasePage view
    ) {
        View = view;
    }
    /// <summary>
    /// Each value is a Property object the bound view reads, with a plain wrapper property that
    /// goes through GetValue and SetValue.
    /// </summary>
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty { 
        get{ return _privateTitleProperty;} 
    }

    public string Title {
        get{ return TitleProperty.GetValue(); }
        set{ TitleProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateBackButtonVisibleProperty = new Property<bool>();
    public Property<bool> BackButtonVisibleProperty { 
        get{ return _privateBackButtonVisibleProperty;} 
    }

    public bool BackButtonVisible {
        get{ return BackButtonVisibleProperty.GetValue(); }
        set{ BackButtonVisibleProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePhoneNumberProperty = new Property<string>();
    public Property<string> PhoneNumberProperty { 
        get{ return _privatePhoneNumberProperty;} 
    }

    public string PhoneNumber {
        get{ return PhoneNumberProperty.GetValue(); }
        set{ PhoneNumberProperty.SetValue(value); }
    }

    private readonly Property<string> _privateSMSCodeProperty = new Property<string>();
    public Property<string> SMSCodeProperty { 
        get{ return _privateSMSCodeProperty;} 
    }

    public string SMSCode {
        get{ return SMSCodeProperty.GetValue(); }
        set{ SMSCodeProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePasswordProperty = new Property<string>();
    public Property<string> PasswordProperty { 
        get{ return _privatePasswordProperty;} 
    }

    public string Password {
        get{ return PasswordProperty.GetValue(); }
        set{ PasswordProperty.SetValue(value); }
    }

    /// <summary>
    /// Seconds left before another code may be requested; 0 or less allows a request. It is a plain
    /// int, so the view only sees it through ResendText.
    /// </summary>
    public int SMSCodeResendTime { get; set; }

    /// <summary>
    /// 1 is phone entry and 2 is code and password entry; ClickBack, ClickRight and ToStep2 switch
    /// on it.
    /// </summary>
    private readonly Property<int> _privateStepProperty = new Property<int>();
    public Property<int> StepProperty { 
        get{ return _privateStepProperty;} 
    }

    public int Step {
        get{ return StepProperty.GetValue(); }
        set{ StepProperty.SetValue(value); }
    }

    private readonly Property<string> _privateResendTextProperty = new Property<string>();
    public Property<string> ResendTextProperty { 
        get{ return _privateResendTextProperty;} 
    }

    public string ResendText {
        get{ return ResendTextProperty.GetValue(); }
        set{ ResendTextProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLeftButtonTextProperty = new Property<string>();
    public Property<string> LeftButtonTextProperty { 
        get{ return _privateLeftButtonTextProperty;} 
    }

    public string LeftButtonText {
        get{ return LeftButtonTextProperty.GetValue(); }
        set{ LeftButtonTextProperty.SetValue(value); }
    }

    private readonly Property<string> _privateRightButtonTextProperty = new Property<string>();
    public Property<string> RightButtonTextProperty { 
        get{ return _privateRightButtonTextProperty;} 
    }

    public string RightButtonText {
        get{ return RightButtonTextProperty.GetValue(); }
        set{ RightButtonTextProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateAgreeProtocolProperty = new Property<bool>();
    public Property<bool> AgreeProtocolProperty { 
        get{ return _privateAgreeProtocolProperty;} 
    }

    public bool AgreeProtocol {
        get{ return AgreeProtocolProperty.GetValue(); }
        set{ AgreeProtocolProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateProtocolVisibleProperty = new Property<bool>();
    public Property<bool> ProtocolVisibleProperty { 
        get{ return _privateProtocolVisibleProperty;} 
    }

    public bool ProtocolVisible {
        get{ return ProtocolVisibleProperty.GetValue(); }
        set{ ProtocolVisibleProperty.SetValue(value); }
    }

    /// <summary>
    /// In step 1 this leaves the flow for the login page; in step 2 it only returns to step 1 and
    /// restores the step-1 button labels.
    /// </summary>
    public void ClickBack() {
        if ( Step == 1 ) {
            View.Hide();
            MonoSingleton<PageController>.inst.ShowPopPage("AccountLoginPage" , iTween.Hash( "type" , fromPageType , "block" , LevelManager.IsInLevel1() ) );
        } else if ( Step == 2 ) {
            Step = 1;
            LeftButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Back");
            RightButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NextStep");
        }
    }

    public void ClickRight() {
        // The agreement check comes before the step check, so it blocks both steps of registration
        // but never a reset.
        if ( pageType == 1 && !AgreeProtocol ) {
            ConfirmDialogPage.Show("Info" , "ReadAndAgreeProtocol" , "OK" , null );
            return;
        }
        if ( Step == 1 ) {
            // An empty number is ignored without any message.
            if ( string.IsNullOrEmpty( PhoneNumber ) ) {
                return;
            }
            if ( !Utils.IsPhoneNumber( PhoneNumber ) ) {
                ConfirmDialogPage.Show("Error" , "IncorrectPhoneNumber" , "OK" ,
                    delegate {
                        PhoneNumber = string.Empty;
                    }
                );
                return;
            }
            // Example: the user sends a code, goes back at 42 seconds left and presses next with
            // the same number; step 2 opens showing 42 and no new SMS is sent.
            if ( LastPhoneNumber == PhoneNumber && SMSCodeResendTime > 0 ) {
                ToStep2();
            } else {
                LastPhoneNumber = PhoneNumber;
                // The mask blocks input until SendSMSCodeCompleted hides it.
                MonoSingleton<PageController>.inst.ShowPopPage("MaskPage" , UIDataUtils.Hash("depth" , 1000 , "block" , true ) );
                if ( pageType == 1 ) {
                    UserManager.inst.RequestSMSCodeForRegister( PhoneNumber , SendSMSCodeCompleted );
                } else {
                    UserManager.inst.RequestPasswordResetBySMSCode( PhoneNumber , SendSMSCodeCompleted );
                }
            }
        } else if ( Step == 2 ) {
            // The code must be exactly 6 characters: "12345" or "1234567" shows the error and
            // clears the field.
            if ( SMSCode == null || SMSCode.Length != 6 ) {
                ConfirmDialogPage.Show("Error" , "IncorrectSMSCode" , "OK" ,
                    delegate {
                        SMSCode = string.Empty;
                    }
                );
                return;
            }
            // Passwords shorter than 6 characters are rejected and cleared; no other rule is
            // applied.
            if ( string.IsNullOrEmpty( Password ) || Password.Length < 6 ) {
                ConfirmDialogPage.Show("Error" , "IncorrectPassword" , "Ok" ,
                    delegate {
                        Password = string.Empty;
                    }
                );
                return;
            }
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage" , UIDataUtils.Hash("depth" , 1000 , "block" , true ) );
            if ( pageType == 1 ) {
                // Sign-up sends only the number and code; the typed password is applied afterwards
                // in QuikSignUpCompleted.
                UserManager.inst.QuikSignUp( PhoneNumber , SMSCode , QuikSignUpCompleted );
            } else {
                UserManager.inst.ResetPasswordBySMSCode( SMSCode , Password , ResetPasswordCompleted );
            }
        }

    }

    /// <summary>
    /// A request is made only once the countdown has reached 0; otherwise the click only writes a
    /// log line.
    /// </summary>
    public void ClickResend() {
        if ( SMSCodeResendTime <= 0 ) {
            UserManager.inst.RequestSMSCode( PhoneNumber , ResendSMSCodeCompleted );
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage" , UIDataUtils.Hash("depth" , 1000 , "block" , true ) );
        } else {
            Debug.Log("太频繁");
        }
    }


    public void ClickAgreeProtocol() {
        AgreeProtocol = !AgreeProtocol;
    }

    /// <summary>
    /// The resend text uses the current countdown value, so a resumed step 2 shows the seconds
    /// still left rather than a fresh 60.
    /// </summary>
    private void ToStep2() {
        ResendText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SMSCodeLeftTime" , SMSCodeResendTime);
        LeftButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Back");
        RightButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Commit");
        Step = 2;
    }

    /// <summary>
    /// A success starts the 60-second countdown before switching to step 2; a failure stays on step
    /// 1 and shows the server message.
    /// </summary>
    private void SendSMSCodeCompleted( bool success , string txt) {
        MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
        if ( success ) {
            SMSCodeResendTime = 60;
            ToStep2();
        } else {
            Debug.LogError( txt );
            Utils.ShowLeanCloudErrorMsg(txt);
        }
    }

    /// <summary>
    /// Like SendSMSCodeCompleted but stays on step 2 and only refreshes the countdown text.
    /// </summary>
    private void ResendSMSCodeCompleted( bool success , string txt) {
        MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
        if ( success ) {
            SMSCodeResendTime = 60;
            ResendText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SMSCodeLeftTime" , SMSCodeResendTime);
        } else {
            Debug.LogError( txt );
            Utils.ShowLeanCloudErrorMsg(txt);
        }
    }

    /// <summary>
    /// On success the mask is left up for the chained UpdatePassword call, whose callback hides it;
    /// on failure it is hidden here.
    /// </summary>
    private void QuikSignUpCompleted( bool success , string msg) {
        if ( success ) {
            View.Hide();
            // Changes the password stored on UserManager.inst.user to the one the user typed.
            UserManager.inst.UpdatePassword( UserManager.inst.user.password , Password , UpdatePasswordCompleted );
        } else {
            MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
            Debug.LogError( msg );
            Utils.ShowLeanCloudErrorMsg(msg);
        }
    }
    private void UpdatePasswordCompleted(bool success , string msg) {
        MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
        if ( success ) {
            // Inside level 1 the flow ends by reopening the login page; elsewhere the new account
            // is bound using Identifys.UserId.
            if ( LevelManager.IsInLevel1() ) {
                ConfirmDialogPage.Show("Info" , "RegisterSuccess" , "OK" ,
                    delegate {
                        MonoSingleton<PageController>.inst.ShowPopPage("AccountLoginPage" , iTween.Hash( "type" , fromPageType , "block" , LevelManager.IsInLevel1() ) );
                    } ,
                    false , iTween.Hash( "block" , LevelManager.IsInLevel1() ) , false
                );
            } else {
                UserManager.inst.BindingUser( PhoneNumber , Password , Identifys.UserId , BindingUserCompleted );
            }
        } else {
            Debug.LogError( msg );
            // The error dialog offers a retry that repeats the same update with this method as
            // callback again.
            Utils.ShowLeanCloudErrorMsg2( msg ,
                delegate {
                    UserManager.inst.UpdatePassword( UserManager.inst.user.password , Password , UpdatePasswordCompleted );
                });
        }
    }

    private void BindingUserCompleted(bool success , string msg) {
        MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
        if ( success ) {
            ConfirmDialogPage.Show("Info" , "BindingSuccess" , "OK" , null );
        } else {
            Debug.LogError( msg );
            // Retry repeats the same binding call with the same arguments.
            Utils.ShowLeanCloudErrorMsg2( msg ,
                delegate {
                    UserManager.inst.BindingUser( PhoneNumber , Password , Identifys.UserId , BindingUserCompleted );
                });
        }
    }

    private void ResetPasswordCompleted(bool success , string msg) {
        MonoSingleton<PageController>.inst.HidePage("MaskPage" , null );
        if ( success ) {
            // The view is hidden before the dialog, and the dialog's confirm action reopens the
            // login page.
            View.Hide();
            ConfirmDialogPage.Show("Info" , "ResetPasswordSuccess" , "Ok" ,
                delegate {
                    MonoSingleton<PageController>.inst.ShowPopPage("AccountLoginPage" , iTween.Hash( "type" , fromPageType , "block" , LevelManager.IsInLevel1() ) );
                } ,
                false , iTween.Hash( "block" , LevelManager.IsInLevel1() ) , false
            );
        } else {
            Debug.LogError( msg );
            Utils.ShowLeanCloudErrorMsg(msg);
        }
    }

    /// <summary>
    /// Closing is refused inside level 1, so there the flow can only end through the login page.
    /// </summary>
    public void ClickClose() {
        if ( LevelManager.IsInLevel1() ) {
            return;
        }
        View.Hide();
    }
}

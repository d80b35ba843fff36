/*
 * Hosts the register/reset model as the page's bound context, reloads it from the "type" and
 * "fromType" parameters each time the page is shown, and ticks the SMS resend countdown once a
 * second.
 */
using System.Collections;

public class AccountRegisterAndResetPasswordPageLogic : global::BasePage {
    AccountRegisterAndResetPasswordModel model;

	private void Awake () {
        model = new AccountRegisterAndResetPasswordModel(this);
        View.SetContext(model);
        // Starts after 1 second and repeats every second for as long as the component runs,
        // whether or not a countdown is active.
        InvokeRepeating("CountDown" , 1f , 1 );
	}

    public override void OnCreate(Hashtable param) {
    }

    public override void OnBringIn(Hashtable param) {
        model.LastPhoneNumber = string.Empty;
        // Both parameters must be boxed ints; a missing key gives null and the cast throws.
        model.pageType = (int)param["type"];
        model.fromPageType = (int)param["fromType"];
        if ( model.pageType == 1 ) {
            model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("QuikSignUp");
            model.ProtocolVisible = true;
        } else {
            model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ResetPassword");
            model.ProtocolVisible = false;
        }
        model.BackButtonVisible = true;
        model.LeftButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Back");
        model.RightButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NextStep");
        model.Step = 1;
        model.AgreeProtocol = true;
        model.SMSCode = string.Empty;
        model.Password = string.Empty;
    }

    /// <summary>
    /// Example: from 60, sixty ticks show 59 down to 0, and the next tick switches the text to the
    /// resend label.
    /// </summary>
    private void CountDown() {
        if ( model.SMSCodeResendTime > 0 ) {
            model.SMSCodeResendTime -- ;
            model.ResendText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SMSCodeLeftTime" , model.SMSCodeResendTime);
        } else {
            model.ResendText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ResendSMSCode");
        }
    }
}

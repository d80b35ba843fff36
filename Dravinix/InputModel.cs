/*
 * Holds the alias text that a rename page binds to, and applies it when the button is pressed. The
 * typed value is filtered and then written back into the bound property. When it differs from the
 * stored alias, it updates the local profile, sends a "ChangeAlias" request and completes the
 * rename tutorial stage. Every non-empty submit then broadcasts "PlayerChangeAlias" and hides the
 * page.
 */
using UnityEngine;

public class InputModel : CommonModel {
	public BasePage View;
	
	private readonly EZData.Property<string> _privateUserAliasProperty = new EZData.Property<string>();
	
	public InputModel(BasePage page)
	{
		View = page;
	}
	
	public EZData.Property<string> UserAliasProperty {
        get {
            return this._privateUserAliasProperty;
        }
    }
	
	public string UserAlias {
        get {
            return this.UserAliasProperty.GetValue();
        }
        set {
            this.UserAliasProperty.SetValue(value);
        }
    }
	
	public void OnButtonClicked()
    {
        // An empty or null alias returns at once, so the page stays open and no broadcast is sent.
        if(string.IsNullOrEmpty(UserAlias))
        {
            return ;
        }
        // The filtered result goes back through the bound property, so the field shows the cleaned
        // text even when nothing is sent.
        UserAlias = InputFilter.Filter(UserAlias, 24, true);
        // If filtering leaves nothing, or the result equals the current alias, the request and
        // tutorial step are skipped, but the broadcast and close below still run.
        if (UserAlias.Length > 0 && UserAlias != UserProfile.inst.UserAlias)
        {
            UserProfile.inst.UserAlias = UserAlias;
            MonoSingleton<Client>.inst.Request("ChangeAlias", new object[] { UserAlias });
            TutorialMgr.Inst.CompleteStage(TutorialStage.Rename, false);
        }
        Messenger.Broadcast("PlayerChangeAlias");
        ClickClose();
    }
	
	public void ClickClose()
    {
        View.Hide();
    }
}

using UnityEngine;
/// <summary>
/// A page model holding the user profile given by PremiumPageLogic, plus a close action that hides
/// "PremiumPage".
/// </summary>
public class PremiumPageModel : CommonModel
{
	public PremiumPageModel(UserProfile profile)
	{
		this.Profile = profile;
	}

	public UserProfile Profile { get; set; }

	public void ClickClose()
	{
		MonoSingleton<PageController>.inst.HidePage("PremiumPage", null);
	}
}

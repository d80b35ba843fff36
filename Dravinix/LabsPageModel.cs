/*
 * Data context for the labs page, adding a bound AntiWarshipStatus string and the page's tap
 * handlers. The leaving taps call ExitPage before asking PageController for the next page:
 * anti-warship opens the anti-warship mode page, and back opens the game mode page. The info tap
 * opens the general intro page with three localized texts.
 */
using MyDebug;

public class LabsPageModel : CommonModel
{
	private readonly EZData.Property<string> _privateAntiWarshipStatusProperty = new EZData.Property<string>();

	public EZData.Property<string> AntiWarshipStatusProperty
	{
		get
		{
			return _privateAntiWarshipStatusProperty;
		}
	}

	public string AntiWarshipStatus
	{
		get
		{
			return AntiWarshipStatusProperty.GetValue();
		}
		set
		{
			AntiWarshipStatusProperty.SetValue(value);
		}
	}

	public void OnTapAntiWarship()
	{
		ExitPage();
		MonoSingleton<PageController>.inst.ShowAntiWarshipModePage();
	}

	public void OnTapUnknown()
	{
		Debug.LogWarning("TODO : OnTapUnknown");
	}

	public void OnTapBack()
	{
		ExitPage();
		MonoSingleton<PageController>.inst.ShowGameModePage();
	}

	public void OnTapInfo()
	{
		Debug.LogWarning("OnTapInfo");
		string value = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LABS");
		string value2 = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LabsIntro");
		string value3 = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("WelcomeSuggestion");
		MonoSingleton<PageController>.inst.ShowGeneralIntroPage(value, value2, value3);
	}

	public void OnTapClose()
	{
		ExitPage();
	}

	private void ExitPage()
	{
	}
}

/*
 * Bindable data for the technology page: intro text, level progress text and a crystal banner
 * flag, plus the user profile. ClickClose hides the page by its name through PageController.
 */
using EZData;

public class TechnologyPageModel : CommonModel {
	#region 界面数据绑定

	private readonly Property<string> _privateTecnologyIntroProperty = new Property<string>();
	public Property<string> TecnologyIntroProperty {
		get { return _privateTecnologyIntroProperty; }
	}

	public string TecnologyIntro {
		get { return TecnologyIntroProperty.GetValue(); }
		set { TecnologyIntroProperty.SetValue(value); }
	}

	private readonly Property<string> _privateLeveProgressProperty = new Property<string>();
	public Property<string> LeveProgressProperty {
		get { return _privateLeveProgressProperty; }
	}

	public string LeveProgress {
		get { return LeveProgressProperty.GetValue(); }
		set { LeveProgressProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateIsCrystalBannerVisibleProperty = new Property<bool>();
	public Property<bool> IsCrystalBannerVisibleProperty {
		get { return _privateIsCrystalBannerVisibleProperty; }
	}

	public bool IsCrystalBannerVisible {
		get { return IsCrystalBannerVisibleProperty.GetValue(); }
		set { IsCrystalBannerVisibleProperty.SetValue(value); }
	}

	/// <summary>
	/// Plain auto-property with no change notification, unlike the Property-backed values above.
	/// </summary>
	public UserProfile Profile {
		get; set;
	}

	#endregion

	#region 界面事件处理

	public void ClickClose() {
		// Hides by page name, since the model holds no page reference.
		MonoSingleton<PageController>.inst.HidePage("TechnologyPage", null);
	}

	#endregion
}

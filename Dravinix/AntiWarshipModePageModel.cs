/*
 * Data context for the anti-warship mission list page. It owns the mission row table, and Refresh
 * re-runs each row's own Refresh. Tap handlers either show the mission-mode intro page or hide
 * this page; back also opens the single-mode page afterwards.
 */
using EZData;
using MyDebug;


public class AntiWarshipModePageModel : CommonModel
{
	
	public Collection<AntiWarshipMissionItem> MissionTable
	{
		get
		{
			return this._privateMissionTable;
		}
	}
	
	/// <summary>
	/// Called every second by the page and after the plane picker finishes; each row re-reads its
	/// open, locked and progress state.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < this.MissionTable.Count; i++)
		{
			this.MissionTable.GetItem(i).Refresh();
		}
	}
	
	public void OnTapBack()
	{
		this.ExitPage();
		MonoSingleton<PageController>.inst.ShowSingleModePage();
	}
	
	/// <summary>
	/// Shows the intro built from the "MissionMode" language keys.
	/// </summary>
	public void OnTapInfo()
	{
		Debug.LogWarning("OnTapInfo");
		this.ShowLabsInfo();
	}
	
	private void ShowAntiWarshipInfo()
	{
		string title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AntiWarship");
		string intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AntiWarshipInro");
		string tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AntiWarshipHint");
		MonoSingleton<PageController>.inst.ShowGeneralIntroPage(title, intro, tip);
	}
	
	private void ShowLabsInfo()
	{
		string title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionMode");
		string intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionModeIntro");
		string tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MissionModeHint");
		MonoSingleton<PageController>.inst.ShowGeneralIntroPage(title, intro, tip);
	}
	
	public void OnTapClose()
	{
		this.ExitPage();
	}
	
	public void ClickClose()
	{
		this.ExitPage();
	}
	
	/// <summary>
	/// Every exit path hides the page by its name "AntiWarshipModePage".
	/// </summary>
	private void ExitPage()
	{
		MonoSingleton<PageController>.inst.HidePage("AntiWarshipModePage", null);
	}
	
	private readonly Collection<AntiWarshipMissionItem> _privateMissionTable = new Collection<AntiWarshipMissionItem>(false);
}

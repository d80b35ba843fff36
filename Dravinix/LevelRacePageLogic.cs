/*
 * MonoBehaviour that hosts the level-race list page. Awake creates the LevelRaceModel, binds it to
 * the view, subscribes to the plane-choice finish message, and publishes itself as Inst, which
 * OnDestroy clears. While enabled, CheckTime updates the countdown every second. Bringing the page
 * in and finishing plane choice both refresh the model.
 */
using System.Collections;
using UnityEngine;

public class LevelRacePageLogic : BasePage
{
    public UIScrollView scrollView;

    private LevelRaceModel rootDataModel;

    private static LevelRacePageLogic _inst;
    public static LevelRacePageLogic Inst { get { return _inst; } }

    void Awake()
    {
        this.rootDataModel = new LevelRaceModel();
        // Setting the view context in Awake means the model exists before any OnBringIn refresh.
        this.View.SetContext(this.rootDataModel);

        Messenger.AddListener("LevelRaceChoosePlaneFinish", this.OnLevelRaceChoosePlaneFinish);

        _inst = this;
    }

    void OnEnable()
    {
        // The first call runs at once and then every second; OnDisable cancels it so a hidden page
        // stops ticking.
        InvokeRepeating("CheckTime", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("CheckTime");
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("LevelRaceChoosePlaneFinish", this.OnLevelRaceChoosePlaneFinish);
        _inst = null;
    }

    public override void OnCreate(Hashtable param)
    {
        
    }

    public void OnBottomTweenComplete()
    {
        // Centers the list on its first card.
        this.rootDataModel.TaskTable.Center(0);
    }

    private void CheckTime()
    {
        var remain = 0;
        var isOpen = LevelRaceRecordHelper.CalcOpenTimeOffset(out remain);

        if (isOpen)
        {
            this.rootDataModel.TimeLimit = TimeFormatter.FormatTimeForPvpBounds(remain);
        }
        else
        {
            // A closed window shows "0s" instead of a stale remaining time.
            this.rootDataModel.TimeLimit = "0s";
        }
    }

    private void OnLevelRaceChoosePlaneFinish()
    {
        this.rootDataModel.Refresh();
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        this.rootDataModel.Refresh();
    }

    public void OnTapBackBtn()
    {
        // Hides this page, then opens the game-mode page.
        this.ExitPage();
        MonoSingleton<PageController>.inst.ShowGameModePage();
    }

    public void OnTapInfoBtn()
    {
        var lraModeName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(LevelRaceRecordHelper.GetOpenLevelRaceMode() + "_Name");

        var title = lraModeName;
        // The mode name fills both format slots of the intro text.
        var desc = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LevelRaceIntro", lraModeName, lraModeName);
        var rules = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LevelRaceRule3");

        MonoSingleton<PageController>.inst.ShowGeneralIntroPage(title, desc, rules);
    }

    private void ExitPage()
    {
        this.Hide();
    }
}

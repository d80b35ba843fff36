/*
 * Binds a SettingModel to the settings view and decides once, at creation, which rows are visible.
 * It refreshes the values each time the page is brought in.
 */
using System.Collections;
using UnityEngine;

public class SettingPageLogic : SubInnerPage
{

    private SettingModel settingModel;
    public UIGrid grid;

    void Awake()
    {
        settingModel = new SettingModel();

        View.SetContext(settingModel);
    }

    public override void OnCreate(Hashtable data)
    {
        settingModel.AccountVisible = true;

        // With SeparateChineseVersion set, the credit and language rows are hidden; the account
        // row always shows.
        if(DataMgrSingleton<GameEtcCfgMgr>.Inst.SeparateChineseVersion)
        {
            settingModel.CreditVisible = false;
            settingModel.LanguageVisible = false;
        }
        else
        {
            settingModel.CreditVisible = true;
            settingModel.LanguageVisible = true;
        }

        
    }

    public override void OnBringIn(Hashtable data)
    {
        base.OnBringIn(data);
        UpdatePage();
        grid.repositionNow = true;
    }

    private void UpdatePage()
    {
        settingModel.AccountText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Account");
        settingModel.Language = MonoBehaviourSingleton<LanguageManager>.inst.languageSorted[MonoBehaviourSingleton<LanguageManager>.inst.Language];
        // Going through the model setters rather than the Property objects also refreshes the On
        // and Off status labels.
        settingModel.SoundOn = MonoSingleton<LocalSettingManager>.inst.SoundOn;
        settingModel.MusicOn = MonoSingleton<LocalSettingManager>.inst.MusicOn;
    }
}

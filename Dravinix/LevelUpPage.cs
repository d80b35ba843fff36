/*
 * Shows a level-up popup whose context exposes the player's new level and closes the page by name
 * through PageController.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class LevelUpPageContext : Context
{
    private readonly Property<int> _privateLevelProperty = new Property<int>();
    
    public Property<int> LevelProperty
    {
        get { return _privateLevelProperty; }
    }
    
    public int Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    
    public void ClickClose()
    {
        MonoSingleton<PageController>.inst.HidePage("LevelUpPage");
    }
}

public class LevelUpPage : BasePage
{
    public LevelUpPageContext Context;
    // Use this for initialization
    void Awake()
    {
        Context = new LevelUpPageContext();
        View.SetContext(Context);
    }
    
    public void OnClick_OK()
    {
        Context.ClickClose();
    }

    public override void OnCreate(Hashtable param)
    {
        
    }

    public override void OnFinishDismiss(Hashtable param)
    {
        base.OnFinishDismiss(param);
        // Cleared only once the dismiss has finished, so hasLevelUpPage stays true while the popup
        // animates out.
        FightFinishPageController.Inst.hasLevelUpPage = false;
    }
    
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // Read on every bring-in, so the popup shows the level current at that moment.
        Context.Level = MonoSingleton<FightStatusDataMgr>.inst.NextLevel;
    }
}

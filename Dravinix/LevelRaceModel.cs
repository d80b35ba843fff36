/*
 * Root data context for the level-race list. Refresh reads the open mode, binds the first four
 * cards to race types B, A, S, X in that display order, and sets the localized mode name. Cards
 * are created on first use and kept in TaskTable, so later refreshes rebind the same objects. Each
 * new card's reward event calls Refresh, so claiming a reward redraws every card.
 */
using UnityEngine;
using EZData;

public class LevelRaceModel : CommonModel
{
    private readonly Collection<LevelRaceItem> _privateTaskTable = new Collection<LevelRaceItem>(false);
    public Collection<LevelRaceItem> TaskTable { get { return this._privateTaskTable; } }

    private readonly Property<string> _privateTimeLimitProperty = new Property<string>();
    public Property<string> TimeLimitProperty { get { return this._privateTimeLimitProperty; } }
    public string TimeLimit
    {
        get { return this.TimeLimitProperty.GetValue(); }
        set { this.TimeLimitProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGameModeNameProperty = new Property<string>();
    public Property<string> GameModeNameProperty { get { return this._privateGameModeNameProperty; } }
    public string GameModeName
    {
        get { return this.GameModeNameProperty.GetValue(); }
        set { this.GameModeNameProperty.SetValue(value); }
    }

    private GameModes openedLevelRaceType;

    public void Refresh()
    {
        this.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Events");

        // This array sets both the card count and the card order; cards beyond its length are
        // never rebound.
        var lraTypes = new LevelRaceType[] {
            LevelRaceType.B,
            LevelRaceType.A,
            LevelRaceType.S,
            LevelRaceType.X,
        };

        // The mode is read once per Refresh so all cards and the name share it.
        this.openedLevelRaceType = LevelRaceRecordHelper.GetOpenLevelRaceMode();

        for (var i = 0; i < lraTypes.Length; ++i)
        {
            var item = this.GetItem(i);
            item.BindRaceType(this.openedLevelRaceType, lraTypes[i]);
        }

        // The name key is the mode plus "_Name".
        this.GameModeName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(this.openedLevelRaceType + "_Name");
    }

    private LevelRaceItem GetItem(int idx)
    {
        // An existing card at idx is reused. Since Refresh asks for indices from 0 upward, a new
        // card is appended exactly at idx.
        if (this.TaskTable.Count > idx)
        {
            return this.TaskTable.GetItem(idx);
        }

        var item = new LevelRaceItem();
        // The handler is attached only when a card is created, so reused cards are never
        // subscribed twice.
        item.OnReceivedLevelRaceBonus += this.OnReceivedLevelRaceBonus;
        this.TaskTable.Add(item);
        return item;
    }

    private void OnReceivedLevelRaceBonus()
    {
        this.Refresh();
    }

    public void ClickClose()
    {
        this.ExitPage();
    }

    private void ExitPage()
    {
        MonoSingleton<PageController>.inst.HidePage("LevelRacePage");
    }
}

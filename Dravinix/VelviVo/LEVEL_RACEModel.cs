/*
 * Drives the level race page by keeping one ActiveItem per race class in the order B, A, S, X.
 * RefreshPage asks LevelRaceProfileHelper which race mode is open and binds each item to that mode
 * and its class. GetItem creates the items on the first pass and reuses them by index on later
 * passes. Each newly created item is subscribed to OnReceivedLevelRaceBonus, whose handler runs
 * RefreshPage again. Like ActiveItem, each member hands off to its XLua bridge when one is set.
 */
using GameFramework;
using UIBinding;
using Dravinix;

namespace VelviVo
{
   public class LEVEL_RACEModel : AbstractMode
   {
       public readonly IProperty<string> _privateTimeLabelProperty = new Property<string>();
       /// <summary>
       /// Items behind the ActiveItem property; slot i always shows raceTypeArr[i] after a refresh.
       /// </summary>
       readonly Collection<ActiveItem> _privateActiveItem = new Collection<ActiveItem>();

       /// <summary>
       /// Mode read once per refresh and given to every item, so all four items show the same mode.
       /// </summary>
       private GameMode openedLevelRaceType;

       private static XLua.DelegateBridge _c__Hotfix0_ctor;
       private static XLua.DelegateBridge __Hotfix0_get_TimeLabel;
       private static XLua.DelegateBridge __Hotfix0_set_TimeLabel;
       private static XLua.DelegateBridge __Hotfix0_get_ActiveItem;
       private static XLua.DelegateBridge __Hotfix0_RefreshPage;
       private static XLua.DelegateBridge __Hotfix0_GetItem;
       private static XLua.DelegateBridge __Hotfix0_OnReceivedLevelRaceBonus;

       public LEVEL_RACEModel(AbstractPage pActiveModeController) : base(pActiveModeController)
       {
           XLua.DelegateBridge _hotfix = _c__Hotfix0_ctor;
           if (_hotfix != null)
           {
               _hotfix.__Gen_Delegate_Imp60(this, pActiveModeController);
           }
       }

       #region Properties
       public string TimeLabel
       {
           get
           {
               XLua.DelegateBridge _hotfix = __Hotfix0_get_TimeLabel;
               if (_hotfix != null)
               {
                   return _hotfix.__Gen_Delegate_Imp59(this);
               }
               return _privateTimeLabelProperty.GetValue();
           }
           set
           {
               XLua.DelegateBridge _hotfix = __Hotfix0_set_TimeLabel;
               if (_hotfix != null)
               {
                   _hotfix.__Gen_Delegate_Imp60(this, value);
                   return;
               }
               _privateTimeLabelProperty.SetValue(value, false);
           }
       }

       public Collection<ActiveItem> ActiveItem
       {
           get
           {
               XLua.DelegateBridge _hotfix = __Hotfix0_get_ActiveItem;
               if (_hotfix != null)
               {
                   return _hotfix.__Gen_Delegate_Imp295(this);
               }
               return _privateActiveItem;
           }
       }
       #endregion
       
       public void RefreshPage()
       {
           XLua.DelegateBridge _hotfix = __Hotfix0_RefreshPage;
           if (_hotfix != null)
           {
               _hotfix.__Gen_Delegate_Imp70(this);
               return;
           }
           // This order decides which slot shows which class; reordering it moves classes between
           // slots.
           var raceTypeArr = new[]
           {
               LevelRaceType.B,
               LevelRaceType.A,
               LevelRaceType.S,
               LevelRaceType.X,
           };
           openedLevelRaceType = LevelRaceProfileHelper.GetOpenLevelRaceMode();
           // Items are requested in ascending index from 0, which GetItem relies on when it
           // appends.
           for (var i = 0; i < raceTypeArr.Length; i++)
           {
               var item = GetItem(i);
               item.BindRaceType(openedLevelRaceType, raceTypeArr[i]);
           }
       }

       private ActiveItem GetItem(int idx)
       {
           XLua.DelegateBridge _hotfix = __Hotfix0_GetItem;
           if (_hotfix != null)
           {
               return _hotfix.__Gen_Delegate_Imp296(this, idx);
           }
           // An existing item is reused. Otherwise a new one is appended, which lands at idx only
           // because indexes are requested in order.
           if (ActiveItem.Count > idx)
           {
               return ActiveItem.GetItem(idx);
           }
           var item = new ActiveItem();
           // The handler is attached once, when the item is created, so repeated refreshes do not
           // add duplicate handlers.
           item.OnReceivedLevelRaceBonus += OnReceivedLevelRaceBonus;
           ActiveItem.Add(item);
           return item;
       }

       private void OnReceivedLevelRaceBonus()
       {
           XLua.DelegateBridge _hotfix = __Hotfix0_OnReceivedLevelRaceBonus;
           if (_hotfix != null)
           {
               _hotfix.__Gen_Delegate_Imp70(this);
               return;
           }
           // Any bonus notification from an item rebinds all four items with fresh profile data.
           RefreshPage();
       }
   }
}

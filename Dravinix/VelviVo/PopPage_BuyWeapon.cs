/*
 * Shows a popup for buying a weapon. When the page is brought in, it reads the weapon id and a
 * purchase multiplier from Param and fills the bound UI values from config data: name, attribute
 * list, ammo amount, cost icon and value, sprite, and whether the player can afford it. The buy
 * tap passes the cost to PurchaseWorkflow, whose callback sends the purchase request. The
 * weaponId, times and costId fields are shared state: OnBringIn writes them and OnTapBuy reads
 * them, so OnBringIn must run first.
 */
using UnityEngine;
using DataDict = System.Collections.Generic.Dictionary<string, object>;

namespace VelviVo
{
     public class PopPage_BuyWeapon : AbstractPage
     {
          /// <summary>
          /// Each public property below reads and writes through one of these binding objects with
          /// GetValue and SetValue instead of storing a plain field.
          /// </summary>
          private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
          private readonly UIBinding.Property<string> _privateWeaponIconProperty = new UIBinding.Property<string>();
          private readonly UIBinding.Property<string> _privateBuyAmtProperty = new UIBinding.Property<string>();
          private readonly UIBinding.Property<string> _privateWeaponAttrProperty = new UIBinding.Property<string>();
          private readonly UIBinding.Property<string> _privateCostIconProperty = new UIBinding.Property<string>();
          private readonly UIBinding.IntProperty _privateCostValProperty = new UIBinding.IntProperty();
          private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();

          public string Title
          {
               get { return _privateTitleProperty.GetValue(); }
               set { _privateTitleProperty.SetValue(value); }
          }

          public string WeaponIcon
          {
               get { return _privateWeaponIconProperty.GetValue(); }
               set { _privateWeaponIconProperty.SetValue(value); }
          }

          public string BuyAmt
          {
               get { return _privateBuyAmtProperty.GetValue(); }
               set { _privateBuyAmtProperty.SetValue(value); }
          }

          public string WeaponAttr
          {
               get { return _privateWeaponAttrProperty.GetValue(); }
               set { _privateWeaponAttrProperty.SetValue(value); }
          }

          public string CostIcon
          {
               get { return _privateCostIconProperty.GetValue(); }
               set { _privateCostIconProperty.SetValue(value); }
          }

          public int CostVal
          {
               get { return _privateCostValProperty.GetValue(); }
               set { _privateCostValProperty.SetValue(value); }
          }

          public bool MoneyEnough
          {
               get { return _privateMoneyEnoughProperty.GetValue(); }
               set { _privateMoneyEnoughProperty.SetValue(value); }
          }

          /// <summary>
          /// These are set in OnBringIn and read later by OnTapBuy and its purchase callback.
          /// </summary>
          private int weaponId;
          private int times;
          private string costId;

          public RectTransform buyBtn;

          public override void OnCreate()
          {
          }

          public override void OnBringIn()
          {
               // A missing "id" falls back to 0. The value is unboxed with a direct (int) cast, so
               // it must be stored as a boxed int; a long or a string would throw
               // InvalidCastException.
               weaponId = Param.ContainsKey("id") ? (int)Param["id"] : 0;

               // A missing "times" defaults to 1. The multiplier scales both the ammo amount and
               // the cost below.
               times = Param.ContainsKey("times") ? (int)Param["times"] : 1;

               Title = Dravinix.LocalizeUtils.GetWeaponName(weaponId);

               var attr = Dravinix.CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(weaponId).Attr;

               var allAttr = string.Empty;

               // Builds one line per attribute whose key is not flagged as ignored: the localized
               // name, then the value inside a color tag, then a newline. For example, two shown
               // attributes produce "A: <color…>5</color>\nB: <color…>3</color>\n" before
               // trimming.
               foreach (var kv in attr)
               {
                    var isIgnored = Dravinix.CfgDataCollection.GetWeaponAttrCfgData().IsIgnoreOnUI(kv.Key);

                    if (isIgnored) continue;

                    allAttr = allAttr + Dravinix.LocalizeUtils.GetWeaponEffectAttr(kv.Key)
                                      + ": <color=#5cff6a>" + kv.Value + "</color>\n";
               }

               // Removes the newline left after the last line. If every attribute is ignored, the
               // text stays empty.
               allAttr = allAttr.Trim('\n');

               WeaponAttr = allAttr;

               var ware = Dravinix.CfgDataCollection.GetWeaponPriceCfgData().GetWeaponWares(weaponId);

               // The ammo shown is the per-ware amount times the multiplier. For example, Amount
               // 30 and times 2 gives 60.
               BuyAmt = Dravinix.LocalizeUtils.GetWeaponAmmoStr(ware.Amount * times);

               // The enum name is kept as a string and reused for the icon lookup, the
               // affordability check and the purchase workflow.
               this.costId = ware.Price.CostType.ToString();

               CostIcon = Dravinix.UIDataUtils.GetResIcon(this.costId);

               // For example, a CostValue of 50 with times 3 gives 150.
               CostVal = this.times * ware.Price.CostValue;

               WeaponIcon = Dravinix.UIDataUtils.GetWeaponSprite(weaponId);

               // This is checked only once, at bring-in, against the total CostVal.
               MoneyEnough = Dravinix.ResHelper.IsResEnough(this.costId, CostVal);

               if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
                    MonoSingletonAC<Dravinix.HangarGuider>.Inst.OnActiveUIObjClick();
          }

          public void OnTapBuy()
          {
               // When offline, the disconnect page is shown and the method returns before Hide, so
               // this popup stays open.
               if (!Common.Utility.InternetReachabe)
               {
                    PageHepler.ShowDisconnectPage();
                    return;
               }

               // Exist() is checked first so that && short-circuits before Inst is touched. The
               // flag is captured at tap time and then used inside the callback.
               var isTutorial = MonoSingletonAC<Dravinix.TutorialMgr>.Exist() && MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork;

               // The request is sent only from this callback, and PurchaseWorkflow decides whether
               // and when to run it. The callback reads the weaponId and times fields when it
               // runs.
               PurchaseWorkflow.Inst.StartPurchase(this.costId, CostVal, "购买武器",
                    delegate
                    {
                         Dravinix.ProfileMgr.WeaponProfile.RequestPurchase(weaponId, times, isTutorial);
                    });

               // The page hides right away, without waiting for the purchase callback.
               Hide();
          }

          public void OnTapClose()
          {
               Hide();
          }
     }
}

/*
 * Shows a popup for changing the player's alias. On bring-in, it sets whether a card is needed
 * from the tutorial manager and caches the count of "GMK_1" items. The OK tap cleans and checks
 * the name, then shows a confirmation and hides this page. The confirmation callback either sends
 * the rename directly when the cached count is positive, or first runs a diamond purchase. The
 * server reply is handled on the synchronization context captured at request time, and a success
 * also records an analytics event for the cost used.
 */
using System;
using System.Threading.Tasks;

namespace VelviVo
{
     public class PopPage_ChangeAlias : AbstractPage
     {
          private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
          private readonly UIBinding.Property<string> _privateNewAliasProperty = new UIBinding.Property<string>();
          private readonly UIBinding.IntProperty _privateCardCntProperty = new UIBinding.IntProperty();
          private readonly UIBinding.BoolProperty _privateNeedCardProperty = new UIBinding.BoolProperty();

          public string Title
          {
               get { return _privateTitleProperty.GetValue(); }
               set { _privateTitleProperty.SetValue(value); }
          }

          public string NewAlias
          {
               get { return _privateNewAliasProperty.GetValue(); }
               set { _privateNewAliasProperty.SetValue(value); }
          }

          public int CardCnt
          {
               get { return _privateCardCntProperty.GetValue(); }
               set { _privateCardCntProperty.SetValue(value); }
          }

          public bool NeedCard
          {
               get { return _privateNeedCardProperty.GetValue(); }
               set { _privateNeedCardProperty.SetValue(value); }
          }

          public override void OnCreate()
          {
               // The title is set once, at creation, not on each bring-in.
               Title = LanguageManager.GetValue("ChangeAlias");
          }

          public override void OnBringIn()
          {
               NeedCard = !MonoSingletonAC<Dravinix.TutorialMgr>.Inst.AfterService_Rename();

               // This cached count decides both the payment path in StartPurchase and the
               // analytics values in OnChangeAliasSuccess; neither re-queries it.
               CardCnt = Dravinix.ProfileMgr.RepositoryProfile.GetAmount("GMK_1");
          }

          public void OnTapClose()
          {
               Hide();
          }

          public void OnTapOk()
          {
               // Null or empty input becomes string.Empty so that Trim is never called on null.
               var tempNewName = string.IsNullOrEmpty(NewAlias) ? string.Empty : NewAlias.Trim();

               tempNewName = InputFilter.RemoveNewline(tempNewName);

               if (string.IsNullOrEmpty(tempNewName))
               {
                    TipsMar.Inst.Create("NameIsNull", TipsType.Warning);
                    return;
               }

               // This compares the raw NewAlias, not the trimmed and newline-stripped tempNewName,
               // with the current alias.
               if (NewAlias == UserProfile.Inst.UserAlias)
               {
                    TipsMar.Inst.Create("NameNotChanged", TipsType.Warning);
                    return;
               }

               var hasSensitiveWords = false;

               // Filter returns the filtered text and sets the out flag. Any hit aborts with a
               // warning, so filterName is used only when nothing was found.
               var filterName = FilterWordManager.Filter(tempNewName, out hasSensitiveWords);

               if (hasSensitiveWords)
               {
                    TipsMar.Inst.Create("SensitiveWordsWarning", TipsType.Warning);
                    return;
               }

               // The cleaned name replaces NewAlias, and this is the value ChangeAlias later
               // sends.
               NewAlias = filterName;

               var strConfirm = LanguageManager.GetValue("ChangeNameConfirmMsg") + "\n\n\n<color=#40A0BBFF>" + NewAlias + "</color>";

               var needDiamond = 0;
               // With no cards, the confirmation text is replaced by a message formatted with the
               // diamond cost and the colored name. needDiamond stays 0 on the card path.
               if (CardCnt <= 0)
               {
                    needDiamond = Dravinix.CfgDataCollection.GetStorePropCfgData().GetResExchangeItem(9).fromAmount;
                    strConfirm = LanguageManager.GetValue("NotEnoughNameCard", needDiamond, "<color=#40A0BBFF>" + NewAlias + "</color>");
               }

               // The page hides right away, and the confirmation callback fires later. That
               // callback reads NewAlias and CardCnt as they are at that time.
               ConfirmPage.Show("ChangeAlias", strConfirm, "Ok", () => { StartPurchase(needDiamond); });

               Hide();
          }

          private void StartPurchase(int needDiamond)
          {
               // With cards, the request goes out directly. Otherwise it waits for a successful
               // diamond purchase of needDiamond, as decided by PurchaseWorkflow.
               if (CardCnt > 0)
               {
                    ChangeAlias();
               }  
               else
               {
                    PurchaseWorkflow.Inst.StartPurchase("diamond", needDiamond, "名字更改",
                         delegate
                         {
                              ChangeAlias();
                         });
               }
          }

          private void ChangeAlias()
          {
               // FromCurrentSynchronizationContext makes the continuation run on the context that
               // was current when ChangeAlias was called, so the TipsMar calls happen there.
               Client.Request("ChangeAlias", NewAlias).ContinueWith(task =>
               {
                    if (task.Result.Success)
                    {
                         OnChangeAliasSuccess();
                    }
                    else if (task.Result.Code == -50007)
                    {
                         TipsMar.Inst.Create("NameIsDuplicated", TipsType.Warning);
                    }
                    else
                    {
                         TipsMar.Inst.Create(Dravinix.LocalizeUtils.GetRequestResult(task.Result.Code, task.Result.ErrorMsg), TipsType.Common);
                    }
               }, TaskScheduler.FromCurrentSynchronizationContext());
          }

          private void OnChangeAliasSuccess()
          {
               TipsMar.Inst.Create("NameChangeSucceed", TipsType.Common);

               Dravinix.UnitsAudioHelper.PlayeUIClip("TipCommonBuy");

               // The card path records cost type none with 0 and false. The diamond path looks up
               // the same exchange item that OnTapOk priced and records that amount with true.
               if (CardCnt > 0)
               {
                    var costType = Dravinix.CostType.none;

                    GA.GameAnalysis.GA_ChangeName(new Dravinix.ResCost(costType.ToString(), 0), false);
               }
               else
               {
                    var diamondVal = Dravinix.CfgDataCollection.GetStorePropCfgData().GetResExchangeItem(9).fromAmount;

                    var costType = Dravinix.CostType.diamond;

                    GA.GameAnalysis.GA_ChangeName(new Dravinix.ResCost(costType.ToString(), diamondVal), true);
               }
          }
     }
}

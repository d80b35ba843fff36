/*
 * Drives a coat-selection page for the current plane: Refresh rebuilds CoatList from config and
 * profile data, giving each coat a state code and picking the active coat as the selection.
 * RefreshCurrentCoat then copies the selected item into the page properties and previews it on the
 * model. OnBringIn runs Refresh and subscribes it to plane, active-coat and profile messages, and
 * OnDismiss removes those same subscriptions. Tap handlers act on the selected coatId and
 * CurCoatState, and a "KeepCoat" TempData flag lets a later same-plane Refresh keep the current
 * selection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace VelviVo
{
    using Dravinix;
    [Hotfix]
    public class Refit_CoatPage : AbstractPage
    {
        public Refit_CoatPage()
        {
        }

        public string CurCoatAttr { get; set; }

        public int CurCoatState { get; set; }

        public bool PlaneOwn { get; set; }

        public string PlaneName { get; set; }

        public float PlanePower { get; set; }

        public bool IsShowGroupBtn { get; set; }

        public bool IsQuipCoat { get; set; }

        public string GetLabel { get; set; }

        public string PlanePlayer { get; set; }

        public int SelectedIndex { get; set; }

        public bool IsShowCamera { get; set; }

        public UIBinding.Collection<CoatContext> CoatList { get; } = new UIBinding.Collection<CoatContext>();
        

        /// <summary>
        /// Coat id of the selected item, set by RefreshCurrentCoat and used by LoadPlane, OnTapBtn
        /// and OnTapPlaneGroup.
        /// </summary>
        private int coatId;
        /// <summary>
        /// Plane seen by the previous Refresh; it starts at 0, so the first Refresh counts as a
        /// plane change unless the current plane id is 0.
        /// </summary>
        private int lastPlaneId;

        /// <summary>
        /// Panel slid in by DoAnchorPos and out by OnDismiss, both eased with curve.
        /// </summary>
        public RectTransform target;
        public AnimationCurve curve;

        /// <summary>
        /// Layers passed to GetShareTexture when capturing the share image.
        /// </summary>
        public LayerMask laymask2d;
        public LayerMask laymask3d;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // Refresh runs before the handlers are attached, so the list is already filled when
            // selection events can arrive.
            Refresh();
            CoatList.OnItemSelect += CoatList_OnItemSelect;

            Messenger<int>.AddListener("ChangePlane", OnChangePlane);
            // The plane id argument is ignored, so both messages trigger a full Refresh.
            Messenger<int>.AddListener("UpdateActiveCoat", OnChangePlane);
            Messenger.AddListener("UserProfileUpdated", Refresh);

            // Builds a grey "Owner" label with its colon placed after the word, followed by the
            // player's alias.
            PlanePlayer = $"<color=#D2D2D2FF>" + LanguageManager.GetAddColonValue("Owner", AppendPos.Rear) + $"</color>{Singleton<UserProfile>.Inst.UserAlias}";

            DoAnchorPos();
        }

        public override void OnDismiss()
        {
            Messenger<int>.RemoveListener("ChangePlane", OnChangePlane);
            Messenger<int>.RemoveListener("UpdateActiveCoat", OnChangePlane);
            Messenger.RemoveListener("UserProfileUpdated", Refresh);

            CoatList.OnItemSelect -= CoatList_OnItemSelect;

            // Slides the panel to x 310 in 0.1s; with SetUpdate(true), DOTween runs the tween on
            // unscaled time, so a paused time scale does not stop it.
            target.DOAnchorPosX(310, 0.1f).SetEase(curve).SetUpdate(true);
            if (MonoSingleton<Han>.Exist())
            {
                MonoSingleton<Han>.Inst.FocusPlane(MonoSingleton<Han>.Inst.CurrentPlaneId);
            }

            base.OnDismiss();
        }

        private void OnChangePlane(int planeId)
        {
            Refresh();
        }

        private void CoatList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            var coatContext = itemContext as CoatContext;
            SelectedIndex = coatContext.PositionIndex;
            RefreshCurrentCoat();

            // The collection keeps no selection; SelectedIndex carries it instead.
            CoatList.SelectedItem = null;

            // Opening a coat marked as new clears its mark both on the item and in the profile.
            if (coatContext.MarkVisible)
            {
                coatContext.MarkVisible = false;
                ProfileMgr.CoatProfile.SetNewOwnCoatChecked(coatContext.planeId, coatContext.coatId);
            }
        }

        private void Refresh()
        {
            var planeId = MonoSingleton<Han>.Inst.CurrentPlaneId;

            var changePlane = lastPlaneId != planeId;

            PlaneOwn = ProfileMgr.PlaneProfile.ContainsPlane(planeId);
            PlaneName = planeId.GetPlaneName();
            PlanePower = planeId.GetDisplayCombatPower();

            // The owned state here comes from GetPlaneState, which is separate from the
            // ContainsPlane value used for PlaneOwn.
            var planeOwn = ProfileMgr.PlaneProfile.GetPlaneState(planeId) == PlaneState.Owner;

            var coatList = CfgDataCollection.GetCoatCfgData().GetSuitCoatList(planeId);

            var index = 0;

            // Short-circuit: on a plane change the flag is neither checked nor popped, so it stays
            // stored for a later same-plane Refresh.
            var keepSelectIndex = !changePlane && MonoSingletonAC<TempData>.Inst.Has("KeepCoat") ? (bool) MonoSingletonAC<TempData>.Inst.Pop("KeepCoat") : false;
            
            for (int i = 0, count = coatList.Count; i < count; i++)
            {
                var coat = coatList[i];

                // Skips a coat only when it is neither available to the player nor visible at the
                // trusted client time.
                if (!ProfileMgr.CoatProfile.IsCoatAvailable(planeId, coat.id) && !coat.IsVisiable(TimeManager.Inst.ClientTrustyNowTime))
                {
                    continue;
                }

                // index counts only the shown coats, so item positions stay packed even when coats
                // are skipped.
                var item = UIBinding.UIBindingHelper.GetItem<CoatContext>(index++, CoatList);

                var etc = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coat.id);

                item.planeId = planeId;
                item.coatId = coat.id;
                item.CoatName = coat.id.GetCoatName();
                item.CoatIcon = UIDataUtils.GetCoatIcon(coat.id);
                item.CostIcon = UIDataUtils.GetResIcon(etc.priceType);
                item.CostVal = etc.priceValue;

                // State codes: an owned plane gives 5 for the active coat, 3 for other usable
                // coats, 1 for an unusable type-2 coat and 2 for any other unusable coat. On a
                // plane that is not owned, an owned type-2 coat gives 4 and every other coat gives
                // 0.
                if (planeOwn)
                {
                    if (coat.coatType == 0 || ProfileMgr.CoatProfile.IsCoatAvailable(planeId, coat.id))
                    {
                        item.State = ProfileMgr.CoatProfile.GetActiveCoat(planeId) == coat.id ? 5 : 3;
                    }
                    else
                    {
                        item.State = coat.coatType == 2 ? 1 : 2;
                        // This label is set for each unusable coat, and RefreshCurrentCoat
                        // overwrites it from the selected item's state.
                        GetLabel = coat.coatType == 2 ? LanguageManager.GetValue("TopGunExclusivePainting") : string.Empty;
                    }
                }
                else
                {
                    if (coat.coatType == 2)
                    {
                        var ownCoats=ProfileMgr.CoatProfile.GetAllOwendCoats();
                        item.State = ownCoats!=null&&ownCoats.Contains(coat.id)?4:0;
                    }
                    else
                    {
                        item.State = 0;
                    }
                }

                // If no shown coat is the active one, SelectedIndex keeps its previous value.
                if (!keepSelectIndex && coat.id == ProfileMgr.CoatProfile.GetActiveCoat(planeId))
                {
                    SelectedIndex = item.PositionIndex;
                }

                if (ProfileMgr.CoatProfile.IsDefaultCoat(planeId, coat.id))
                {
                    item.MarkVisible = false;
                }
                else
                {
                    item.MarkVisible = ProfileMgr.CoatProfile.IsNewOwnCoat(planeId, coat.id);   
                }

                // Marks the item as used in this pass; CheckItemOut clears the flag on leftover
                // items.
                item.IsOut = true;
            }

            lastPlaneId = planeId;

            // For example, if the previous plane had 6 coats and this one shows 4, items 4 and 5
            // get IsOut false.
            CheckItemOut(index, CoatList);
            RefreshCurrentCoat();
        }

        /// <summary>
        /// Clears IsOut on every item at or after index, hiding items left over from a longer
        /// earlier list.
        /// </summary>
        private void CheckItemOut(int index, UIBinding.Collection<CoatContext> coatList)
        {
            for (int i = index; i < coatList.Count; i++)
            {
                var item = UIBinding.UIBindingHelper.GetItem<CoatContext>(i, coatList);
                item.IsOut = false;
            }
        }

        private void RefreshCurrentCoat()
        {
            // If no item exists at SelectedIndex, nothing is updated and no model is loaded.
            var coatContext = CoatList.GetItem(SelectedIndex);

            if (coatContext != null)
            {
                coatId = coatContext.coatId;
                CurCoatState = coatContext.State;

                GetLabel = CurCoatState == 1 ? LanguageManager.GetValue("TopGunExclusivePainting") : string.Empty;

                string str = string.Empty;

                var dic = CfgDataCollection.GetCoatAttrCfgData().GetCoatAttr(coatContext.coatId);
                if (dic != null)
                {
                    // Each attribute becomes one coloured line with its name and formatted bonus;
                    // for two attributes, "A\nB\n" is trimmed to "A\nB".
                    foreach (var pair in dic)
                    {
                        str +=
                            $"<color=#92D2E8FF>{pair.Key.GetPlanePara()}{LanguageManager.GetLanguageSpace()}</color><color=#63EB67FF>{CfgDataCollection.GetPlaneBasePropertyCfgData().FormatCoatAddStr(pair.Key, pair.Value)}</color>";
                        str += "\n";
                    }

                    CurCoatAttr = str.TrimEnd('\n');
                }
                else
                {
                    CurCoatAttr = LanguageManager.GetValue("NoAttributeBonus");
                }

                // Power is recomputed with the selected coat's bonus, replacing the value Refresh
                // set without a coat.
                PlanePower = coatContext.planeId.GetDisplayCombatPower(coatId);
                IsShowGroupBtn = CurCoatState == 5 || CurCoatState == 3;
                IsShowCamera = CurCoatState == 5;

                var fleetplaneId = ProfileMgr.TeamEtcProfile.FleetPlaneId;
                var fleetCoatId = ProfileMgr.TeamEtcProfile.FleetCoatId;
                var currentPlaneId = MonoSingleton<Han>.Inst.CurrentPlaneId;

                // IsQuipCoat is true only when the group button is shown and the fleet entry
                // matches both the current plane and this coat.
                if (IsShowGroupBtn && fleetplaneId == currentPlaneId && fleetCoatId == coatId)
                {
                    IsQuipCoat = true;
                }
                else
                {
                    IsQuipCoat = false;
                }

                // Previews the selected coat on the plane model; OnDismiss focuses the plane again
                // without a coat id. The plane shown stays: FocusPlane would switch its category
                // and load again, and the ChangePlane that follows refreshes this page anew.
                MonoSingleton<Han>.Inst.LoadPlane(currentPlaneId, coatId);
            }
        }

        public void OnTapBtn()
        {
            // Only states 2 and 3 act: state 2 opens the buy popup, and state 3 makes the coat
            // active and rebuilds the list, which moves the selection to it.
            if (CurCoatState == 2)
            {
                PageMgr.ShowPopPage("PopPage_BuyCoat", PageParam.Hash("coatId", coatId));
            }
            else if (CurCoatState == 3)
            {
                ProfileMgr.CoatProfile.SetActiveCoat(MonoSingleton<Han>.Inst.CurrentPlaneId, coatId);
                Refresh();
            }
        }

        public void OnTapCamera()
        {
            // A share image requires owning the plane; otherwise a tip is shown and nothing is
            // captured.
            if (!ProfileMgr.PlaneProfile.ContainsPlane(MonoSingleton<Han>.Inst.CurrentPlaneId))
            {
                MonoSingleton<TipsMar>.Inst.Create("PurchasePlaneFirst",TipsType.Common);
                return;
            }

            Texture2D tex2d = PlaneClusterPage.GetShareTexture(laymask2d, laymask3d);
            // The popup gets the captured texture and flag 3; nothing opens if the capture returns
            // null.
            if (tex2d != null)
                PageMgr.ShowPopPage("PopPage_SharePage", PageParam.Hash("texture", tex2d, "flag", 3));
        }

        public void OnTapFullScreen()
        {
            Messenger.Broadcast("InFullScreen");
        }

        private void DoAnchorPos()
        {
            if (target != null)
            {
                // Slides the panel in to x 0 over 0.8s on unscaled time; it is skipped when no
                // target is assigned.
                target.DOAnchorPosX(0, 0.8f).SetEase(curve).SetUpdate(true);    
            }
        }

        public void OnTapPlaneGroup()
        {
            // This acts only on a usable coat (state 3 or 5) that is not already the fleet coat.
            if (IsShowGroupBtn && !IsQuipCoat)
            {
                var currentPlaneId = MonoSingleton<Han>.Inst.CurrentPlaneId;

                // The flag is stored before the fleet is changed, so a Refresh on this plane keeps
                // the current SelectedIndex instead of jumping back to the active coat.
                MonoSingletonAC<TempData>.Inst.Put("KeepCoat", true);
                ProfileMgr.TeamEtcProfile.SetTeamFleetPlane(currentPlaneId, coatId);
            }
        }
    }
    
    /// <summary>
    /// Plain bound item data for one star entry in a UIBinding list; it holds an icon, a scale and
    /// two integer curve values and has no logic.
    /// </summary>
    [Hotfix]
    public class EquipStarContext : UIBinding.ItemContext
    {
        public string StarIcon { get; set; }

        public Vector3 StarIconScale { get; set; }
        
        public int StarScaleCurve { get; set; }
        
        public int StarAlphaCurve { get; set; }
    }
}

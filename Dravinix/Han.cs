/*
 * Shows the player's planes in the hangar menu: it builds the lists of displayable planes by
 * category and keeps one plane model at a time active under a pivot on the stand. UpdateShowPlane
 * fills the category lists and the flat swipe list from config and the player's profile. Swipes,
 * category changes and dot clicks each pick an id from those lists and hand it to LoadPlane.
 * LoadPlane hides the previous model, sets up coat, pendants, rotation, camera focus and shadow
 * for the new one, and broadcasts ChangePlane when the id changed. Messenger listeners are added
 * in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using Dravinix;


//界面飞机原点
public class Han : MonoSingleton<Han>
{
    /// <summary>
    /// Static, so the auto-rotate mode is shared by every instance; it changes only through
    /// SwitchAutoRotate.
    /// </summary>
    private static bool _autoRotate;
    public static bool AutoRotate { get { return _autoRotate; } }

    private Transform planePivotTrans;
    /// <summary>
    /// Created on first use as a child of Stand with zero offset and unit scale, so Stand must be
    /// assigned before the first plane loads; every plane model is parented here and LoadPlane
    /// rotates this pivot per plane.
    /// </summary>
    private Transform PlanePivotTrans
    {
        get
        {
            if (planePivotTrans == null)
            {
                planePivotTrans = new GameObject("planePivotTrans").transform; ;
                planePivotTrans.parent = Stand;
                planePivotTrans.localPosition = Vector3.zero;
                planePivotTrans.localScale = Vector3.one;
            }
            return planePivotTrans;
        }
    }
    /// <summary>
    /// key->planeId   value->planePrefab
    /// </summary>
    private readonly Dictionary<int, PlayerPlanePrefabHierarchyKeeper> _planes = new Dictionary<int, PlayerPlanePrefabHierarchyKeeper>();
    /// <summary>
    /// Filled by UpdateShowPlane for categories B, A, S and X, with PlaneCategoryComparer deciding
    /// key equality; each list holds that category's displayable plane ids in config order.
    /// </summary>
    private readonly Dictionary<PlaneCategory, List<int>> CategoryAndPlaneNames = new Dictionary<PlaneCategory, List<int>>(new PlaneCategoryComparer());
    //currentCategory==null 时为滑动飞机
    private PlaneCategory currentCategory;

    [UnityEngine.Serialization.FormerlySerializedAs("currentPlaneId")]
    public int CurrentPlaneId = 0;

    /// <summary>
    /// The shown plane by the name the plane info table gives it.
    /// </summary>
    public string currentPlaneName
    {
        get { return DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(CurrentPlaneId); }
    }

    public PlanePendantMgr PlanePendantMgr;

    /// <summary>
    /// Looked up in Start; LoadPlane updates it for each plane shown.
    /// </summary>
    private ShadowManagerV5 shadowManagerV5;

    /// <summary>
    /// Flat list of every displayable plane id in category order B, A, S, X; swiping steps through
    /// it and wraps at both ends.
    /// </summary>
    private List<int> showPlaneNames = new List<int>();
    [UnityEngine.Serialization.FormerlySerializedAs("stand")]
    public Transform Stand;

    public NewPlaneParticleController NewPlaneParticleCtrl;



    void OnEnable()
    {
        // Each listener added here is removed in OnDisable, so a disabled hangar ignores category,
        // push-pack, profile and dot events.
        Messenger<PlaneCategory>.AddListener("ChangeCategory", ChangeCategory);
        Messenger.AddListener("PushPlaneUpdate", UpdateShowPlane);
        Messenger.AddListener("SpecialPushPackUpdate", UpdateShowPlane);
        Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);

        Messenger<int>.AddListener("ClickDotToChangePlane", ClickDotToChangePlane);
    }
    void OnDisable()
    {
        Messenger<PlaneCategory>.RemoveListener("ChangeCategory", ChangeCategory);
        Messenger.RemoveListener("PushPlaneUpdate", UpdateShowPlane);
        Messenger.RemoveListener("SpecialPushPackUpdate", UpdateShowPlane);
        Messenger<int>.RemoveListener("ClickDotToChangePlane", ClickDotToChangePlane);

        Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
    }

    private void ChangeCategory(PlaneCategory category)
    {
        currentCategory = category;
        // Loads the chosen category's first plane, or id 0 when it has no displayable planes; the
        // category must be one UpdateShowPlane filled, since the indexer has no fallback.
        LoadPlane(CategoryAndPlaneNames[currentCategory].Count > 0 ? CategoryAndPlaneNames[currentCategory][0] : 0);
    }
    //老的方式，强制切换回分类
    public void FocusPlane(int planeId, int coatId = 0)
    {
        // The broadcast reaches this class's own ChangeCategory when enabled, which loads the
        // category's first plane; the requested plane and coat are then loaded over it.
        Messenger<PlaneCategory>.Broadcast("ChangeCategory", CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId), MessengerMode.DONT_REQUIRE_LISTENER);
        LoadPlane(planeId, coatId);
    }

    private void ClickDotToChangePlane(int index)
    {
        List<int> list = CategoryAndPlaneNames[currentCategory];
        // index is a position in the current category's list and must lie within it; nothing
        // reloads when it already points at the shown plane.
        if (list.IndexOf(CurrentPlaneId) != index)
        {
            LoadPlane(list[index]);
        }
    }
    //滑动切换
    private void OnSwip(SwipeGesture gesture)
    {
        // Swipes are ignored during the tutorial, in camera close-up, or while another page covers
        // the main page.
        if (TutorialMgr.Inst.IsWork)
            return;
        if (CameraCloseUp.Inst.IsCloseUp)
            return;
        if (VelviVo.PageHepler.IsMainPageCovered())
            return;
        // Only fast swipes (velocity at least 200) starting inside FingerRect switch planes.
        if (gesture.Velocity >= 200 && FingerRect.Inst.Contain(gesture.StartPosition))
        {
            var id = CurrentPlaneId;
            if (gesture.Direction == FingerGestures.SwipeDirection.Right)
            {
                // Right steps back and wraps: with five planes and the current at index 0, -1
                // becomes 4; a current id missing from the list gives IndexOf -1, so -2 also wraps
                // to the last plane.
                var index = showPlaneNames.IndexOf(id) - 1;
                index = index < 0 ? (showPlaneNames.Count - 1) : index;
                Han.PlaySwitchClip();
                // The category goes first: its ChangeCategory listener loads that category's first
                // plane, so the plane swiped to is loaded after it.
                RefreshPlaneCaterotyAfterSwipSwitchPlane(showPlaneNames[index]);
                LoadPlane(showPlaneNames[index]);
            }
            else if (gesture.Direction == FingerGestures.SwipeDirection.Left)
            {
                // Left steps forward and wraps: with five planes, index 4 gives 5, which becomes
                // 0; a missing current id gives -1 + 1 = 0, the first plane.
                var index = showPlaneNames.IndexOf(id) + 1;
                index = index > (showPlaneNames.Count - 1) ? 0 : index;
                Han.PlaySwitchClip();
                LoadPlane(showPlaneNames[index]);
                RefreshPlaneCaterotyAfterSwipSwitchPlane(showPlaneNames[index]);
            }

        }
    }
    private void RefreshPlaneCaterotyAfterSwipSwitchPlane(int planeId)
    {
        PlaneCategory newCategory = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId);
        // Broadcasts only when the plane lies in another category; currentCategory is set first,
        // so it already holds the new value when listeners run.
        if (newCategory != currentCategory)
        {
            currentCategory = newCategory;           
            Messenger<PlaneCategory>.Broadcast("ChangeCategory", newCategory);
        }
    }

    public static void PlaySwitchClip()
    {
        UnitsAudioHelper.PlayeUIClip(UnitsAudioHelper.GuiClipNoEcho.SwitchFocusPlane);
    }

    void Start()
    {
        // Must be found before LoadPlane below, which updates the shadow.
        shadowManagerV5 = transform.Find("Shadow/Sprite").GetComponent<ShadowManagerV5>();
        UpdateShowPlane();

        int planeId = ProfileMgr.PlaneProfile.CurrentPlane;
        //保证首次显示飞机出现在商店中
        int newPlaneId = planeId;
        // A stored current plane the player does not own is replaced in the profile by the basic
        // plane from config, and currentCategory follows the replacement.
        if (!ProfileMgr.PlaneProfile.ContainsPlane(newPlaneId))
        {
            planeId = CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane();
            ProfileMgr.PlaneProfile.CurrentPlane = planeId;
        }

        currentCategory = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(planeId);

        LoadPlane(newPlaneId);
    }


    public void UpdateShowPlane(List<int> planes)
    {
        // Stores the caller's list itself rather than a copy, and leaves the category lists
        // unchanged.
        showPlaneNames = planes;
    }
    /// <summary>
    /// 服务器更新数据时调用
    /// </summary>
    public void UpdateShowPlane()
    {
        showPlaneNames.Clear();
        // Both collections are cleared first, so the Add below never meets an existing key and
        // each server update rebuilds from scratch.
        CategoryAndPlaneNames.Clear();
        // This order sets the swipe order: every B plane, then A, S and X.
        foreach (var category in new[] { PlaneCategory.B, PlaneCategory.A, PlaneCategory.S, PlaneCategory.X })
        {
            List<int> orgPlanes = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneList(category);
            List<int> plane = new List<int>();
            foreach (var p in orgPlanes)
            {
                Dravinix.PlaneEtcInfo info = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(p);
                // A plane is shown if owned or if its AvailableLimit is unlock; any other plane is
                // left out of both lists.
                if (ProfileMgr.PlaneProfile.ContainsPlane(p))
                {
                    plane.Add(p);
                }
                else if (info.AvailableLimit == PlaneAvailableLimit.unlock)
                {
                    plane.Add(p);
                }
            }

            showPlaneNames.AddRange(plane);
            CategoryAndPlaneNames.Add(category, plane);
        }
    }
    /// <summary>
    /// Older main page, by plane name: drops the planes whose tag hides them until owned.
    /// </summary>
    public static void PruneSpecialTagPlane(List<string> planeNames)
    {
        // Removes, in place, names that neither may show in the hangar before owning nor are
        // recorded as owned.
        planeNames.RemoveAll(p => !DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(p).CanDisplayInHangarBeforeOwn && !Singleton<PlaneRecordMgr>.inst.ContainsPlane(p));
    }

    /// <summary>
    /// Older main page: in the special categories only the planes owned, ever hired or now offered
    /// are shown.
    /// </summary>
    public static void PruneXCategoryPlane(PlaneCategory category, List<string> planeNames)
    {
        // Lists for categories other than X, X2, X3 and X4 are left untouched.
        if (category != PlaneCategory.X && category != PlaneCategory.X2 && category != PlaneCategory.X3 && category != PlaneCategory.X4)
        {
            return;
        }
        var record = Singleton<PlaneRecordMgr>.inst;
        string pushPlane = MonoSingleton<PushPlaneManager>.inst.pushPlaneName;
        // A name stays if it is owned, in HirePlanes, or equal to the current push plane name.
        planeNames.RemoveAll(p => !record.ContainsPlane(p) && !record.HirePlanes.ContainsKey(p) && p != pushPlane);
    }

    /// <summary>
    /// Older main page: a plane sold only in a cash pack is shown once owned.
    /// </summary>
    public void RemoveCashPackPlaneIfNotOwn(List<string> planeNames)
    {
        // Removes, in place, cash-pack-only planes the player does not own.
        planeNames.RemoveAll(p => DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(p).UnlockType == PlaneUnlockType.cashPackOnly && !Singleton<PlaneRecordMgr>.inst.ContainsPlane(p));
    }

    /// <summary>
    /// Gives the size of the plane's category list and the plane's position in it; both stay 0 when
    /// that category has no list, and the index is -1 when the plane is not displayable.
    /// </summary>
    public void CalcDisplayPlaneIndex(int planeId, out int cntInCategory, out int indexInCategory)
    {
        cntInCategory = 0;
        indexInCategory = 0;

        Dravinix.PlaneEtcInfo info = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeId);
        List<int> orgPlanes = null;
        if (CategoryAndPlaneNames.TryGetValue(info.Category, out orgPlanes))
        {
            cntInCategory = orgPlanes.Count;

            indexInCategory = orgPlanes.IndexOf(planeId);
        }
    }


    /// <summary>
    /// Reuses the cached model or instantiates one; coatId 0 means the player's active coat.
    /// CurrentPlaneId changes only near the end, so the hide step and the ChangePlane check compare
    /// against the previous plane.
    /// </summary>
    public void LoadPlane(int planeId, int coatId = 0)
    {
        // The previous model is hidden, not destroyed; _planes keeps every loaded model for reuse.
        if (CurrentPlaneId != planeId && _planes.ContainsKey(CurrentPlaneId))
            _planes[CurrentPlaneId].gameObject.SetActive(false);

        // Only owned planes become the profile's current plane; browsing unowned ones leaves it
        // unchanged.
        if (ProfileMgr.PlaneProfile.ContainsPlane(planeId))
            ProfileMgr.PlaneProfile.CurrentPlane = planeId;

        if (_planes.ContainsKey(planeId))
        {
            _planes[planeId].gameObject.SetActive(true);
        }
        else
        {
            //取得飞机模型文件名(PlayerPlanePrefab),设置相应飞机图片文件名(PlaneImageName)
            var prefabName = CfgDataCollection.GetPlaneMiscCfgData().GetPlanePrefabName(planeId);
            var prefab = Loader.PlayerPlanePrefabLoader(prefabName);
            // A missing prefab is logged and replaced by the one configured for plane id 101.
            if (prefab == null)
            {
                Debug.LogError(prefabName + "Not Exist");
                prefabName = CfgDataCollection.GetPlaneMiscCfgData().GetPlanePrefabName(101);
                prefab = Loader.PlayerPlanePrefabLoader(prefabName);

            }
            var go = Instantiate(prefab, PlanePivotTrans) as GameObject;

            if (go != null)
            {
                // turn off all plane components not meant for the hangar
                var components = go.GetComponentsInChildren<MonoBehaviour>();
                foreach (var comp in components)
                {
                    if (comp != null && !(comp is PlaneComponentInHan))
                    {
                        comp.enabled = false;
                    }
                }

                go.name = prefabName;
                Vector3 originalScale = go.transform.localScale;
                go.transform.localPosition = CfgDataCollection.GetPlaneMiscCfgData().GetPlaneDisplayPosition(planeId);

                var scale = CfgDataCollection.GetPlaneMiscCfgData().GetHangarPlaneScale(planeId);
                // Config scale multiplies the prefab's own scale: a prefab at 2 with hangar scale
                // 0.5 ends at 1.
                go.transform.localScale = originalScale * scale;
                go.transform.localRotation = Quaternion.identity;
                Dravinix.AppearanceControl.EquipEngineInMenu(planeId, go.transform);

                var findKeeper = go.GetComponent<PlayerPlanePrefabHierarchyKeeper>();
                // Cached by its keeper component, so later loads of this plane only reactivate it.
                _planes.Add(planeId, findKeeper);

                // Close-up runs only after a fresh instantiation, not when a cached plane is
                // reactivated.
                CameraCloseUp.Inst.Action();
            }
        }

        var node = _planes[planeId];

        if (coatId == 0)
            coatId = ProfileMgr.CoatProfile.GetActiveCoat(planeId);

        node.SetUp(planeId, coatId, true, true, false, true);

        PlanePendantMgr.Keeper = node;
        PlanePendantMgr.CurrentPlaneId = planeId;
        // Pendants are pointed at this plane's keeper, then the active Missile and MissileGr
        // weapons are each passed to SetMissile.
        PlanePendantMgr.SetMissile(ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.Missile));
        PlanePendantMgr.SetMissile(ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.MissileGr));

        // Set on the shared pivot, so each load overwrites the previous plane's angles.
        PlanePivotTrans.localEulerAngles = CfgDataCollection.GetPlaneMiscCfgData().GetPlaneDisplayRotation(planeId);

        //以下 为了Camera 的聚焦功能
        CameraCloseUp.Inst.focusPlane = node.gameObject;
        var oriPlaneId = CurrentPlaneId;
        CurrentPlaneId = planeId;


        shadowManagerV5.UpdateShadow(planeId, node.transform);//阴影



        // Reloading the same plane, such as for a coat change, sets it up again but sends no
        // ChangePlane and records no show.
        if (oriPlaneId != CurrentPlaneId)
        {
            Messenger<int>.Broadcast("ChangePlane", planeId);
            ProfileMgr.LocalUserProfile.ShowPlane(CfgDataCollection.GetPlaneMiscCfgData().GetPlanePrefabName(planeId));
        }

        RefreshPlaneEngine(planeId);
    }
    //用户消费/使用 引擎更换
    private void RefreshPlaneEngine(int planeId)
    {
        if (_planes.ContainsKey(planeId))
        {
            // Engine display is on only for owned planes; ids never loaded are skipped.
            var newActive = ProfileMgr.PlaneProfile.ContainsPlane(planeId);
            Dravinix.AppearanceControl.ActiveEngineInMenu(_planes[planeId].transform, newActive);
        }
    }
    public override void Release()
    {
        // do nothing
    }

    protected override void Construct()
    {
    }

    public static void SwitchAutoRotate()
    {
        // The flag flips before the broadcast, so listeners read the new AutoRotate value.
        _autoRotate = !_autoRotate;
        Messenger.Broadcast("HangarSwitchRotateMode");
    }

    public void NotifyNewPlaneParticleReady(int planeId, bool isDuplicate = false)
    {
        // Records the plane as last received, arms the particles, and passes it to the main page
        // if that page exists.
        ProfileMgr.PlaneProfile.LastGotPlane = planeId;
        NewPlaneParticleBeReady(true);
        var page = PageMgr.GetPage(PageNames.MainPage) as VelviVo.MainPage;
        if (page != null)
        {
            page.RecordNewPlane(planeId, isDuplicate);
        }
    }

    public void NewPlaneParticleBeReady(bool ready)
    {
        if (NewPlaneParticleCtrl != null)
        {
            NewPlaneParticleCtrl.Ready = ready;
        }
    }

    public void PlayNewPlaneParticle()
    {
        if (NewPlaneParticleCtrl != null)
        {
            // Playing also clears DenyAutoSwitch on the plane card page; nothing happens without a
            // particle controller.
            NewPlaneParticleCtrl.Play();

            var page = PageMgr.GetPage(PageNames.PlaneCardPage) as PlaneCardPage;
            if (page != null)
            {
                page.DenyAutoSwitch = false;
            }
        }
    }

    private Dictionary<int, bool> engineStateDic = new Dictionary<int, bool>();
    private void OnUserProfileUpdate()
    {
        // Profile updates can change ownership, so only the current plane's engine display is
        // refreshed.
        RefreshPlaneEngine(CurrentPlaneId);
    }
}

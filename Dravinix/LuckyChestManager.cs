/*
 * Runs the lucky chest scene: its own camera, a fog setting, and one pooled chest model per tier
 * that tweens drop and open. Construct fetches the ViewControl, starts preloading the three chests
 * and leaves the scene in its exited state. EnterLuckyChestPage and ExitLuckyChestPage switch
 * cameras, fog and IsInLucky. FocusLuckyChest maps a chest id to a pooled tier, sends the previous
 * chest back and drops the new one; PlayOpenChestAnim opens it while the camera pushes in. Waiting
 * chests sit on the GUI layer, the focused one on LuckyChest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuckyChestManager : MonoSingleton<LuckyChestManager>
{
    public Camera luckyCam;
    public Camera hangarCam;

    public LuckyCameraTween CamTween;

    /// <summary>
    /// ViewControl on luckyCam, fetched in Construct and enabled and disabled with the scene.
    /// </summary>
    ViewControl vc;

    #region Animation

    /// <summary>
    /// Inspector tuning for each animation phase: fall, vibration after landing, shake and height
    /// while opening, lid opening, and light effect.
    /// </summary>
    [Header("宝箱掉落")]
    public float fallDuration = 0.5f;
    public Vector3 fallFrom = new Vector3(0, 60, 0);
    public Vector3 fallTo = Vector3.zero;
    public AnimationCurve fallEase = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("宝箱掉落后振动")]
    public float vibrateDuration = 0.2f;
    public Vector3 vibrateFrom = Vector3.zero;
    public Vector3 vibrateTo = new Vector3(0, 0, 6);
    public AnimationCurve vibrateEase = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("宝箱开箱时抖动")]
    public float flapDuration = 0.25f;
    public Vector3 flapFrom = Vector3.zero;
    public Vector3 flapTo = new Vector3(0, 0, 1);
    public AnimationCurve flapEase = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("宝箱开箱抖动时高度")]
    public Vector3 flapHeight = new Vector3(0, 0.5f, 0);
    public AnimationCurve flapHeightEase = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("宝箱开箱")]
    public float openDuration = 0.2f;
    public Vector3 openFrom = Vector3.zero;
    public Vector3 openTo = new Vector3(-20, 0, 0);
    public AnimationCurve openEase = AnimationCurve.Linear(0, 0, 1, 1);

    [Header("宝箱光效")]
    public float lightDuration = 0.2f;
    public Vector3 lightFrom = new Vector3(0.2f, 0.2f, 0.2f);
    public Vector3 lightTo = Vector3.one;
    public AnimationCurve lightEase = AnimationCurve.Linear(0, 0, 1, 1);

    #endregion

    /// <summary>
    /// Chest instances keyed by tier id 2, 4 or 6, filled by PreLoadChest.
    /// </summary>
    Dictionary<int, GameObject> luckyChestPool = new Dictionary<int, GameObject>();
    public int currentChestId = 0;

    public bool IsInLucky { get; private set; }

    /// <summary>
    /// Both read CurrentChestTween, so they need a chest pooled under currentChestId.
    /// </summary>
    public bool IsFalling { get { return CurrentChestTween.IsFalling; } }
    public bool IsOpening { get { return CurrentChestTween.IsOpening; } }

    /// <summary>
    /// One-shot: the next FocusLuckyChest clears it and returns before changing chests or dropping
    /// one.
    /// </summary>
    public bool DontPlayFall { get; set; }

    protected override void Construct()
    {
        vc = luckyCam.GetComponent<ViewControl>();

        // Preloading is a coroutine, so the pool can still be empty right after Construct.
        StartCoroutine(PreLoadChest());

        // Starts with the lucky camera off and the main 3D camera on.
        ExitLuckyChestPage();
    }

    public override void Release()
    {

    }

    public GameObject CurrentChest
    {
        get
        {
            if (luckyChestPool.ContainsKey(currentChestId))
            {
                return luckyChestPool[currentChestId];
            }

            return null;
        }
    }

    public LuckyChestTween CurrentChestTween
    {
        get
        {
            // Null when no chest is pooled under currentChestId; GetComponent runs on every read.
            return CurrentChest == null ? null : CurrentChest.GetComponent<LuckyChestTween>();
        }
    }

    Transform luckyChestPivotTrans;
    Transform LuckyChestPivotTrans
    {
        get
        {
            // Created on first use under this object, 2 units down and turned 160 degrees about Y;
            // every pooled chest hangs from it.
            if (luckyChestPivotTrans == null)
            {
                luckyChestPivotTrans = new GameObject("luckyChestPivotTrans").transform; ;
                luckyChestPivotTrans.SetParent(transform);
                luckyChestPivotTrans.localPosition = new Vector3(0, -2, 0);
                luckyChestPivotTrans.localScale = Vector3.one;
                luckyChestPivotTrans.localEulerAngles = new Vector3(0, 160, 0);
            }
            return luckyChestPivotTrans;
        }
    }

    public void EnterLuckyChestPage()
    {
        VelviVo.PageHepler.ActiveCamera3D(false);
        FogParamsController.SetChest();
        luckyCam.enabled = true;
        vc.enabled = true;
        IsInLucky = true;
    }

    public void ExitLuckyChestPage()
    {
        VelviVo.PageHepler.ActiveCamera3D(true);
        luckyCam.enabled = false;
        vc.enabled = false;
        FogParamsController.SetJK();
        IsInLucky = false;
    }

    public void PlayOpenChestAnim()
    {
        // Open tween and sound need a current chest; the camera push runs whenever CamTween is
        // set.
        if (CurrentChestTween != null)
        {
            CurrentChestTween.PlayOpen();
            Dravinix.UnitsAudioHelper.PlayeUIClip(Dravinix.UnitsAudioHelper.GuiClipNoEcho.OpenLuckyChest);
        }

        if (CamTween != null)
        {
            CamTween.PlayPush();
        }
    }

    public FogParamsController FogParamsController;

    public void FocusLuckyChest(int chestId, bool focusing)
    {
        if (vc != null && !vc.enabled)
        {
            vc.enabled = true;
        }

        // Ids collapse onto the pooled tiers: 1 or 2 gives 2, 3 or 4 gives 4, 5 and above give 6;
        // zero and negatives also give 2.
        if (chestId < 3)
            chestId = 2;
        else if (chestId < 5)
            chestId = 4;
        else
            chestId = 6;

        // A tier not yet preloaded does nothing beyond enabling the view control.
        if (luckyChestPool.ContainsKey(chestId))
        {
            // The chest being left returns to the GUI layer with its tweens rewound before the new
            // one falls.
            if (currentChestId != chestId && CurrentChestTween != null)
            {
                SetLayer(CurrentChest, "GUI");
                CurrentChestTween.RewindAll();
            }

            if (DontPlayFall)
            {
                DontPlayFall = false;
                return;
            }

            // With focusing set, the view snaps to its focused position and rotation first.
            if (vc != null && focusing)
            {
                vc.ResetToFocusedPosAndRotImmediatly();
            }

            currentChestId = chestId;

            if (CurrentChest != null)
            {
                SetLayer(CurrentChest, "LuckyChest");
                CurrentChestTween.PlayFall();

                Dravinix.UnitsAudioHelper.PlayeUIClip(Dravinix.UnitsAudioHelper.GuiClipNoEcho.LuckyChestDown);
            }
        }
    }

    IEnumerator PreLoadChest()
    {
        if (!luckyChestPool.ContainsKey(2))
        {
            // Each tier is instantiated in a separate frame, with an end-of-frame yield between
            // them.
            GameObject chest = Instantiate(Loader.PrefabLoader("chest",GetLuckyChestPrefabName(2)));
            if (chest != null)
            {
                InitChestState(chest);

                luckyChestPool.Add(2, chest);
            }
        }

        yield return Yielders.EndOfFrame;

        if (!luckyChestPool.ContainsKey(4))
        {
            GameObject chest = Instantiate(Loader.PrefabLoader("chest",GetLuckyChestPrefabName(4)));
            if (chest != null)
            {
                InitChestState(chest);

                luckyChestPool.Add(4, chest);
            }
        }

        yield return Yielders.EndOfFrame;

        if (!luckyChestPool.ContainsKey(6))
        {
            GameObject chest = Instantiate(Loader.PrefabLoader("chest",GetLuckyChestPrefabName(6)));
            if (chest != null)
            {
                InitChestState(chest);

                luckyChestPool.Add(6, chest);
            }
        }
    }

    void InitChestState(GameObject chest)
    {
        chest.transform.SetParent(LuckyChestPivotTrans);
        // Pooled chests wait 20 units above the pivot on the GUI layer until FocusLuckyChest drops
        // them.
        chest.transform.localPosition = Vector3.up * 20f;
        chest.transform.localScale = Vector3.one;
        chest.transform.localRotation = Quaternion.identity;

        SetLayer(chest, "GUI");
    }

    string GetLuckyChestPrefabName(int chestId)
    {
        // Ids outside 3 to 6 get the Rare prefab, so 2 gives Rare, 4 Epic and 6 Legend.
        string chestPrefabName = "Rare Chest";

        switch (chestId)
        {
            case 3:
            case 4:
                chestPrefabName = "Epic Chest";
                break;

            case 5:
            case 6:
                chestPrefabName = "Legend Chest";
                break;
        }

        return chestPrefabName;
    }

    public void SetLayer(GameObject go, string layerName)
    {
        // Includes inactive children, so hidden parts also change layer.
        var components = go.GetComponentsInChildren<Transform>(true);
        foreach (var comp in components)
        {
            comp.gameObject.layer = LayerMask.NameToLayer(layerName);
        }
    }

    public void ShakeCamera()
    {
        if (CamTween != null)
        {
            CamTween.PlayShake();
        }
    }

    public void ShowLuckyChestPage()
    {
        VelviVo.LuckyChestPage page = PageMgr.GetPage(PageNames.LuckyChestPage) as VelviVo.LuckyChestPage;
        // The reward shows only when the page exists, is shown and has HideGameObject set.
        if (page != null && page.Shown && page.HideGameObject)
        {
            page.OnShowReward(false);
        }
    }
}

/*
 * Draws the battle minimap. Each frame it places a pooled Image marker for every other unit
 * relative to the current camera, turns plane markers with their heading, and refreshes markers
 * for registered flags and warships. Unit markers live in a dictionary keyed by hash code. Markers
 * whose unit can no longer be found are collected during the frame, then disabled and pushed on a
 * stack for reuse. GetDummyPosition turns world positions into map positions by measuring them in
 * a yaw-only frame at the camera and clamping far targets to the detection edge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Dravinix;

public class MiniMapManager : MonoSingleton<MiniMapManager>
{
    [FormerlySerializedAs("myDummy")]
    public Image MyDummy;

    /// <summary>
    /// Half the minimap's width in UI units, set once in Construct.
    /// </summary>
    private float mapRadius;
    private Transform _centerTransform;

    [FormerlySerializedAs("detectRadius")]
    public float DetectRadius = 4500f;

    /// <summary>
    /// Scale from world units to map units; it stays 1 until Construct runs.
    /// </summary>
    private float anchorPosRate = 1f;

    //目标在小地图范围里则Normal尺寸显示，目标在探测范围外则缩放为Min尺寸显示
    public Vector3 MinScale = new Vector3(0.8f, 0.8f, 0.8f), NormalScale = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// UI prefab loaded for every marker: units, flags and ships alike.
    /// </summary>
    private string prefabName = "MiniMapDummy";

    public Color MateColor = Color.cyan;
    public Color OppentColor = Color.red;

    public Transform OtherPlacer, FlagPlacer;

    /// <summary>
    /// Active unit markers keyed by unit hash code; _unUsedHashCode holds codes to recycle at the
    /// end of Update, and avaliableDummys holds disabled markers ready for reuse.
    /// </summary>
    private Dictionary<int, Image> dummys = new Dictionary<int, Image>();
    private List<int> _unUsedHashCode = new List<int>();
    private Stack<Image> avaliableDummys = new Stack<Image>();

    #region 特殊物体属性配置

    /// <summary>
    /// Each flag owns two markers: index 0 for the flag and index 1 for its base.
    /// </summary>
    private Dictionary<FlagHierarchyKeeper, Image[]> _flagKeepers = new Dictionary<FlagHierarchyKeeper, Image[]>();

    /// <summary>
    /// Keyed by marker with the warship as value; entries are never removed, so a dead or destroyed
    /// ship only hides its marker.
    /// </summary>
    private Dictionary<Image, Warship> _shipKeepers = new Dictionary<Image, Warship>();

    /// <summary>
    /// Each sprite below is looked up in SpriteCache on first use and cached; while the lookup
    /// returns null it is retried on every access.
    /// </summary>
    private Sprite _Map_Anti_aircraft_gun;
    private Sprite _Map_Base;
    private Sprite _Map_Enemy;
    private Sprite _Map_Boss_Plane;
    private Sprite _Map_Area_Flag;
    private Sprite _Map_Flag;
    private Sprite _Map_Base_Flag;

    private Sprite Map_Anti_aircraft_gun
    {
        get
        {
            if (_Map_Anti_aircraft_gun == null)
            {
                _Map_Anti_aircraft_gun = SpriteCache.Inst.GetSprite("Map_Anti-aircraft_gun");
            }
            return _Map_Anti_aircraft_gun;
        }
    }

    private Sprite Map_Base
    {
        get
        {
            if (_Map_Base == null)
            {
                _Map_Base = SpriteCache.Inst.GetSprite("Map_Base");
            }
            return _Map_Base;
        }
    }

    private Sprite Map_Enemy
    {
        get
        {
            if (_Map_Enemy == null)
            {
                _Map_Enemy = SpriteCache.Inst.GetSprite("Map_Enemy");
            }
            return _Map_Enemy;
        }
    }

    private Sprite Map_Boss_Plane
    {
        get
        {
            if (_Map_Boss_Plane == null)
            {
                _Map_Boss_Plane = SpriteCache.Inst.GetSprite("Map_Boss_Plane");
            }
            return _Map_Boss_Plane;
        }
    }

    private Sprite Map_Area_Flag
    {
        get
        {
            if (_Map_Area_Flag == null)
            {
                _Map_Area_Flag = SpriteCache.Inst.GetSprite("Map_Area_Flag");
            }
            return _Map_Area_Flag;
        }
    }

    private Sprite Map_Flag
    {
        get
        {
            if (_Map_Flag == null)
            {
                _Map_Flag = SpriteCache.Inst.GetSprite("Map_Flag");
            }
            return _Map_Flag;
        }
    }

    private Sprite Map_Base_Flag
    {
        get
        {
            if (_Map_Base_Flag == null)
            {
                _Map_Base_Flag = SpriteCache.Inst.GetSprite("Map_Base_Flag");
            }
            return _Map_Base_Flag;
        }
    }

    #endregion

    #region MonoSingleton


    protected override void Construct()
    {
        //监测区域半径为米,mapRadius为小地图RectTransform的宽度等于直径，所以要/2
        mapRadius = GetComponent<RectTransform>().rect.size.x * 0.5f;
        // The rate maps DetectRadius onto the map's edge: with a width of 300 and the default
        // 4500, mapRadius is 150 and the rate is 150 / 4500 ≈ 0.033, so a target 3000 ahead lands
        // 100 units from the centre.
        anchorPosRate = mapRadius / DetectRadius;

        // Helper object that follows the camera and serves as the reference frame for converting
        // world points into minimap coordinates.
        _centerTransform = new GameObject("CenterTrans").transform;
    }

    public override void Release()
    {

    }

    #endregion

    private void Update()
    {
        //不存在了的，应该回收站
        foreach (var dummy in dummys)
        {
            // Codes are only noted here; removal waits until after the loops because a Dictionary
            // cannot be changed while it is being enumerated.
            if (BattleContext.GetUnit(dummy.Key) == null)
            {
                _unUsedHashCode.Add(dummy.Key);
            }
        }

        //监测 实时自机 和 准实时摄像机
        Transform cameraTrans = MonoSingleton<CameraManager>.Inst.CurrentCamera.transform;
        // The camera's angles are read once per frame and used for every position and rotation
        // below.
        Vector3 eulerAngles = cameraTrans.eulerAngles;
        _centerTransform.position = cameraTrans.position;
        _centerTransform.eulerAngles = eulerAngles;

        foreach (var unit in BattleContext.GetAllUnits())
        {
            // The player's own unit is skipped; MyDummy stands for it.
            if (unit.IsMyself) continue;

            // Cannon and missile batteries get no marker in the LABS_NAVAL_BATTLE mode.
            if (unit.UnitType == Dravinix.UnitType.CannonBattery || unit.UnitType == Dravinix.UnitType.MissileBattery)
            {
                if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE)
                {
                    continue;
                }
            }

            if (!dummys.ContainsKey(unit.HashCode))
            {
                Image dummy_image;
                // A pooled marker is reused when one is free, otherwise a new one is made under
                // OtherPlacer. Either way its sprite, size and color are set again, since a pooled
                // marker may have shown another unit type or camp.
                if (avaliableDummys.Count > 0)
                {
                    dummy_image = avaliableDummys.Pop();
                }
                else
                {
                    GameObject dummy = GameObject.Instantiate<GameObject>(Loader.UIPrefabLoader(prefabName), OtherPlacer);
                    dummy.transform.localScale = Vector3.one;
                    dummy_image = dummy.GetComponent<Image>();
                }
                dummy_image.enabled = true;
                dummy_image.sprite = GetUnitSprite(unit);
                dummy_image.SetNativeSize();
                dummy_image.color = BattleContext.IsPlayerTeamate(unit.Camp) ? MateColor : OppentColor;
                dummys.Add(unit.HashCode, dummy_image);
            }

            Image dummyDot = dummys[unit.HashCode];


            // MyDummy is shown only while the player's unit manager exists and is alive; the check
            // sits inside the loop, so it runs once per other unit.
            if (BattleContext.PlayerUnitManager == null || !BattleContext.PlayerUnitManager.IsAlive)
            {
                MyDummy.enabled = false;
            }
            else
            {
                MyDummy.enabled = true;
            }

            // The position comes from the keeper root when the unit has a keeper, otherwise from
            // the unit's own transform.
            Transform transform = unit.Keeper != null ? unit.Keeper.Root : unit.transform;
            var unitPosition = transform.position;
            bool onEdge;
            dummyDot.rectTransform.anchoredPosition3D = GetDummyPosition(unitPosition, eulerAngles, out onEdge);
            // Markers clamped to the rim shrink to MinScale; those inside use NormalScale.
            dummyDot.rectTransform.localScale = onEdge ? MinScale : NormalScale;

            if (unit.UnitType == Dravinix.UnitType.Plane)
            {
                // Plane markers turn by the camera's yaw minus the plane's yaw, so a plane on the
                // camera's heading gets 0 and one turned 90° to the right gets -90; other units
                // stay unrotated.
                dummyDot.transform.localEulerAngles = new Vector3(0, 0, eulerAngles.y - transform.eulerAngles.y);
            }
            else
            {
                dummyDot.transform.localEulerAngles = Vector3.zero;
            }
        }

        // Walks backwards so RemoveAt leaves the remaining indices valid. Each recycled marker is
        // disabled, pushed for reuse and dropped from the dictionary, which leaves _unUsedHashCode
        // empty for the next frame.
        for (int i = _unUsedHashCode.Count - 1; i >= 0; i--)
        {
            int hashCode = _unUsedHashCode[i];
            Image dummy = dummys[hashCode];
            dummy.enabled = false;
            avaliableDummys.Push(dummy);
            dummys.Remove(hashCode);
            _unUsedHashCode.RemoveAt(i);
        }


        // Flag and ship markers are refreshed every frame after unit markers, from their own
        // registries.
        foreach (var kv in _flagKeepers)
        {
            UpdateFlagState(kv.Key, kv.Value, eulerAngles);
        }

        foreach (var kv in _shipKeepers)
        {
            UpdateShipState(kv.Key, kv.Value, eulerAngles);
        }
    }

    /// <param name="camEulerAngles">因为小地图是旋转的，所以要知道摄像机的具体欧拉角</param>
    /// <returns>返回值onEdge:true=目标在监测区域外，false=目标在监测区域内</returns>
    private Vector3 GetDummyPosition(Vector3 unitPosition, Vector3 camEulerAngles, out bool onEdge)
    {
        // Height is flattened to the camera's so only horizontal distance counts, and the frame is
        // turned to the camera's yaw alone, dropping pitch and roll; in local space x is then
        // right of the camera and z ahead.
        unitPosition.y = _centerTransform.position.y;
        _centerTransform.eulerAngles = new Vector3(0, camEulerAngles.y, 0);
        Vector3 dummy = _centerTransform.InverseTransformPoint(unitPosition);
        Vector2 xzDummy = new Vector2(dummy.x, dummy.z);

        // Squared lengths are compared to avoid a square root. With DetectRadius 4500, a point at
        // local (6000, 8000) is 10000 away, so it moves to (2700, 3600) on the rim with onEdge
        // true; a point at (300, 400) is kept as is.
        Vector2 mapDestination;
        //目标在监测区域外，则目标标记在监测区域边缘
        if (xzDummy.sqrMagnitude > DetectRadius * DetectRadius)
        {
            onEdge = true;
            mapDestination = xzDummy.normalized * DetectRadius;
        }
        else
        {
            onEdge = false;
            mapDestination = xzDummy;
        }

        //缩放监测区域到小地图区域
        mapDestination *= anchorPosRate;
        // The Vector2 result converts to a Vector3 with z = 0 for anchoredPosition3D.
        return mapDestination;
    }


    /// <summary>
    /// Picks the marker sprite by unit type. A plane gets the boss sprite only if its action is an
    /// AIPlaneAction with a boss AI id and its UnitFlag is 1; every other plane gets the enemy
    /// sprite. Both battery types share one sprite, and any other type gets null.
    /// </summary>
    private Sprite GetUnitSprite(UnitManager unitManager)
    {

        switch (unitManager.UnitType)
        {
            case Dravinix.UnitType.Plane:
                var action = unitManager.Action as AIPlaneAction;
                if (action != null)
                {
                    if (PropertyCfg.IsBossNpcPlane(action.AiID) && unitManager.UnitFlag == 1)
                    {
                        return Map_Boss_Plane;
                    }

                }
                return Map_Enemy;

            case Dravinix.UnitType.CannonBattery:
            case Dravinix.UnitType.MissileBattery:
                return Map_Anti_aircraft_gun;

            case Dravinix.UnitType.Building:

                return Map_Base;
        }

        return null;
    }

    #region 特殊物体

    void UpdateFlagState(FlagHierarchyKeeper keeper, Image[] dummys, Vector3 camEulerAngles)
    {
        var flag = keeper.BattleFlag;
        var flagBase = keeper.FlagBase;
        // Idle and Moving flags also show their base marker; any other status switches index 0 to
        // the base-flag sprite and hides the base marker. A sprite is assigned only when it
        // differs, so SetNativeSize runs only on a change.
        switch (flag.flagStatus)
        {
            case BattleFlagStatus.Idle:
                if (dummys[0].sprite != Map_Area_Flag)
                {
                    dummys[0].sprite = Map_Area_Flag;
                    dummys[0].SetNativeSize();
                }
                dummys[1].enabled = true;
                break;
            case BattleFlagStatus.Moving:
                if (dummys[0].sprite != Map_Flag)
                {
                    dummys[0].sprite = Map_Flag;
                    dummys[0].SetNativeSize();
                }
                dummys[1].enabled = true;
                break;
            default:
                if (dummys[0].sprite != Map_Base_Flag)
                {
                    dummys[0].sprite = Map_Base_Flag;
                    dummys[0].SetNativeSize();
                }
                dummys[1].enabled = false;
                break;
        }


        dummys[0].transform.localEulerAngles = Vector3.zero;
        bool onEdge;
        dummys[0].rectTransform.anchoredPosition3D = GetDummyPosition(flag.position, camEulerAngles, out onEdge);
        dummys[0].rectTransform.localScale = onEdge ? MinScale : NormalScale;
        // The base marker is positioned only while enabled, so a hidden base keeps its last
        // position.
        if (dummys[1].enabled)
        {
            dummys[1].transform.localEulerAngles = Vector3.zero;
            dummys[1].rectTransform.anchoredPosition3D = GetDummyPosition(flagBase.position, camEulerAngles, out onEdge);
            dummys[1].rectTransform.localScale = onEdge ? MinScale : NormalScale;
        }
    }

    void UpdateShipState(Image dummy, Warship keeper, Vector3 camEulerAngles)
    {
        // Unity treats a destroyed Warship as equal to null, so destroyed ships take the hidden
        // branch just like dead ones.
        if (keeper != null && keeper.IsAlive)
        {
            dummy.enabled = true;
            dummy.transform.localEulerAngles = Vector3.zero;
            bool onEdge;
            dummy.rectTransform.anchoredPosition3D = GetDummyPosition(keeper.transform.position, camEulerAngles, out onEdge);
            if (onEdge)
            {
                dummy.rectTransform.localScale = MinScale;
            }
            else
            {
                dummy.rectTransform.localScale = NormalScale;
            }
        }
        else
        {
            dummy.enabled = false;
        }
    }

    public void RegisterFlag(FlagHierarchyKeeper keeper)
    {
        // Both markers get the flag's camp color once, here; UpdateFlagState changes sprites and
        // positions but not colors.
        GameObject dummyObj = GameObject.Instantiate<GameObject>(Loader.UIPrefabLoader(prefabName), FlagPlacer);
        dummyObj.transform.localScale = Vector3.one;
        Image flag = dummyObj.GetComponent<Image>();
        flag.color = BattleContext.IsPlayerTeamate(keeper.BattleFlag.camp) ? MateColor : OppentColor;

        dummyObj = GameObject.Instantiate<GameObject>(Loader.UIPrefabLoader(prefabName), FlagPlacer);
        Image base_Flag = dummyObj.GetComponent<Image>();
        base_Flag.color = BattleContext.IsPlayerTeamate(keeper.BattleFlag.camp) ? MateColor : OppentColor;
        base_Flag.sprite = SpriteCache.Inst.GetSprite("Map_Base_Flag_2");
        base_Flag.SetNativeSize();

        // Registering the same flag twice throws, since Dictionary.Add rejects a duplicate key.
        _flagKeepers.Add(keeper, new Image[] { flag, base_Flag });
    }

    public void RegisterShip(Warship keeper)
    {
        // Ship markers are white with a fixed radar sprite, whatever the ship's camp.
        GameObject dummyObj = GameObject.Instantiate<GameObject>(Loader.UIPrefabLoader(prefabName), OtherPlacer);
        dummyObj.transform.localScale = Vector3.one;
        Image dummyImage = dummyObj.GetComponent<Image>();
        dummyImage.color = Color.white;
        dummyImage.sprite = SpriteCache.Inst.GetSprite("Map_radar_ship");
        dummyImage.SetNativeSize();


        // Keyed by the new Image, so registering the same warship twice gives it two markers.
        _shipKeepers.Add(dummyImage, keeper);
    }
    #endregion
}

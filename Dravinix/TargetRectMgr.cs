/*
 * Keeps one pooled TargetRect for each living unit that is not the player's own. Each LateUpdate
 * it gives a marker to any newly seen living unit, taking it from a queue of inactive markers or
 * instantiating a new one when the queue is empty. It then updates every marker and returns to the
 * queue each one whose unit has died or vanished. Flag and ship markers are instantiated on
 * request and never enter the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class TargetRectMgr : MonoSingleton<TargetRectMgr>
{
    /// <summary>
    /// Construct instantiates this many markers up front, and both collections start at this
    /// capacity.
    /// </summary>
    private static int PreInitSize = 5;

    private readonly Queue<TargetRect> _availableTargetRects = new Queue<TargetRect>(PreInitSize);
    private readonly Dictionary<int, TargetRect> _targetRects = new Dictionary<int, TargetRect>(PreInitSize);

    private TargetRect _targetRectPrefab;

    private Canvas canvas;

    List<int> removeCache = new List<int>();

    protected override void Construct()
    {
        _targetRectPrefab = Loader.TargetRectLoader();

        for (var i = 0; i < PreInitSize; i++)
        {
            var rect = Instantiate(_targetRectPrefab, transform, false);
            // An inactive marker is parked far above the canvas, so it is out of view even before
            // InitTarget runs.
            rect.transform.localPosition = Vector3.up * 100000;
            rect.gameObject.SetActive(false);
            _availableTargetRects.Enqueue(rect);
        }

        canvas = GetComponent<Canvas>();
    }


    public TargetRect GetTargetRect(int hashCode)
    {
        // Returns null when no marker is assigned to that hash code.
        return _targetRects.ContainsKey(hashCode) ? _targetRects[hashCode] : null;
    }

    private void LateUpdate()
    {
        bool needRefresh = false;


        bool gradualAddRect = true;
        if (gradualAddRect)
        {
            foreach (var unit in BattleContext.GetAllUnits())
            {
                // Units are keyed by HashCode, and a unit that is the player's own, dead, or
                // already marked is skipped, so each unit has at most one marker.
                if (!unit.IsMyself && unit.Action.IsAlive && !_targetRects.ContainsKey(unit.HashCode))
                {
                    TargetRect targetRect;
                    if (_availableTargetRects.Count > 0)
                    {
                        targetRect = _availableTargetRects.Dequeue();
                    }
                    else
                    {
                        targetRect = Instantiate(_targetRectPrefab, transform, false);
                        targetRect.transform.localPosition = Vector3.up * 100000;
                    }

                    targetRect.gameObject.SetActive(true);
                    targetRect.InitTarget(unit);
                    _targetRects.Add(unit.HashCode, targetRect);
                    needRefresh = true;
                }
            }
        }

        foreach (var rect in _targetRects)
        {
            var targetRect = rect.Value;
            // Removed keys go into removeCache first, because the dictionary cannot be changed
            // while it is being enumerated.
            if (gradualAddRect == false || !targetRect.UpdateTargetRect())
            {
                targetRect.gameObject.SetActive(false);
                // UnLock resets the lock visuals before the marker goes back to the pool.
                targetRect.UnLock();
                _availableTargetRects.Enqueue(targetRect);
                removeCache.Add(rect.Key);
            }
        }

        var count = removeCache.Count;
        if (count > 0)
        {
            for(int i=0;i< count;i++)
            {
                _targetRects.Remove(removeCache[i]);
            }
            removeCache.Clear();
        }


        //注册飞行载体-刷新Canvas
        if (needRefresh)
        {
            // Turning the canvas off and on again forces it to rebuild after new markers were
            // added.
            RefreshCanvas();
        }
    }

    private void RefreshCanvas()
    {
        if (canvas != null)
        {
            canvas.enabled = false;
            canvas.enabled = true;
        }
    }

    /// <summary>
    /// 注册飞行载体
    /// </summary>
    public void RegisterFlag(FlagHierarchyKeeper flagHierarchyKeeper)
    {
        var rect = Instantiate(Loader.FlagTargetRectLoader(), transform, false);

        // Flag markers are not stored in _targetRects, so this manager never updates, pools or
        // removes them.
        rect.InitTarget(flagHierarchyKeeper);
    }

    /// <summary>
    /// 注册军舰
    /// </summary>
    public ShipTargetRect RegisterShip(Warship warship)
    {
        var rect = Instantiate(Loader.ShipTargetRectLoader(), transform, false);

        // The ship marker is returned hidden; the caller shows it with SetVisiable(true), and it
        // positions itself in its own LateUpdate.
        rect.InitTarget(warship);
        return rect;
    }

    public override void Release()
    {
    }
}

/*
 * Base for player and enemy planes. It keeps the decoy and colored-smoke state shared by plane
 * subclasses. A decoy salvo is a coroutine that launches five pooled decoys behind the plane and
 * opens a time window during which IsDecoyActive is true. Colored smoke effects are pooled per
 * color id and paused or resumed according to a release result. Subclasses supply GetSpeed and
 * write the four missile fire times, which DestroyUnit resets.
 */
using Dravinix;
using ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class PlaneActionBase : MirrorActionBase
{
    public int PlaneId;
    public Dravinix.PlaneProperty PlaneProperty;
    public ObscuredInt LastDecoyFireId;

    #region Abstract Methods

    public abstract float GetSpeed();

    #endregion

    #region variant..

    /// <summary>
    /// 干扰特效存活时间
    /// </summary>
    private float decoyToTime;
    
    /// <summary>
    /// -1000 puts the last fire far in the past, so a subclass using these times treats every slot
    /// as long since fired.
    /// </summary>
    protected ObscuredFloat LeftMissileFireTime = -1000f;
    protected ObscuredFloat RightMissileFireTime = -1000f;
    protected ObscuredFloat LeftMissileGrFireTime = -1000f;
    protected ObscuredFloat RightMissileGrFireTime = -1000f;

    #endregion

    #region parameters..

    /// <summary>
    /// 释放诱弹的参数字典
    /// </summary>
    protected readonly Dictionary<byte, object> DecoyFireParameters = new Dictionary<byte, object>(6);

    #endregion

    #region colorsmoke..

    protected Dictionary<int, ColorSmoke> colorSmokeDic = new Dictionary<int, ColorSmoke>();

    #endregion

    /// <summary>
    /// 诱弹属性
    /// </summary>
    public DecoyProperty DecoyProperty { get; protected set; }
    
    #region protected methods..

    /// <summary>
    /// 释放诱弹
    /// </summary>
    protected void DecoyFire_Base()
    {
        // StartCoroutine cannot run on an inactive object, so an inactive plane fires no decoys.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        StartCoroutine(FireDecoy());
    }

    protected void ReleaseColorSmoke_Base(int colorId,int releaseResult, float effectSustain)
    {
        ColorSmoke colorsmoke = null;
        colorSmokeDic.TryGetValue(colorId, out colorsmoke);
        // One effect is created per color id and then reused. Later calls only refresh its
        // duration and pause state.
        if (colorsmoke == null)
        {
            // This is a direct cast, so Keeper must be a PlaneHierarchyKeeper. A missing SP point
            // makes the smoke follow the plane's own transform instead.
            var targetPoint = ((PlaneHierarchyKeeper) Keeper).SP;
            targetPoint = targetPoint == null ? transform : targetPoint;
            colorsmoke = UnityObjectPool.GenericPoolManager<ColorSmoke>.CreatePooled(this.transform.position, Quaternion.identity);
            colorSmokeDic[colorId] = colorsmoke;
            colorsmoke.StartEffect(UnitManager, targetPoint, colorId, effectSustain);
        }
        colorsmoke.ResetEffectSustain(effectSustain);
        // Result values 1 and 3 play the effect; every other value leaves it paused.
        if (releaseResult == 1 || releaseResult == 3)
        {
            colorsmoke.PauseEffect(false);
        }
        else
        {
            colorsmoke.PauseEffect(true);
        }
    }

    #endregion

    #region public..

    public ColorSmoke GetActiveColorSmoke(int colorId)
    {
        ColorSmoke result = null;
        if (colorSmokeDic.TryGetValue(colorId, out result))
        {
            // An entry that exists but is no longer active returns null, as a missing entry does.
            if (result.IsActive)
            {
                return result;
            }
        }

        return null;
    }

    public float GetColorSmokeRemain(int colorId)
    {
        ColorSmoke colorsmoke = null;
        if (colorSmokeDic.TryGetValue(colorId, out colorsmoke))
        {
            if (colorsmoke.IsActive)
            {
                return colorsmoke.Remain;
            }
        }

        return 0f;
    }

    public void ClearColorSmoke(int id)
    {
        // Only the dictionary entry is removed. The effect object is not returned to its pool
        // here, and the next release for this id creates a new one.
        colorSmokeDic.Remove(id);
    }
    public ColorSmoke FindActiveColorSmoke()
    {
        // Returns the first active, unpaused effect in dictionary enumeration order.
        foreach (var item in colorSmokeDic)
        {
            var colorsmoke = item.Value;
            if (colorsmoke.IsActive && colorsmoke.IsPause == false)
            {
                return colorsmoke;
            }
        }
        return null;
    }

    #endregion

    #region UnitAction

    /// <summary>
    /// 销毁单位
    /// </summary>
    public override void DestroyUnit()
    {
        base.DestroyUnit();
        // Resetting on destroy means a revived plane starts with every missile slot treated as
        // long since fired.
        LeftMissileFireTime = -1000f;
        RightMissileFireTime = -1000f;
        LeftMissileGrFireTime = -1000f;
        RightMissileGrFireTime = -1000f;
    }

    #endregion

    #region Decoy..
   
    private IEnumerator FireDecoy()
    {
        if (ActiveDecoyList == null)
        {
            ActiveDecoyList = new List<DecoyOne>();
        }
        // Clearing the list drops the previous salvo's decoys from distance checks, even if they
        // are still flying.
        ActiveDecoyList.Clear();

        var forwardSpeed = GetSpeed();

        var trans = Keeper.Root;

        //播放音频
        UnitsAudioHelper.PlayClip($"Decoy_fire_{DecoyProperty.Id}",transform.position);

        // Five decoys leave 0.2 s apart, so the salvo spans about 0.8 s. It stops early if the
        // plane dies.
        for (int i = 0; i < 5; i++)
        {
            if (!IsAlive)
            {
                break;
            }
            // Each decoy inherits half the plane's forward speed, e.g. speed 200 gives 100
            // forward. It also gets 10 to 20 to a random side and 3 to 8 downward.
            var initSpeed = forwardSpeed * 0.5f * trans.forward;

            var hSpeed = Random.Range(10f, 20f);
            var vSpeed = Random.Range(3f, 8f);

            hSpeed *= Random.Range(0, 100) < 50 ? -1 : 1;

            vSpeed *= -1;

            initSpeed += trans.right * hSpeed;
            initSpeed += trans.up * vSpeed;

            var ed = UnityObjectPool.GenericPoolManager<DecoyOne>
                .CreatePooled(trans.position, Quaternion.identity);
            ActiveDecoyList.Add(ed);
            ed.StartMove(UnitManager.HashCode, DecoyProperty.Id, initSpeed);

            // The window is set only when none is running, so a salvo fired during an active
            // window does not extend it.
            if (!IsDecoyActive)//当前不是干扰状态，得标记状态
            {
                decoyToTime = Time.time + DecoyProperty.Sustain;
            }

            yield return Yielders.GetWaitForSeconds(0.2f);
        }

        yield return Yielders.EndOfFrame;
    }
    
    public void TestFireDecoy()
    {
        StartCoroutine(FireDecoy());
    }

    public float DecoyEffect
    {
        // Returns 0 when no decoy property is assigned.
        get { return DecoyProperty == null ? 0f : (float) DecoyProperty.Effect; }
    }

    /// <summary>
    /// 是否激活了诱弹的状态
    /// </summary>
    public bool IsDecoyActive
    {
        get { return Time.time < decoyToTime; }
    }

    /// <summary>
    /// 当前释放的诱弹列表
    /// </summary>
    public List<DecoyOne> ActiveDecoyList { get; private set; }

    /// <summary>
    /// 获取最近的诱弹的距离
    /// </summary>
    /// <returns></returns>
    public float GetNearestDecoyDistance()
    {
        if (ActiveDecoyList == null)
        {
            return float.MaxValue;
        }

        var minDistance = float.MaxValue;
        foreach (var decoy in ActiveDecoyList)
        {
            // The check skips entries whose Unity object has been destroyed. A null, empty or
            // fully destroyed list yields float.MaxValue.
            if (decoy)
            {
                var distance = (decoy.transform.position - Keeper.Root.position).magnitude;
                minDistance = Mathf.Min(minDistance, distance);
            }
        }

        return minDistance;
    }

    #endregion
}

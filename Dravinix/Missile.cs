/*
 * Drives a pooled, Photon-networked homing missile from launch to unspawn. MoveForward resets the
 * flight state and starts it. Each Update then steers in two phases, first toward a predicted
 * point and then straight at the target, moves at constant speed and counts down its life. When
 * the local player is the target, it also blinks a radar arrow and plays warning sounds, using the
 * static Radar.isIncoming flag that all missiles share. Hits, lifetime expiry and the unspawn RPC
 * all return the object to MissilePool, and the move flag makes sure this happens only once per
 * flight.
 */
using UnityEngine;
using System.Security.Cryptography;

[RequireComponent(typeof(PhotonView))]
public class Missile : Photon.MonoBehaviour
{
    public string missileType;
    public Transform target;
    public float colliderSize = 30f;
    /// <summary>
    /// World units per second; MoveForward stores its inverse in speedModule so that distance times
    /// speedModule gives flight time, e.g. 1400 units at 700 gives 2 s.
    /// </summary>
    public float speed = 700f;
    /// <summary>
    /// 旋转角速度限定
    /// </summary>
    public float limitRotateAngle1 = 40f;
    /// <summary>
    /// Degrees per second for the step2 turn; it is also used in the step2 give-up test.
    /// </summary>
    public float limitRotateAngle2 = 60f;
    /// <summary>
    /// Once the missile is this close to the target, steering switches from step1 to step2.
    /// </summary>
    public float step2Distance = 1500f;

    /// <summary>
    /// 存活时间
    /// </summary>
    public float liveTime = 7f;

    /// <summary>
    /// 目标与导弹方向角度超过该值，跟踪终止。
    /// </summary>
    public float maxRotateAngle = 90f;

    /// <summary>
    /// 目标角色的速度和距离系数
    /// </summary>
    public float timeModules = 1.5f;

    /// <summary>
    /// 跟踪目标角色的速度，固定值
    /// </summary>
    private float targetSpeed = 250f;
    public ParticleEmitter missileEmit;
    public ParticleRenderer missileRender;
    public ParticleAnimator missileAnimator;
    public Transform redHead;

    public Transform damageTransform;
    public float damage;
    public string damageName;
    public bool isLocal;

    public Transform myTransform;
    public BoxCollider myCollider;
    public bool step1;
    public bool step2;

    private float angle;
    private float distance;
    private Vector3 direction;
    private Vector3 targetNextPosition;
    private Vector3 nextDirection;
    private bool isHited;
    private float t;
    /// <summary>
    /// Remaining life in seconds, refilled from liveTime on each launch.
    /// </summary>
    private float liveTimeTemp;

    /// <summary>
    /// 保持导弹的初始方向（发射的方向）
    /// </summary>
    private Vector3 preMissileForward;

    /// <summary>
    /// 从导弹的初始方向到现在的方向总共转了多少角度
    /// </summary>
    private float totleRotateAngle;
    /// <summary>
    /// True only while flying. EndMoveForward and ReceiveUnspawnMessage check and clear it, so
    /// whichever runs first does the unspawn.
    /// </summary>
    private bool move = false;
    /// <summary>
    /// Remembers the launch target after tracking is dropped, so a later collision can still count
    /// as a hit.
    /// </summary>
    private Transform preTarget;
    /// <summary>
    /// Reused object that is sent to the target every frame, with this missile as source and the
    /// target as destination.
    /// </summary>
    MissileInfo missileInfo = new MissileInfo();
    public GameObject arrowPrefab;
    private GameObject arrow;
    private ArrowBehaviour arrowBehaviour;
    private Transform radar;
    private Vector3 arrowLocalPosition = new Vector3(0, -50f, 0);
    public GameObject player;

    public bool isInRing;
    public float speedModule;

    /// <summary>
    /// These listeners are removed in OnDestroy. The radar arrow is built once per missile
    /// instance, so a pooled missile reuses its arrow across launches.
    /// </summary>
    void Awake()
    {
        Messenger.AddListener("StartScene", StartScene);
        Messenger.AddListener("GameOver", GameOver);
        Messenger<GameObject>.AddListener("PlayerInit", PlayerInit);
        arrowPrefab = (GameObject)Resources.Load("Prefabs/MenuPrefabs_HD/MissileArrowRadar", typeof(GameObject));
        arrow = (GameObject)Instantiate(arrowPrefab);
        arrow.name = "MissileArrow";
        arrowBehaviour = arrow.GetComponent<ArrowBehaviour>();
        radar = GameObject.Find("/UI/Radar").transform;
        arrow.transform.parent = radar;
        arrow.transform.localPosition = arrowLocalPosition;
        // The local player object is looked up by a name equal to the user id; PlayerInit replaces
        // it when the player spawns later.
        player = GameObject.Find(UserProfile.inst.id.ToString());
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("PlayerInit", PlayerInit);
        Messenger.RemoveListener("StartScene", StartScene);
        Messenger.RemoveListener("GameOver", GameOver);
    }

    void GameOver()
    {
        EndMoveForward();
    }
    void StartScene()
    {
        // A destroyed arrow is false under Unity's object check, so a new hidden arrow is built,
        // for example after a scene change.
        if (!arrow)
        {
            arrow = (GameObject)Instantiate(arrowPrefab);
            arrowBehaviour = arrow.GetComponent<ArrowBehaviour>();
            arrowBehaviour.Hide(true);
            radar = GameObject.Find("Radar").transform;
            arrow.transform.parent = radar;
            arrow.transform.localPosition = arrowLocalPosition;
        }
    }


    void PlayerInit(GameObject obj)
    {
        player = obj;
    }

    /// <summary>
    /// Call after myTransform, target and the damage fields are set for this launch; it clears the
    /// previous flight's flags before starting a new one.
    /// </summary>
    public void MoveForward()
    {
        move = false;
        step1 = false;
        step2 = false;


        liveTimeTemp = liveTime;
        isHited = false;

        preMissileForward = myTransform.forward;

        speedModule = 1f / speed;
        if (target)
        {
            // DontRequireReceiver lets targets that have no SetBeFiring handler be fired at
            // without a Unity error.
            target.SendMessage("SetBeFiring",
                     SendMessageOptions.DontRequireReceiver);
            missileInfo.destTF = target;
            missileInfo.srcTF = transform;
            preTarget = target;
            targetSpeed = 250f;
            if (player && target == player.transform)
            {
                arrowBehaviour.setSrcAndTargetTF(ArrowType.MissileArrow, player.transform, myTransform, "Missile");
                // Only the missile that switches the shared flag on gets canFlash, so a second
                // missile on the player does not also drive the blinking and sound; Update retries
                // each frame while the flag is off.
                if (!Radar.isIncoming)
                {
                    Radar.isIncoming = true;
                    canFlash = true;
                }
            }
        }
        else
        {
            arrowBehaviour.srcTF = null;
            arrowBehaviour.Hide(true);
            preTarget = null;
        }
        move = true;
        step1 = true;
    }

    public bool isAI;
    public string alias;
    public Camps camp;
    void Update()
    {
        // A zero frame time, for example while paused, skips everything, including steering,
        // timers and the target message.
        if (Time.deltaTime == 0)
        {
            return;
        }
        if (!Radar.isIncoming && player && target == player.transform)
        {
            Radar.isIncoming = true;
            canFlash = true;
        }
        if (player && target == player.transform)
        {
            if (canFlash)
            {
                // Squared distance avoids a square root: beyond 1000 units the warning sound
                // repeats every 0.5 s, closer every 0.12 s.
                if ((myTransform.position - target.position).sqrMagnitude > 1000 * 1000)
                {
                    playSoundInterval = 0.5f;
                }
                else
                {
                    playSoundInterval = 0.12f;
                }
                // Every textFlahsTime (0.5 s), the alpha toggles between 1 and 0.2 and the arrow
                // toggles its visibility, which makes it blink.
                if (textFlahsTimeInterval <= 0)
                {
                    if (color.a == 1)
                    {
                        color.a = 0.2f;
                    }
                    else
                    {
                        color.a = 1f;
                    }
                    if (arrowBehaviour.isHide())
                    {
                        arrowBehaviour.Hide(false);
                    }
                    else
                    {
                        arrowBehaviour.Hide(true);
                    }
                    textFlahsTimeInterval = textFlahsTime;
                }
                if (playUpdateInterval <= 0)
                {
                    SoundManager.inst.PlayIncomingSound("MissileIncomingSound");
                    playUpdateInterval = playSoundInterval;
                }
                playUpdateInterval -= Time.deltaTime;
                textFlahsTimeInterval -= Time.deltaTime;
            }
        }
        else
        {
            // If the target is no longer the local player, release the shared flag, but only when
            // this missile was the one holding it.
            if (canFlash)
            {
                canFlash = false;
                Radar.isIncoming = false;
                if (arrowBehaviour)
                {
                    arrowBehaviour.Hide(true);
                    arrowBehaviour.srcTF = null;
                }
            }
        }
        if ((bool)MonoSingleton<CameraManager>.inst.CurrentCamera)
        {
            // Copying the camera's rotation keeps the redHead transform facing the camera.
            redHead.rotation = MonoSingleton<CameraManager>.inst.CurrentCamera.transform.rotation;
        }

        if (move)
        {
            // EndMoveForward clears the step flags, so steering below is skipped, but the
            // Translate and countdown in this block still run once this frame.
            if (liveTimeTemp <= 0)
            {
                EndMoveForward();
            }

            #region step1
            // Lead pursuit. For example, at 2100 units and speed 700, t is 3 s, so the aim point
            // is 250*3*1.5 = 1125 units ahead along the target's forward. The turn is capped at 40
            // degrees per second.
            if (step1 && target)
            {
                direction = target.position - myTransform.position;
                distance = direction.magnitude;

                //计算到达终点需要的时间（导弹的速度是恒定的）
                t = distance * speedModule;

                //计算导弹飞行t时间后的飞机位置
                targetNextPosition = target.position + target.forward
                    * targetSpeed * t * timeModules;

                // 计算自己到飞机终点的方向
                nextDirection = targetNextPosition - myTransform.position;
                // LookRotation of a zero vector is undefined, so the rotation is skipped when the
                // aim point coincides with the missile.
                if (nextDirection != Vector3.zero)
                {
                    myTransform.rotation = Quaternion.RotateTowards(
                          myTransform.rotation,
                          Quaternion.LookRotation(nextDirection),
                           limitRotateAngle1 * Time.deltaTime);
                }
                // The total turn is measured from the launch direction, not from last frame; once
                // it passes 90 degrees the target is dropped.
                totleRotateAngle = Vector3.Angle(myTransform.forward, preMissileForward);
                //和目标方向相差超过一定值,目标无效
                if (totleRotateAngle > maxRotateAngle)
                {
                    SetTargetNull();
                }

                //离开step1的阶段
                if (distance <= step2Distance)
                {
                    step1 = false;
                    step2 = true;
                }
            }
            #endregion

            #region step2
            // Close range: the missile aims at the target's current position instead of a
            // predicted one, and turns faster.
            if (step2 && target)
            {
                direction = target.position - myTransform.position;

                //面向目标
                angle = Vector3.Angle(myTransform.forward, direction);
                if (direction != Vector3.zero)
                {
                    myTransform.rotation
                        = Quaternion.RotateTowards(myTransform.rotation,
                         Quaternion.LookRotation(direction),
                         limitRotateAngle2 * Time.deltaTime);
                }

                totleRotateAngle = Vector3.Angle(myTransform.forward, preMissileForward);

                //和目标方向相差超过一定值,目标无效
                if (totleRotateAngle > maxRotateAngle || angle > limitRotateAngle2 *
                    step2Distance * speedModule)
                {
                    SetTargetNull();
                }
            }
            #endregion

            // Moves along the missile's own forward axis at constant speed, whether or not it has
            // a target.
            myTransform.Translate(0, 0, speed * Time.deltaTime);
            liveTimeTemp -= Time.deltaTime;
        }
        if (target)
        {
            //给目标发送一个消息，告知目标正在被跟踪，方便目标做出相应处理
            missileInfo.distanceSqrm = Vector3.SqrMagnitude(target.position - transform.position);
            target.SendMessage("SetBeFiringDistance", missileInfo,
                  SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Only acts while flying. It clears particles, hides the arrow, releases the shared flag if
    /// held, and returns the object to the pool.
    /// </summary>
    void EndMoveForward()
    {
        if (move)
        {
            move = false;
            step1 = false;
            step2 = false;
            missileEmit.ClearParticles();
            if (arrowBehaviour)
            {
                arrowBehaviour.srcTF = null;
                arrowBehaviour.Hide(true);
            }
            if (canFlash)
            {
                canFlash = false;
                Radar.isIncoming = false;
            }
            MonoSingleton<PoolManager>.inst.Pools["MissilePool"].Unspawn(gameObject);
        }
    }


    /// <summary>
    /// Stops tracking, but preTarget is kept, so OnTriggerEnter can still count a hit on the
    /// original target.
    /// </summary>
    void SetTargetNull()
    {
        if (arrowBehaviour)
        {
            arrowBehaviour.srcTF = null;
            arrowBehaviour.Hide(true);
        }
        if (canFlash)
        {
            canFlash = false;
            Radar.isIncoming = false;
        }
        target = null;
    }

    /// <summary>
    /// Network counterpart of EndMoveForward; it also clears move so the missile is unspawned only once.
    /// </summary>
    [RPC]
    public void ReceiveUnspawnMessage(string data)
    {
        // Unlike EndMoveForward, this leaves step1 and step2 as they are; MoveForward resets them
        // on the next launch.
        if (move)
        {
            move = false;
            missileEmit.ClearParticles();
            if (arrowBehaviour)
            {
                arrowBehaviour.srcTF = null;
                arrowBehaviour.Hide(true);
            }
            if (canFlash)
            {
                canFlash = false;
                Radar.isIncoming = false;
            }
            MonoSingleton<PoolManager>.inst.Pools["MissilePool"].Unspawn(gameObject);
        }
    }

    [RPC]
    public void ReceiveTaregtMessage(string data)
    {
        // Drops the target the same way SetTargetNull does, but it is called over the network.
        arrowBehaviour.srcTF = null;
        arrowBehaviour.Hide(true);
        target = null;
        if (canFlash)
        {
            canFlash = false;
            Radar.isIncoming = false;
        }
    }

    /// <summary>
    /// Ignores the shooter and its parent, and handles only the first target, water or terrain contact per flight.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (damageTransform)
        {
            if (col.transform == damageTransform)
                return;

            if (damageTransform.parent != null && col.transform == damageTransform.parent)
                return;
        }

        if (isHited)
        {
            return;
        }

        // A target dropped while steering is restored here, so flying into it still does damage.
        if (target == null && preTarget != null)
        {
            target = preTarget;
        }
        if (target)
        {
            // A hit counts on the target itself or on a direct child collider of it.
            if (col.transform == target || col.transform.parent == target)
            {
                isHited = true;
                ApplyDamage(target);
                EndMoveForward();
            }
        }
        // Water is matched by object name and terrain by tag. The terrain explosion is placed 100
        // units back along the flight path.
        if (col.transform.name == "Water")
        {
            isHited = true;
            SoundManager.inst.PlayMissileExplosionSound("MissileExplosionSound_Water");
            ExplosionManager.inst.MissileToTerrainExplosion(myTransform.position);
            EndMoveForward();
        }
        else if (col.tag == "Terrain")
        {
            isHited = true;
            SoundManager.inst.PlayMissileExplosionSound("MissileExplosionSound");
            ExplosionManager.inst.MissileToTerrainExplosion(myTransform.position - myTransform.forward * 100f);
            EndMoveForward();
        }

    }

    /// <summary>
    /// With a nonzero x2 chance, Utils.Choose picks index 0, 1 or 2 from the normal, double and
    /// remaining weights: 0 keeps the multiplier 1, 1 doubles damage, and 2 halves it.
    /// </summary>
    private void ApplyDamage(Transform target)
    {
        float realDamage = 1f;
        if (x2DamageProbability != 0)
        {
            int i = Utils.Choose(new float[] { normalDamageProbability, x2DamageProbability, 1 - normalDamageProbability - x2DamageProbability });
            if (i == 0)
            {
                realDamage = 1;
            }
            else if (i == 1)
            {
                realDamage = 2;
                damage *= realDamage;
            }
            else
            {
                realDamage = 0.5f;
                damage *= realDamage;
            }
        }
        // Both the scaled damage and its multiplier are broadcast, together with the shooter's
        // alias and camp.
        Messenger<float, float, string, Transform, int, string, Camps>.Broadcast("WeaponApplyDamage", damage, realDamage, damageName, target, 0, alias, camp);
    }


    /// <summary>
    /// Setting this to 0 turns the damage roll off, and the multiplier stays 1.
    /// </summary>
    public float x2DamageProbability = 0.5f;
    public float normalDamageProbability = 0.7f;

    /// <summary>
    /// playSoundInterval is the current sound period chosen by distance; playUpdateInterval counts
    /// down to the next sound.
    /// </summary>
    private float playSoundInterval;
    private float playUpdateInterval;

    /// <summary>
    /// True only while this missile holds Radar.isIncoming; each path that clears it also clears
    /// the shared flag.
    /// </summary>
    public bool canFlash;
    public Color color;
    private float textFlahsTime = 0.5f;
    public float textFlahsTimeInterval; 
}

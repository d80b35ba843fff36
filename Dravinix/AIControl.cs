/*
 * Drives one AI plane each frame. On the master client, while the game is neither paused nor over,
 * it ticks the AI entity's state machine and then moves the transform along its local z axis at
 * the entity's current speed. InitOnBuild must run after UnitManager is set, because it reads the
 * plane action from it to build the entity. ClearEntity undoes the BattleContext registration, and
 * an enabled BossAnimation suppresses the forward movement.
 */
using UnityEngine;
using Dravinix;

// IA运动逻辑
public class AIControl : MonoBehaviour
{
    private Transform thisTransform;
    public UnitManager UnitManager;

    public AIPlaneAction PlaneAction { get; private set; }

    private IAIPlaneEntity iEntity = null;

    private BossAnimation bossAnim;

    private void Awake()
    {
        thisTransform = transform;
        bossAnim = GetComponent<BossAnimation>();
    }

    private void Update()
    {
        // Only the master client simulates AI, so other clients skip both decision making and
        // movement.
        if (!BattleContext.IsMasterClient)
        {
            return;
        }

        if (TimeEx.IsPaused)
        {
            return;
        }

        if (BattleManager.IsGameOver)
        {
            return;
        }

        if (iEntity != null)
        {
            iEntity.ExecuteMachine();
        }
        // The state machine still ticks while the boss animation plays; only the translation is
        // skipped, so the animation owns the position.
        if (bossAnim != null && bossAnim.enabled)
        {
            return;
        }
        thisTransform.Translate(0f, 0f, GetCurrentSpeed() * Time.deltaTime);
    }

    private void OnDestroy()
    {
        ClearOnDestroy();
    }

    // 初始化飞机AI实体
    private void InitAiEntity(int aiID)
    {
        // Clears any existing entity first, so initialising twice does not leave a stale
        // BattleContext registration.
        ClearEntity();

        // For example, ID 20001 builds an AIPlaneEntity registered with BattleContext, while 20000
        // or lower builds an unregistered AIEntity.
        bool isStableAI = aiID > 20000;
        if (isStableAI)
        {
            var entity = new AIPlaneEntity(PlaneAction, this);
            BattleContext.AddAiPlaneEntity(entity);
            iEntity = entity;
        }
        else
        {
            iEntity = new AIEntity(PlaneAction);
        }
    }

    public float GetCurrentSpeed()
    {
        if (iEntity != null)
        {
            return iEntity.CurrentSpeed;
        }
        else
        {
            return 0;
        }
    }

    // 飞机创建时初始化
    public void InitOnBuild()
    {
        this.PlaneAction = (AIPlaneAction)this.UnitManager.Action;
        this.InitAiEntity(this.PlaneAction.AiID);
    }

    // 飞机销毁前清空
    public void ClearOnDestroy()
    {
        this.ClearEntity();
    }

    private void ClearEntity()
    {
        if (iEntity != null)
        {
            var aiEntity = iEntity as AIPlaneEntity;
            if (aiEntity != null)
            {
                aiEntity.MajorStateMachine.ClearAllState();
                BattleContext.RemoveAiPlaneEntity(aiEntity);
            }
        }
    }

    private void OnValidate()
    {
        // OnValidate runs in the editor when the component's values change, so this fills
        // UnitManager from the same GameObject before InitOnBuild needs it.
        this.UnitManager = GetComponent<UnitManager>();
    }
}

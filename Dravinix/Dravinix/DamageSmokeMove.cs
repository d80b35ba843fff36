/*
 * Shows and hides a damage-smoke particle effect that follows a target transform while active.
 * Init binds the target and resets the effect to hidden. WoundedEnable shows the smoke for
 * woundEnableTime seconds. BeforeDeadEnable shows it with no timer and latches isBeforeDead, so
 * later wound calls cannot start a hide timer until Init runs again.
 */
using UnityEngine;

//l 此组件与损坏冒烟组合
//l 控制损坏冒烟出现
namespace Dravinix
{
    public class DamageSmokeMove : MonoBehaviour
    {
        public Transform target;//目标飞机


        public Transform myTransform;

        public ParticleEmitter emit;

        public ParticleRenderer particleRender;//此组组件与损坏冒烟组合，用来控制损坏冒烟的显示和消失

        //l 损伤冒烟是否激活
        public bool isActive = false;

        private bool isBeforeDead;

        /// <summary>
        /// Seconds the wound smoke stays visible, counted from the most recent WoundedEnable call.
        /// </summary>
        private float woundEnableTime = 3f;

        void Awake()
        {
            myTransform = transform;
            emit = myTransform.GetComponent<ParticleEmitter>();
            particleRender = myTransform.GetComponent<ParticleRenderer>();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (target && isActive)
            {
                myTransform.position = target.position;//让损伤冒烟跟随飞机
                myTransform.rotation = target.rotation;
            }
        }

        public void WoundedEnable()
        {
            if (!isBeforeDead)
            {
                particleRender.enabled = true;
                emit.enabled = true;

                isActive = true;

                // Cancelling first restarts the countdown, so smoke from repeated hits lasts three
                // seconds after the latest hit instead of vanishing early.
                CancelInvoke("Disappear");

                Invoke("Disappear", woundEnableTime);
            }
        }

        public void BeforeDeadEnable()
        {
            if (!isBeforeDead)
            {
                isBeforeDead = true;
                // Drops any pending hide from an earlier wound, so the pre-death smoke stays on.
                CancelInvoke("Disappear");
                // Clears leftover wound particles so the pre-death smoke starts fresh.
                emit.ClearParticles();
                particleRender.enabled = true;
                emit.enabled = true;

                isActive = true;
            }
        }

        void Disappear()
        {
            particleRender.enabled = false;
            emit.enabled = false;

            isActive = false;
            emit.ClearParticles();
        }

        public void Init(Transform target)
        {
            this.target = target;
            emit.ClearParticles();
            particleRender.enabled = false;
            emit.enabled = false;

            isActive = false;

            isBeforeDead = false;
        }
    }
}

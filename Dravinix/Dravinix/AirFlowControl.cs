namespace Dravinix
{ 
    using UnityEngine;

    public class AirFlowControl : MonoBehaviour
    {
        private Renderer myRenderer;

        private ParticleEmitter emitter;
        private Vector3 minVelocity = new Vector3(0, 0, -30);
        private Vector3 maxVelocity = new Vector3(0, 0, -90);
        private Vector3 normalVelocity = new Vector3(0, 0, -60);

        #region UnityMsgs

        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        void Awake()
        {
            Messenger.AddListener("InDownSpeed", this.SpeedDown);
            Messenger.AddListener("InUpSpeed", this.SpeedUp);
            Messenger.AddListener("InAdjustSpeed", this.SpeedNormal);
        }

        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        void OnDestroy()
        {
            Messenger.RemoveListener("InDownSpeed", this.SpeedDown);
            Messenger.RemoveListener("InUpSpeed", this.SpeedUp);
            Messenger.RemoveListener("InAdjustSpeed", this.SpeedNormal);
        }

        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        void Start()
        {
            this.emitter = GetComponent<ParticleEmitter>();
            myRenderer = GetComponent<Renderer>();
        }


        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        void Update()
        {
            if (MonoSingleton<BattleManager>.Exist() && MonoSingleton<BattleManager>.Inst.IsInMovie)
            {
                if (myRenderer.enabled)
                    myRenderer.enabled = false;
                return;
            }

            Vector3 pos = this.transform.position;
            if (pos.y < 1000)
            {
                if (myRenderer.enabled)
                    myRenderer.enabled = false;
            }
            else
            {
                if (!myRenderer.enabled)
                    myRenderer.enabled = true;
            }
        }

        #endregion


        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        private void SpeedDown()
        {
            emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, minVelocity, Time.deltaTime);
        }

        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        private void SpeedUp()
        {
            emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, maxVelocity, Time.deltaTime);
        }

        #if HOTFIX_ENABLE
        [XLua.Hotfix]
        #endif
        private void SpeedNormal()
        {
            emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, normalVelocity, Time.deltaTime);
        }
    }
}

/*
 * Moves an air-flow particle emitter's local velocity toward a slow, fast or normal target when
 * the matching messenger event arrives, and hides its renderer while a battle movie plays.
 * Listeners are registered in Awake, but the emitter is fetched in Start, so the handlers expect
 * Start to have run first.
 */
using UnityEngine;
using Dravinix;


public class AirFlowControl : MonoBehaviour
{
    Renderer myRenderer;
    ParticleEmitter emitter;

    Vector3 minVelocity = new Vector3(0f, 0f, -30f);
    Vector3 maxVelocity = new Vector3(0f, 0f, -90f);
    Vector3 normalVelocity = new Vector3(0f, 0f, -60f); 

    void Awake()
    {
        Messenger.AddListener("InDownSpeed", SpeedDown);
        Messenger.AddListener("InUpSpeed", SpeedUp);
        Messenger.AddListener("InAdjustSpeed", SpeedNormal);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("InDownSpeed", SpeedDown);
        Messenger.RemoveListener("InUpSpeed", SpeedUp);
        Messenger.RemoveListener("InAdjustSpeed", SpeedNormal);
    }

    void Start()
    {
        emitter = GetComponent<ParticleEmitter>();
        myRenderer = renderer;
    }

    void Update()
    {

        if (BattleManager.Exist())
        {

            if(BattleManager.Inst.IsInMovie)
            {
                if(myRenderer.enabled)
                {
                    myRenderer.enabled = false;
                }
                return;
            }
        }
    }

    private void SpeedDown()   
    {
        // Each call closes only a deltaTime fraction of the gap. At 60 fps, a velocity of -60
        // moving toward -30 becomes about -59.5.
        emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, minVelocity, Time.deltaTime);
    }

    private void SpeedUp()
    {
        emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, maxVelocity, Time.deltaTime);
    }

    private void SpeedNormal()
    {
        emitter.localVelocity = Vector3.Lerp(emitter.localVelocity, normalVelocity, Time.deltaTime);
    }
}

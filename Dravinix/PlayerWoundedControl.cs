/*
 * Flies the player while wounded by feeding the fly controller's acceleration back through a
 * 20-step delay, plus a ±0.1 wobble while the wounded flag is set. StartOfPlayerWoundedControl
 * must run before the per-frame update or SetWounded, because both use the references it takes
 * from ExecuteOrder. SetWounded is reached by the "SetWounded" message or the L key. It sets
 * PlayerControl5.isWounded and starts or stops an iTween loop whose updates land in addAce.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerWoundedControl : MonoBehaviour {
 
	ExecuteOrder executeOrder;
	
	PlayerControl5 playerControl;
	ZoomCameraCombine zoomCameraCombine;
    FlyControl flyControl;

	Transform myTransform;
    Transform modelTF;
	
    Vector3 addAce;
    Vector3 currentAcceleration = Vector3.zero;
    Vector3 lastAcceleration = Vector3.zero;
    /// <summary>
    /// Holds the recent accelerations; the oldest one drives the player, which gives a lag of 20
    /// update calls.
    /// </summary>
    Queue<Vector3> accelerationQueue = new Queue<Vector3>();

	void Awake(){
		myTransform = transform;
        Messenger<bool>.AddListener("SetWounded", SetWounded);
	}
	
	public void StartOfPlayerWoundedControl(){
		executeOrder = GetComponent<ExecuteOrder>();
		zoomCameraCombine = executeOrder.zoomCameraCombine;
		playerControl = executeOrder.playerControl;
        modelTF = executeOrder.modelTF;

	}

    public void UpdateOfLangdingControl()
    {
        if (flyControl == null)
        {
            // Fetched lazily on the first update rather than in the start method.
            flyControl = playerControl.flyControl;
        }

        flyControl.OnUpdate();
        currentAcceleration = flyControl.currentAcceleration;
        currentAcceleration += addAce;
        accelerationQueue.Enqueue(currentAcceleration);

        // Until more than 20 values are queued, lastAcceleration keeps its old value, zero at
        // first; after that each call adds one value and removes one.
        if (accelerationQueue.Count > 20)
        {
            lastAcceleration = accelerationQueue.Dequeue();
        }

        Vector3 value = lastAcceleration * 0.50f;

        zoomCameraCombine.currentZoomRight = Mathf.Lerp(zoomCameraCombine.currentZoomRight, lastAcceleration.y * 15.0f, Time.deltaTime * 1.3f);
        // Eased toward −x·7 − 3, so lastAcceleration.x = 0.4 gives a target of −5.8.
        zoomCameraCombine.currentZoomUp = Mathf.Lerp(zoomCameraCombine.currentZoomUp, -lastAcceleration.x * 7.0f - 3.0f, Time.deltaTime * 1.3f);

        flyControl.setGravityMove(value, true);
        flyControl.setFighterLocal(modelTF, value, 160);
        flyControl.setFighterPosition(modelTF, 0.5f);

    }

	public void SetWounded(bool val){
        // Clearing addAce first means that turning the flag off leaves no leftover wobble.
        addAce = Vector3.zero;
        playerControl.isWounded = val;
        if (val)
        {
            // Ping-pongs each component between −0.1 and 0.1 over 2 seconds and calls ChangeAcce
            // at each step; the tween is named after the game object so that StopByName below can
            // find it.
            iTween.ValueTo(gameObject, iTween.Hash
                         ( "from", new Vector3(-0.1f, -0.1f, -0.1f)
                         , "to", new Vector3(0.1f, 0.1f, 0.1f)
                         , "time", 2.0f
                         , "name", gameObject.name
                         , "onupdatetarget", gameObject
                         , "onupdate", "ChangeAcce"
                           , "looptype", iTween.LoopType.pingPong
                         ));
            
        }
        else
        {
            iTween.StopByName(gameObject.name);
        }


		
	}


    void Update()
    {
        if (Input.GetKeyDown("l"))
        {
            SetWounded(!playerControl.isWounded);
        }
    }

    void ChangeAcce(Vector3 vec)
    {
        addAce = vec;
    }
    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SetWounded", SetWounded);
    }
}

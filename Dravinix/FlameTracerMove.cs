/*
 * Moves one particle-trailing piece. BeginMove resets it to its parent's origin, points it in a
 * random direction, and lets it slow along that heading while falling ever faster, with hotHead
 * kept facing the current camera. EndMove resets it and stops it.
 */
using UnityEngine;

public class FlameTracerMove : MonoBehaviour {
	public ParticleEmitter particleEmitter;
	public ParticleRenderer particleRenderer;
	public ParticleAnimator particleAnimator;
	public Transform hotHead;
	public float maxSpeedZ = 100;
	float speedZ = 0;
	float gravitySpeed = 0;
	float beginTime;
	Transform myTransform;
    bool move;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	void Start () {
        Reset();
	}

	// Update is called once per frame
	void Update () {
        if (move && MonoBehaviourSingleton<CameraManager>.Exist() && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera != null)
        {
            hotHead.transform.LookAt(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.position);
            beginTime += Time.deltaTime;
            // Fall speed grows linearly with time, so after 1 s of movement the piece sinks at 10
            // units per second.
            gravitySpeed = 10f * beginTime;
            speedZ = Mathf.Lerp(speedZ, 0, Time.deltaTime);
            // Forward push is in local space and the fall is in world space, so the drop stays
            // straight down whatever the random heading.
            myTransform.Translate(new Vector3(0, 0, speedZ * Time.deltaTime), Space.Self);
            myTransform.Translate(Vector3.down * gravitySpeed * Time.deltaTime, Space.World);
        }
	}

    void Reset()
    {
        myTransform.localPosition = Vector3.zero;
        gravitySpeed = 0;
        beginTime = 0;
        speedZ = maxSpeedZ;
        particleEmitter.ClearParticles();
    }
    public void BeginMove()
    {
        Reset();
        myTransform.forward = Random.onUnitSphere;
        move = true;
    }

    public void EndMove()
    {
        Reset();
        move = false;
    }
}

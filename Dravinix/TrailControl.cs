/*
 * Drives a trail's glow. Speed-change messages nudge a value up or down, and that value is written
 * to _IlluminCol every frame, or zero during a movie.
 */
using UnityEngine;
using Dravinix;

public class TrailControl : MonoBehaviour {
    void Awake()
    {
        Messenger.AddListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.AddListener("InUpSpeed", InUpSpeed);
        Messenger.AddListener("InDownSpeed", InDownSpeed);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.RemoveListener("InUpSpeed", InUpSpeed);
        Messenger.RemoveListener("InDownSpeed", InDownSpeed);
    }

    float maxA = 1f;
    float a = 1f;
    float changeSpeed = 0.3f;

	// Use this for initialization
	void Start () {
	    // Starts from the material's current glow value.
	    a = renderer.sharedMaterial.GetFloat("_IlluminCol");
	}
	
	// Update is called once per frame
	void Update () {
        if (!BattleManager.Inst.IsInMovie)
            renderer.sharedMaterial.SetFloat("_IlluminCol", a);
        else
            renderer.sharedMaterial.SetFloat("_IlluminCol", 0f);
	}

    void InUpSpeed()
    {
        // Each call moves at most 0.3 per second of frame time, so a full 1-to-0 change over
        // per-frame calls takes about 3.3 s.
        a = Mathf.MoveTowards(a,maxA,Time.deltaTime * changeSpeed);
    }

    void InDownSpeed()
    {
        a = Mathf.MoveTowards(a, 0, Time.deltaTime * changeSpeed);
    }

    void InAdjustSpeed()
    {
        a = Mathf.MoveTowards(a, maxA, Time.deltaTime * changeSpeed);
    }
}

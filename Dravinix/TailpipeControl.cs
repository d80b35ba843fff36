/*
 * Opens and closes a plane's exhaust nozzle petals in response to speed messages, subscribing only
 * when a BattleManager exists at Awake. A speed-up message targets 15 degrees and an adjust
 * message targets 0. Each message advances one SmoothDampAngle step with a shared velocity and
 * writes the angle to every assigned petal transform.
 */
using UnityEngine;
using Dravinix;

public class TailpipeControl : MonoBehaviour
{

    /// <summary>
    /// \u5C3E\u7BA11
    /// </summary>
    public Transform l1;

    public Transform l2;
    public Transform l3;

    public Transform r1;
    public Transform r2;

    public Transform r3;

    private float velocity;
    private float tempAngle;
    /// <summary>
    /// This target angle is public but is overwritten by each message handler.
    /// </summary>
    public float tempTailpipeAngle;

    private float tailpipeAngle = 15f;
	private bool _inBattlefield = false;
    // Use this for initialization
    void Awake()
    {
        if (MonoSingleton<BattleManager>.Exist())
        {
            _inBattlefield = true;
        }
        if (!_inBattlefield)
        {
            return;
        }

        Messenger.AddListener("InUpSpeed", new Messegers.Callback(UpSpeed));
        Messenger.AddListener("InAdjustSpeed", new Messegers.Callback(AdjustSpeed));

    }
    private void OnDestroy()
    {
        if (!_inBattlefield)
        {
            return;
        }

        Messenger.RemoveListener("InUpSpeed", new Messegers.Callback(UpSpeed));
        Messenger.RemoveListener("InAdjustSpeed", new Messegers.Callback(AdjustSpeed));
    }

    void TailpipeAnim()
    {
        // Performs one damping step per call, so the petals only reach the target if the messages
        // keep coming.
        tempAngle = Mathf.SmoothDampAngle(tempAngle, tempTailpipeAngle, ref velocity, 0.2f);
        if (l1 != null)
        {
            // Pair 1 pitches about x, while pairs 2 and 3 yaw about y with opposite signs on each
            // side, so the petals open symmetrically. Unassigned petals are skipped.
            l1.localEulerAngles = new Vector3(-tempAngle, 0, 0);
        }
        if (r1 != null)
        {
            r1.localEulerAngles = new Vector3(-tempAngle, 0, 0);
        }
        if (l2 != null)
        {
            l2.localEulerAngles = new Vector3(0, -tempAngle, 0);
        }
        if (r2 != null)
        {
            r2.localEulerAngles = new Vector3(0, tempAngle, 0);
        }
        if (l3 != null)
        {
            l3.localEulerAngles = new Vector3(0, tempAngle, 0);
        }
        if (r3 != null)
        {
            r3.localEulerAngles = new Vector3(0, -tempAngle, 0);
        }
    }
    void AdjustSpeed()
    {

        tempTailpipeAngle = 0;
        TailpipeAnim();
    }

    void UpSpeed()
    {
        tempTailpipeAngle = tailpipeAngle;
        TailpipeAnim();
    }
}

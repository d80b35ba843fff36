/*
 * Runs a landing when the player's plane enters this trigger. The "SetCanLanding" message sets
 * whether landing is allowed. A plane that is allowed, no faster than 120 and pitched no more than
 * 30 degrees is handed to Update, which levels it, straightens its model and slows it until it
 * broadcasts "LandingSuccess" and destroys this object. Any other entry by the player gets 999
 * damage instead.
 */
using UnityEngine;

public class AirportTrigger : MonoBehaviour
{
    bool isLanding;//是否在着陆状态
    bool canLanding;
    Transform player;
    Transform modelTF;
    float speed;
    public bool isCarrier;

    void Awake()
    {
        Messenger<bool>.AddListener("SetCanLanding", SetCanLanding);
    }

    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SetCanLanding", SetCanLanding);
    }
    Vector3 newForward = Vector3.zero;
    void Update()
    {
        if (isLanding && player != null)
        {
            // newForward is the heading at entry with its vertical part removed, so the plane
            // turns at most 6 degrees per frame toward level flight on that heading.
            Quaternion qua = Quaternion.LookRotation(newForward);
            player.rotation = Quaternion.RotateTowards(player.rotation, qua, 6);
            modelTF.localRotation = Quaternion.Lerp(modelTF.localRotation, Quaternion.identity, Time.deltaTime * 5);
            // A carrier slows exponentially (from 120 to below 0.5 in about 2.7 seconds), a runway
            // linearly at 9 per second (about 13.3 seconds).
            if (isCarrier)
            {
                speed = Mathf.Lerp(speed, 0, Time.deltaTime * 2);
            }
            else
                speed = Mathf.MoveTowards(speed, 0, 9 * Time.deltaTime);
            player.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);

            if (speed < 0.5f)
            {
                //降落完成
                Messenger.Broadcast("LandingSuccess");
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //将玩家飞机设为降落
        if (other.gameObject.transform.root == MonoBehaviourSingleton<GameInfo>.inst.Player.transform)
        {
            // Disabling the entering collider keeps it from firing this trigger again during the
            // landing.
            other.GetComponent<BoxCollider>().enabled = false;
            MyDebug.Debug.Log("Landing!!!");
            player = MonoBehaviourSingleton<GameInfo>.inst.Player.transform;
            UnitManager um = player.GetComponent<UnitManager>();
            // canLanding starts false, so every entry fails until "SetCanLanding" has delivered
            // true.
            if (canLanding)
            {
                PlayerControl5 pc = player.GetComponent<PlayerControl5>();
                ExecuteOrder eo = player.GetComponent<ExecuteOrder>();
                speed = pc.playerSpeed;
                // This is the angle between forward and its horizontal projection, which is the
                // pitch magnitude: forward (0, 0.5, 0.866) gives 30 and still passes, 31 fails.
                float angle = Vector3.Angle(player.forward, new Vector3(player.forward.x, 0, player.forward.z));
                newForward = new Vector3(player.forward.x, 0, player.forward.z);
                if (speed > 120 || angle > 30)
                {
                    LandingFailed(um);
                    return;
                }
                else
                {
                    MyDebug.Debug.Log("speed is: " + speed + "<<<<angle is: " + angle);
                }
                isLanding = true;
                // Disabling ExecuteOrder stops its per-frame updates while this trigger moves the
                // plane.
                eo.enabled = false;
                modelTF = player.Find("Fighter");
            }
            else
            {
                LandingFailed(um);
            }
        }
    }

    void LandingFailed(UnitManager um)
    {
        um.ApplyDamage(string.Empty, 999f, DamageSource.Unknown);
    }

    void SetCanLanding(bool val)
    {
        canLanding = val;
    }


}

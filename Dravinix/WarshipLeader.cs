/*
 * Moves a group of warship transforms as one formation: ships are parented under a leader object
 * that drives forward and periodically turns toward the player, turning faster once it leaves a
 * square area around the origin. Ships join through AddWarship and leave through the
 * "RemoveWarshipFromGroup" message. Each change recenters the leader on the ships' average
 * position, and the leader destroys itself once its group is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarshipLeader : MonoBehaviour
{
    private List<Transform> warshipList=new List<Transform>();
    private const float wanderRotSpeed=1.0f;
    private const float outBountRotSpeed=30.0f;
    private const int squareBound=7000;
    private Quaternion targetRot;
    private float rotateFinishTime;
    private float moveSpeed=30.0f;
    private float rotateSustain=10f;
    /// <summary>
    /// Degrees per second used by RotateTowards; UpdateRot switches it between the two constants.
    /// </summary>
    private float curRotateSpeed=wanderRotSpeed;
    public static WarshipLeader Create(){
        var gameObj=new GameObject("WarshipLeader");
        var leader=gameObj.AddComponent<WarshipLeader>();
        return leader;
    }
    private void Awake()
    {
        Messenger<Transform>.AddListener("RemoveWarshipFromGroup",OnRemoveWarshipFromGroup);
    }
    private void OnDestroy()
    {
        Messenger<Transform>.RemoveListener("RemoveWarshipFromGroup",OnRemoveWarshipFromGroup);
    }
    void Start() {
        // First check after 10 s, then every 10 s.
        InvokeRepeating("UpdateRot",10,10);
    }
    void Update () {
        // Ships are children, so the whole group advances 30 units per second along the leader's
        // forward.
        transform.Translate(Vector3.forward*Time.deltaTime*moveSpeed);
        if (Time.time<rotateFinishTime)
        {
            transform.rotation=Quaternion.RotateTowards(transform.rotation,targetRot,curRotateSpeed*Time.deltaTime);
        }
    }

    public void AddWarship(Transform warshipTrans)
    {
        // The first ship sets the leader's pose; later ships are turned to match it so the group
        // heads one way.
        if(warshipList.Count==0)
        {
            transform.position=warshipTrans.position;
            transform.rotation=warshipTrans.rotation;
        }
        else
        {
            warshipTrans.rotation=transform.rotation;
        }
        warshipList.Add(warshipTrans);
        warshipTrans.parent=transform;
        ResetCenter();
    }
    /// <summary>
    /// 重新定义主位置，不改变战舰的位置
    /// </summary>
    private void ResetCenter()
    {
        Vector3 center=Vector3.zero;
        var count=0;
        // Moving the parent drags every child, so positions are saved first and written back
        // afterwards. Ships at x=0 and x=10 give center x=5, with y forced to 0.
        var warshipPositions=new Vector3[warshipList.Count];
        for (int i = 0; i < warshipList.Count; i++)
        {
            if(warshipList[i]!=null)
            {
                count++;
                center+=warshipList[i].position;
                warshipPositions[i]=warshipList[i].position;
            }
        }
        if(count!=0)
        {
            center.x=center.x/count;
            center.z=center.z/count;
            center.y=0;
        }
        transform.position=center;
        for (int i = 0; i < warshipList.Count; i++)
        {
            if(warshipList[i]!=null)
            {
                warshipList[i].position=warshipPositions[i];
            }
        }
    }
    private void UpdateRot()
    {
        // A new heading is only chosen after the previous turn window ends, so each turn lasts up
        // to rotateSustain seconds.
        if(Time.time>rotateFinishTime)
        {
            if(Dravinix.BattleContext.Player!=null)
            {
                //计算朝向
                var targetDir=Dravinix.BattleContext.Player.transform.position-transform.position;
                targetDir.y=0;
                targetRot=Quaternion.LookRotation(targetDir);
                rotateFinishTime=Time.time+rotateSustain;
            }
        }
        // Beyond ±7000 on x or z, the leader turns at 30 instead of 1 degree per second, and the
        // turn window runs 30 s past now.
        if(IsOutBound())
        {
            curRotateSpeed=outBountRotSpeed;
            rotateFinishTime=Time.time+outBountRotSpeed;
        }
        else
        {
            curRotateSpeed=wanderRotSpeed;
        }
    }
    /// <summary>
    /// 领队的位置是否超出边界
    /// </summary>
    private bool IsOutBound()
    {
        if (Mathf.Abs(transform.position.x)>squareBound || Mathf.Abs(transform.position.z)>squareBound)
        {
            return true;
        }
        return false;
    }
    private void OnRemoveWarshipFromGroup(Transform trans)
    {
        if(warshipList.Remove(trans))
        {
            if(trans!=null && trans.parent==transform)
            {
                trans.parent=null;
            }
            ResetCenter();
        }
        // Runs even when the transform was not in this group.
        if(warshipList.Count==0)
        {
            GameObject.Destroy(gameObject); 
        }
    }
}

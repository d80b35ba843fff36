/*
 * Simulates PvP spawn placement around the enemy transforms and moves this object to the result.
 * Update, which also runs in edit mode, and the context menu both call ResetPosAndRot. It samples
 * up to ten random points on a ring around the first enemy and takes the first one far enough from
 * the second enemy, or from the first when only one exists. Failing that, it keeps the farthest
 * sample. It then logs distances, and OnDrawGizmos draws red lines from this object to each enemy.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FogTestPvpBirthPoint : MonoBehaviour {

    /// <summary>
    /// Created on first use and reused; holds the chosen position and rotation.
    /// </summary>
    private PlayerInfo info;

    public Transform [] enemy;


    // Update is called once per frame
    void Update () {
        if( Input.GetKeyDown(KeyCode.P))
        {
            ResetPosAndRot();
        }
	}

    [ContextMenu("模拟位置生成")]
    private void ResetPosAndRot()
    {
        if( info == null)
        {
            info = new PlayerInfo();
        }
        List<Vector3> enemyPosList = AllEnemyPos();
       


        //default
        if (enemyPosList.Count <= 0)
        {
            // With no enemies, x and z are uniform in ±2500 at a fixed height of 2000.
            info.position.x = Random.Range(-2500f, 2500f);
            info.position.z = Random.Range(-2500f, 2500f);
            info.position.y = 2000f;
        }
        else
        {
            // The ring is centered on the first enemy, while distances are checked against the
            // second enemy when there is one.
            Vector3 enemyBasePos = enemyPosList[0];
            
            Vector3 enemyPos = enemyBasePos;
            if( enemyPosList.Count > 1)
            {
                enemyPos = enemyPosList[1];
            }
            // Both the reference point and every candidate sit at height 2000, so the distance
            // test ignores the enemies' heights.
            enemyPos.y = 2000f;


            // Starting at -1 guarantees the first candidate is stored, since squared distances are
            // never negative.
            float maxDis = -1f;
            int maxIndex = 0;

            float minRaidus = DataMgrSingleton<EtcParam>.Inst.pvpBirthMinR;
            float maxRaidus = DataMgrSingleton<EtcParam>.Inst.pvpBirthMaxR;
            float limitDis = DataMgrSingleton<EtcParam>.Inst.pvpBirthLimitDis;


            // At most ten attempts; if none passes the limit, the farthest sample found is kept.
            for (int i = 0; i < 10; ++i)
            {
                float raidus = Random.Range(minRaidus, maxRaidus);

                Vector2 randDir = Random.insideUnitCircle;

                // Normalizing the random in-circle point gives a direction, and the radius is
                // drawn uniformly, e.g. min 500 and max 800 put the point 500 to 800 units from
                // the base enemy.
                randDir = randDir.normalized * raidus;

                Vector3 targetPos = enemyBasePos + new Vector3(randDir.x, 0f, randDir.y);
                targetPos.y = enemyPos.y;

                // Squared distances avoid a square root; a limitDis of 1000 is compared as
                // 1,000,000.
                float distanceToEnemy = Vector3.SqrMagnitude(targetPos - enemyPos);

                if (distanceToEnemy > limitDis * limitDis)
                {
                    info.position = targetPos;
                    break;
                }
                else
                {
                    //大于最大值
                    if (distanceToEnemy > maxDis)
                    {
                        info.position = targetPos;
                        maxDis = distanceToEnemy;
                        maxIndex = i;
                    }
                }
            }


            // A result outside the horizontal limit is replaced by
            // NpcBirthPointMgr.GetClosetPostion for the reference enemy and limitDis.
            if (PlayerAutoPilot.IsOutHorizLimit(info.position))
            {
                info.position = NpcBirthPointMgr.GetClosetPostion(enemyPos, limitDis);
            }

        }




        info.rotation = Quaternion.identity;

        transform.position = info.position;
        transform.rotation = info.rotation;

        DisplayDis();
    }

    /// <summary>
    /// Skips null entries and returns an empty list when the array itself is null, which selects
    /// the random default branch.
    /// </summary>
    private List<Vector3> AllEnemyPos()
    {
        List<Vector3> enemyPosList = new List<Vector3>();
        if (enemy != null)
        {
            for (int i = 0; i < enemy.Length; ++i)
            {
                Transform enemyTrans = enemy[i];
                if (enemyTrans != null)
                {
                    enemyPosList.Add(enemyTrans.position);
                }
            }
        }

        return enemyPosList;
    }

    /// <summary>
    /// Each enemy's height is copied into pos, so the logged distance covers only x and z.
    /// </summary>
    void DisplayDis()
    {
        if( enemy != null)
        {
            Debug.Log(" >>>>>> ");
            Vector3 pos = transform.position;

            for( int i = 0;i < enemy.Length; ++i)
            {
                Vector3 enemyPos = enemy[i].position;
                pos.y = enemyPos.y;
                Debug.Log("距离 "+ enemy[i].gameObject.name+" :" + Vector3.Magnitude(enemyPos - pos));
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if( enemy != null)
        {
            for( int i =0;i < enemy.Length;++i)
            {
                Gizmos.DrawLine(transform.position, enemy[i].position);
            }
        }
    }
}

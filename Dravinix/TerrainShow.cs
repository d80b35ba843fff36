/*
 * Switches on terrain pieces gradually around the local player's plane. Awake gathers sixteen
 * inspector arrays into one list; index 0 holds terrains1, so group numbers are 1-based. After the
 * LocalPlaneBorn message supplies the plane's transform, Update chooses nine group numbers by the
 * quadrant of the plane's x/z position. It then activates one not-yet-shown object per frame from
 * those groups. A group is recorded once all its objects are active, and the work stops when
 * sixteen groups are recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerrainShow : MonoBehaviour
{
    public GameObject[] terrains1;
    public GameObject[] terrains2;
    public GameObject[] terrains3;
    public GameObject[] terrains4;
    public GameObject[] terrains5;
    public GameObject[] terrains6;
    public GameObject[] terrains7;
    public GameObject[] terrains8;
    public GameObject[] terrains9;
    public GameObject[] terrains10;
    public GameObject[] terrains11;
    public GameObject[] terrains12;
    public GameObject[] terrains13;
    public GameObject[] terrains14;
    public GameObject[] terrains15;
    public GameObject[] terrains16;

    Transform myPlaneTrans;
    /// <summary>
    /// Every set begins with groups 6, 7, 10 and 11, so those load first whatever the quadrant; the
    /// four sets together cover groups 1 to 16.
    /// </summary>
    int[] showingTerrain11 = new[] {6, 7, 10, 11, 14, 15, 16, 12, 8};
    int[] showingTerrain10 = new[] {6, 7, 10, 11, 5, 9, 13, 14, 15};
    int[] showingTerrain7 = new[] {6, 7, 10, 11, 2, 3, 4, 8, 12};
    int[] showingTerrain6 = new[] {6, 7, 10, 11, 9, 5, 1, 2, 3};

    /// <summary>
    /// Current group index and the next member in it to activate.
    /// </summary>
    private int terrianNum;
    private int terrianMemberNum;

    private List<GameObject[]> terrains = new List<GameObject[]>();
    private List<int> showedTerrains = new List<int>();

    void Awake()
    {
        terrains.Add(terrains1);
        terrains.Add(terrains2);
        terrains.Add(terrains3);
        terrains.Add(terrains4);
        terrains.Add(terrains5);
        terrains.Add(terrains6);
        terrains.Add(terrains7);
        terrains.Add(terrains8);
        terrains.Add(terrains9);
        terrains.Add(terrains10);
        terrains.Add(terrains11);
        terrains.Add(terrains12);
        terrains.Add(terrains13);
        terrains.Add(terrains14);
        terrains.Add(terrains15);
        terrains.Add(terrains16);

        Messenger<Transform>.AddListener("LocalPlaneBorn", LocalPlaneBorn);
    }

    void OnDestroy()
    {
        Messenger<Transform>.RemoveListener("LocalPlaneBorn", LocalPlaneBorn);
    }

    void Start()
    {
    }

    /// <summary>
    /// Switches on every object in every group, one per frame.
    /// </summary>
    IEnumerator showTerrains()
    {
        for (int i = 0; i < terrains.Count; i++)
        {
            for (int j = 0; j < terrains[i].Length; j++)
            {
                terrains[i][j].SetActive(true);
                yield return 0;
            }
        }
    }

    void Update()
    {
        if (myPlaneTrans != null && showedTerrains.Count < 16)
        {
            Vector3 pos = myPlaneTrans.position;
            float posX = pos.x;
            float posZ = pos.z;
            // Zero counts as non-negative, so a plane at x=0, z=0 picks showingTerrain11.
            int[] showingTerrain = showingTerrain6;
            if (posX >= 0 && posZ >= 0)
            {
                showingTerrain = showingTerrain11;
            }
            else if (posX >= 0 && posZ < 0)
            {
                showingTerrain = showingTerrain7;
            }
            else if (posX < 0 && posZ >= 0)
            {
                showingTerrain = showingTerrain10;
            }
            else if (posX < 0 && posZ < 0)
            {
                showingTerrain = showingTerrain6;
            }

            for (int i = 0; i < showingTerrain.Length; i++)
            {
                if (!showedTerrains.Contains(showingTerrain[i]))
                {
                    // Moving to another group resets the member counter, so returning to a
                    // half-finished group starts again from member 0 and spends frames on objects
                    // that are already active.
                    if (terrianNum != showingTerrain[i] - 1)
                    {
                        terrianMemberNum = 0;
                        terrianNum = showingTerrain[i] - 1;
                    }

                    if (terrianMemberNum < terrains[terrianNum].Length)
                    {
                        terrains[terrianNum][terrianMemberNum].SetActive(true);
                        terrianMemberNum++;
                        // Returning here limits the work to one activation per frame.
                        return;
                    }
                    else
                    {
                        // A finished group is recorded and the loop moves on to the next group in
                        // the same frame; an empty array is recorded at once.
                        showedTerrains.Add(showingTerrain[i]);
                    }
                }
            }
        }
    }

    void LocalPlaneBorn(Transform myPlane)
    {
        myPlaneTrans = myPlane;
    }
}

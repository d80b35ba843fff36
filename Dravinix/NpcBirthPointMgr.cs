/*
 * Picks spawn positions from two fixed tables. The first holds 25 aircraft points at height 2000,
 * on a grid with 3500 spacing out to 7000 plus four diagonal points at 5425. The second holds
 * eight warship points on the X and Z axes at height 0. Aircraft points are picked at random, as a
 * shuffled set of distinct points, or as the nearest or second-nearest point lying farther than a
 * given distance from a position. Warship points give one random anchor with further ships spread
 * in a line beside it. All methods are static and only read the tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcBirthPointMgr
{
    // 出生点数组
    private static Vector3[] birthPoints = {
        new Vector3(0, 2000, 0),
        new Vector3(0, 2000, 3500),
        new Vector3(3500, 2000, 0),
        new Vector3(0, 2000, -3500),
        new Vector3(-3500, 2000, 0),
        new Vector3(3500, 2000, 3500),
        new Vector3(3500, 2000, -3500),
        new Vector3(-3500, 2000, -3500),
        new Vector3(-3500, 2000, 3500),
        new Vector3(3500, 2000, 7000),
        new Vector3(7000, 2000, 3500),
        new Vector3(7000, 2000, -3500),
        new Vector3(3500, 2000, -7000),
        new Vector3(-3500, 2000, -7000),
        new Vector3(-7000, 2000, -3500),
        new Vector3(-7000, 2000, 3500),
        new Vector3(-3500, 2000, 7000),
        new Vector3(0, 2000, 7000),
        new Vector3(7000, 2000, 0),
        new Vector3(0, 2000, -7000),
        new Vector3(-7000, 2000, 0),

        new Vector3(-5425, 2000, 5425),
        new Vector3(5425, 2000, 5425),
        new Vector3(-5425, 2000, -5425),
        new Vector3(5425, 2000, -5425),
    };

    private static Vector3[] warshipBirthPoints =
    {
        new Vector3(3500, 0, 0),
        new Vector3(-3500, 0, 0),
        new Vector3(7000, 0, 0),
        new Vector3(-7000, 0, 0),
        new Vector3(0, 0, 3500),
        new Vector3(0, 0, -3500),
        new Vector3(0, 0, 7000),
        new Vector3(0, 0, -7000)
    };


    /// <summary>
    /// 获得随机的出生点
    /// </summary>
    static public Vector3 GetRandomBirthPoint()
    {
        return birthPoints[UnityEngine.Random.Range(0, birthPoints.Length)];
    }

    static public Vector3 GetPlayerDefaultBirthPos()
    {
        Vector3 pos = birthPoints[0];
        // The player's default spawn is the centre point lowered from 2000 to 1500.
        pos.y = 1500f;
        return pos;
    }

    /// <summary>
    /// 从出生点数组中随机取出num个不相同的点
    /// </summary>
    static public List<Vector3> GetRandomBirthPoints(int num)
    {
        var points = new List<Vector3>();
        var flags = new int[birthPoints.Length];
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = i;
        }
        // Each index is swapped with a random index from the whole array, so the first entries
        // form a random order of distinct indices.
        for (int i = 0; i < flags.Length; i++)
        {
            int rand = UnityEngine.Random.Range(0, flags.Length);
            int temp = flags[i];
            flags[i] = flags[rand];
            flags[rand] = temp;
        }
        for (int i = 0; i < num; i++)
        {
            if (i < flags.Length)
            {
                points.Add(birthPoints[flags[i]]);
            }
            else
            {
                // Past 25 requested points, extra picks are random and may repeat earlier ones; a
                // num of 0 or less gives an empty list.
                points.Add(birthPoints[flags[UnityEngine.Random.Range(0, flags.Length)]]);
            }
        }
        return points;
    }

    /// <summary>
    /// 获得某位置distance米外最近的出生点
    /// </summary>
    /// <returns>The closet postion.</returns>
    /// <param name="position">Position.</param>
    /// <param name="distance">Distance.</param>
    static public Vector3 GetClosetPostion(Vector3 position, float distance)
    {
        // Compares squared lengths to avoid square roots; because of the squaring, a negative
        // distance acts like its positive value.
        distance *= distance;
        Dictionary<Vector3, float> posDic = new Dictionary<Vector3, float>();
        for (int i = 0; i < birthPoints.Length; i++)
        {
            float dis = (birthPoints[i] - position).sqrMagnitude;
            // Only points strictly farther than distance are kept; all table points are distinct,
            // so Add never meets a duplicate key.
            if (dis > distance)
            {
                posDic.Add(birthPoints[i], dis);
            }
        }

        float min = -1.0f;
        foreach (float value in posDic.Values)
        {
            if (min == -1f)
            {
                min = value;
            }
            if (value < min)
            {
                min = value;
            }
        } 
        foreach (Vector3 key in posDic.Keys)
        {
            if (posDic[key] == min)
            {
                return key;
            }
        }

        // Reached when no point lies beyond distance.
        return birthPoints[0];
    }

    /// <summary>
    /// 比GetClosetPostion远一点的距离
    /// </summary>
    /// <returns>The second closet postion.</returns>
    /// <param name="position">Position.</param>
    /// <param name="distance">Distance.</param>
    static public Vector3 GetSecondClosetPostion(Vector3 position, float distance)
    {
        distance *= distance;
        Dictionary<Vector3, float> posDic = new Dictionary<Vector3, float>();
        for (int i = 0; i < birthPoints.Length; i++)
        {
            float dis = (birthPoints[i] - position).sqrMagnitude;
            if (dis > distance)
            {
                posDic.Add(birthPoints[i], dis);
            }
        }

        float min = -1.0f;
        float secondMin = -1.0f;
        // Tracks the smallest and the next larger distinct squared distance; values equal to min
        // are skipped, so ties at the nearest ring do not count as second. From (0, 2000, 0) with
        // distance 3000, min is 12,250,000 at the axis points 3500 away and secondMin is
        // 24,500,000 at the diagonal points such as (3500, 2000, 3500).
        foreach (float value in posDic.Values)
        {
            if (min == -1f)
            {
                min = value;
            }
            if (value < min)
            {
                secondMin = min;
                min = value;
            }
            else if (value > min && (secondMin == -1f || value < secondMin))
            {
                secondMin = value;
            }
        }
        foreach (Vector3 key in posDic.Keys)
        {
            if (posDic[key] == secondMin)
            {
                return key;
            }
        }

        // Reached when fewer than two distinct distances remain, because secondMin then stays -1
        // and matches no key.
        return birthPoints[0];
    }

    static public List<UnityEngine.Vector3> GetWarshipBirthPoints(int num)
    {
        int offset = 600;
        UnityEngine.Vector3 tmp = warshipBirthPoints[UnityEngine.Random.Range(0, warshipBirthPoints.Length)];
        List<UnityEngine.Vector3> points = new List<UnityEngine.Vector3>();
        UnityEngine.Vector3 current = new UnityEngine.Vector3(tmp.x, 0, tmp.z);
        points.Add(current);
        Boolean flag = true;
        int offset1 = offset;
        for (int i = 1; i < num; i++)
        {
            // A ship on the X axis has z equal to 0, so its companions line up along Z; a ship on
            // the Z axis gets them along X.
            if (tmp.z == 0)
            {
                if (flag)
                {
                    points.Add(current + new UnityEngine.Vector3(0, 0, offset1));
                }
                else
                {
                    points.Add(current + new UnityEngine.Vector3(0, 0, -offset1));
                }
            }
            else
            {
                if (flag)
                {
                    points.Add(current + new UnityEngine.Vector3(offset1, 0, 0));
                }
                else
                {
                    points.Add(current + new UnityEngine.Vector3(-offset1, 0, 0));
                }
            }
            flag = !flag;
            // Offsets alternate side and grow by 600 after each even index, so the points are
            // anchor, +600, -600, +1200, -1200, +1800 and so on. A num of 0 or 1 still returns the
            // anchor alone.
            if (i%2==0)
            {
                offset1 += offset;
            }
        }
        return points;
    }
}

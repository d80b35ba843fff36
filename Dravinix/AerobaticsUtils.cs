/*
 * Moves a scalar position along time-based speed profiles so that it covers a given distance in a
 * given duration. Each method keeps no state. The caller passes the elapsed time and the current
 * position every frame, and gets back the position after this frame's Time.deltaTime. The last
 * step is clipped so the total distance is not exceeded. curV is set to the velocity at the start
 * of the frame. Once usedtime reaches needtime, curV becomes zero and the position comes back
 * unchanged.
 */
using UnityEngine;
using System.CodeDom;



public class AerobaticsUtils
{
    public AerobaticsUtils()
    {
    }

    /// <summary>
    /// Accelerates uniformly for the first half of needtime and then decelerates the same way, so
    /// each half covers distance/2. For distance 10 and needtime 2, halfTime is 1 and a is 10,
    /// giving a peak speed of 10 at t = 1.
    /// </summary>
    public static float SmoothDamp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        float halfTime = needtime * 0.5f;
        float squareHalfTime = Mathf.Pow(halfTime, 2);
        float a = distance / squareHalfTime;
        float targetPos = curpos;
        if (usedtime < halfTime)
        {
            curV = a * (usedtime);
            if (usedtime + Time.deltaTime <= halfTime)
            {
                targetPos += (curV * Time.deltaTime + 0.5f * a * Mathf.Pow(Time.deltaTime, 2));
            }
            else
            {
                float maxV = a * halfTime;//时间一半时的速度
                // A frame that straddles the midpoint is split in two: it accelerates up to
                // halfTime, then decelerates from maxV for the rest of the frame.
                targetPos += (curV * (halfTime - usedtime) + 0.5f * a * Mathf.Pow((halfTime - usedtime), 2));
                targetPos += (maxV * (Time.deltaTime + usedtime - halfTime) - 0.5f * a * Mathf.Pow((Time.deltaTime + usedtime - halfTime), 2));
            }
        }
        else if (usedtime < needtime)
        {
            curV = a * (needtime - usedtime);
            if (usedtime + Time.deltaTime <= needtime)
            {
                targetPos += (curV * Time.deltaTime - 0.5f * a * Mathf.Pow(Time.deltaTime, 2));
            }
            else
            {
                targetPos += (curV * (needtime - usedtime) - 0.5f * a * Mathf.Pow((needtime - usedtime), 2));
            }
        }
        else
        {
            curV = 0f;
        }
        


        return targetPos;
    }

    /// <summary>
    /// Starts at proInitV times the peak speed and accelerates linearly for the proTime share of
    /// needtime. It then decelerates linearly to zero over the remaining time.
    /// </summary>
    public static float SmoothDampWithInitV(float distance, float curpos, ref float curV, float usedtime, float needtime, float proTime, float proInitV)
    {
        float halfTime = needtime * proTime;
        float remainTime = needtime - halfTime;
        // maxV comes from the area under the speed curve: (initV+maxV)/2*halfTime +
        // maxV/2*remainTime = distance. With distance 10, needtime 2, proTime 0.5 and proInitV 0,
        // this gives maxV 10, the same as SmoothDamp.
        float maxV = 2f * distance / ((1 + proInitV) * halfTime + remainTime);
        float initV = maxV * proInitV;
        float a = (maxV - initV) / halfTime;
        float b = maxV / (remainTime);
        float targetPos = curpos;
        if (usedtime < halfTime)
        {
            curV = a * (usedtime) + initV;
            if (usedtime + Time.deltaTime <= halfTime)
            {
                targetPos += (curV * Time.deltaTime + 0.5f * a * Mathf.Pow(Time.deltaTime, 2));
            }
            else
            {
                targetPos += (curV * (halfTime - usedtime) + 0.5f * a * Mathf.Pow((halfTime - usedtime), 2));
                targetPos += (maxV * (Time.deltaTime + usedtime - halfTime) - 0.5f * b * Mathf.Pow((Time.deltaTime + usedtime - halfTime), 2));
            }
        }
        else if (usedtime < needtime)
        {
            curV = b * (needtime - usedtime);
            if (usedtime + Time.deltaTime <= needtime)
            {
                targetPos += (curV * Time.deltaTime - 0.5f * b * Mathf.Pow(Time.deltaTime, 2));
            }
            else
            {
                targetPos += (curV * (needtime - usedtime) - 0.5f * b * Mathf.Pow((needtime - usedtime), 2));
            }
        }
        else
        {
            curV = 0f;
        }


        return targetPos;
    }

    /// <summary>
    /// Starts at speed 2*distance/needtime and decelerates linearly to zero exactly at needtime.
    /// For distance 10 over 2 seconds, it starts at speed 10 with b = 5.
    /// </summary>
    public static float LerpDamp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        float p = Mathf.Pow(needtime, 2);
        float b = 2 * distance / p;
        float initV = b * needtime;
        float targetPos = curpos;
        if (usedtime < needtime)
        {
            curV = (initV - (usedtime * b));
            if (usedtime + Time.deltaTime <= needtime)
            {
                var deltaTime = Time.deltaTime;
                targetPos += (curV * deltaTime - 0.5f * b * Mathf.Pow(deltaTime, 2));
            }
            else
            {
                // The final step is clipped to the remaining time so the accumulated position
                // stops exactly at distance.
                var deltaTime = needtime - usedtime;
                targetPos += (curV * deltaTime - 0.5f * b * Mathf.Pow(deltaTime, 2));
            }
        }
        else
        {
            curV = 0f;
        }
        return targetPos;
    }

    /// <summary>
    /// Works as the reverse of LerpDamp: it accelerates from rest at rate b and reaches
    /// 2*distance/needtime at the end.
    /// </summary>
    public static float LerpUp(float distance, float curpos, ref float curV, float usedtime, float needtime)
    {
        float p = Mathf.Pow(needtime, 2);
        float b = 2 * distance / p;
        float targetPos = curpos;
        if (usedtime < needtime)
        {
            curV = (usedtime * b);
            if (usedtime + Time.deltaTime <= needtime)
            {
                var deltaTime = Time.deltaTime;
                targetPos += (curV * deltaTime + 0.5f * b * Mathf.Pow(deltaTime, 2));
            }
            else
            {
                var deltaTime = needtime - usedtime;
                targetPos += (curV * deltaTime + 0.5f * b * Mathf.Pow(deltaTime, 2));
            }
        }
        else
        {
            curV = 0f;
        }
        return targetPos;
    }
}

/*
 * Performs weighted random selection. The entries in prob are relative weights that need not sum
 * to 1. They are accumulated into theta, where each entry is the running total up to that index.
 * Each draw picks a uniform value below the total weight and selects the first index whose running
 * total exceeds it. Without repeat, a chosen index is flagged and its weight is removed from the
 * total and from every later running total. That way, the remaining items keep their relative
 * odds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public static class RandomUtils
{
    public static List<T> RandomChoose<T>(List<T> waitForChoose, List<float> prob, int chooseCnt, bool repeat = true)
    {
        List<T> chooseReturn = new List<T>();
        // On invalid input, an empty list is returned after logging, so callers cannot tell this
        // from a legitimate empty result.
        if (waitForChoose == null || prob == null || waitForChoose.Count == 0 || waitForChoose.Count != prob.Count)
        {
            Debug.LogError("invalid args!");
            return chooseReturn;
        }

        bool[] existTag = new bool[prob.Count];
        float[] theta = new float[prob.Count];
        float baseResult = 0;
        float tmp = 0;
        for (var i = 0; i < prob.Count; i++)
        {
            baseResult += prob[i];
            theta[i] = baseResult;
            existTag[i] = false;
        }

        // Without repeat, each item can be chosen at most once, so the count is capped at the
        // number of items.
        if (!repeat && chooseCnt > waitForChoose.Count)
        {
            chooseCnt = waitForChoose.Count;
            Debug.LogWarning("chooseCnt is too big!");
        }
        for (var i = 0; i < chooseCnt; i++)
        {
            tmp = Random.Range(0f, baseResult);
            for (var j = 0; j < theta.Length; j++ )
            {
                if (existTag[j])
                {
                    continue;
                }
                // Example: weights 1, 2, 3 give theta 1, 3, 6 and a draw range up to 6. A draw of
                // 2.5 selects index 1. Without repeat, the total becomes 4 and theta[2] becomes 4,
                // while index 1 is skipped. The next draw then picks index 0 for values below 1
                // and index 2 otherwise.
                if (tmp < theta[j])
                {
                    if (!repeat)
                    {
                        existTag[j] = true;
                        baseResult -= prob[j];
                        for (var k = j + 1; k < theta.Length; k++)
                        {
                            theta[k] -= prob[j];
                        }
                    }
                    
                    chooseReturn.Add(waitForChoose[j]);
                    break;
                }
            }
        }

        return chooseReturn;
    }

    /// <summary>
    /// For every pick count from 0 up to the item count, runs 10000 non-repeating draws and checks
    /// that the total number of selections equals 10000 times the count. It checks only counts, not
    /// how the picks are distributed.
    /// </summary>
    public static void UnitTest_RandomChoose()
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        List<string> waitChoose = new List<string>(){"A", "B", "C", "D"};
        List<float> prob = new List<float>() { 10.23f, 20.666f, 30.5689f, 40 };
        int ecpectCount = 10000;
  
        for (int i = 0; i <= waitChoose.Count; i++)
        {
            foreach (var item in waitChoose)
            {
                result[item] = 0;
            }

            for (int j = 0; j < ecpectCount; j++)
            {
                var selecteItems = RandomChoose<string>(waitChoose, prob, i, false);
                foreach (var select in selecteItems)
                {
                    result[select] = result[select] + 1;
                }
            }

            int resultCount = 0;
            foreach (var resultKey in waitChoose)
            {
                resultCount += result[resultKey];
            }
            if (resultCount == ecpectCount * i)
            {
                Debug.LogWarning("pass Test");
            }
            else
            {
                Debug.LogError("Test Error");
            }
        }
    }
}

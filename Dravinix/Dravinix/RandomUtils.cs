/*
 * Picks items from a list at random, each with a chance proportional to its entry in a parallel
 * weight list. Picks happen with replacement, or, when repeats are off, each pick is removed from
 * later draws. RandomChoose turns the weights into running totals and draws one float below their
 * sum per pick. UnitTest_RandomChoose calls it many times without repeats and checks only how many
 * items come back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public static class RandomUtils
    {
        /// <summary>
        /// 根据概率从列表中选择数据，使用方法同Random.Range
        /// </summary>
        /// <typeparam name="T">包含的数据类型</typeparam>
        /// <param name="waitForChoose">需要被选择的列表</param>
        /// <param name="prob">每一项的概率</param>
        /// <param name="chooseCnt">选择的项目个数</param>
        /// <param name="repeat">是否可以选择相同的项目</param>
        /// <returns></returns>
        public static List<T> RandomChoose<T>(List<T> waitForChoose, List<float> prob, int chooseCnt, bool repeat = true)
        {
            List<T> res = new List<T>();

            // Null lists, an empty item list or lists of different lengths log an error and return
            // the empty list; a chooseCnt of zero or below also yields an empty list, since the
            // pick loop never runs.
            if (waitForChoose == null || prob == null || waitForChoose.Count == 0 || waitForChoose.Count != prob.Count)
                Debug.LogError("invalid args!");
            else
            {
                bool[] chosenFlags = new bool[prob.Count];
                // weights holds running totals of prob, so slot i owns the band from weights[i-1]
                // up to weights[i]; prob {10, 20, 30, 40} gives {10, 30, 60, 100} with totalWeight
                // 100, and the weights need not sum to 1.
                float[] weights = new float[prob.Count];
                float totalWeight = 0;
                for (int i = 0; i < prob.Count; i++)
                {
                    totalWeight += prob[i];
                    weights[i] = totalWeight;
                    chosenFlags[i] = false;
                }

                // Without repeats each item can be picked at most once, so chooseCnt is clamped to
                // the item count.
                if (!repeat && chooseCnt > waitForChoose.Count)
                {
                    chooseCnt = waitForChoose.Count;
                    Debug.LogWarning("chooseCnt is too big!");
                }

                for (int cnt = 0; cnt < chooseCnt; cnt++)
                {
                    // Without repeat, totalWeight shrinks and the running totals after a chosen
                    // slot drop by its weight, so the chosen slot's band is removed.
                    float rand = Random.Range(0, totalWeight);
                    // The scan takes the first unchosen slot whose running total exceeds rand:
                    // with totals {10, 30, 60, 100}, rand 45 lands in slot 2.
                    for (int i = 0; i < weights.Length; i++)
                    {
                        // A chosen slot is skipped; later running totals no longer include its
                        // weight.
                        if (!chosenFlags[i] && rand < weights[i])
                        {
                            if (!repeat)
                            {
                                chosenFlags[i] = true;
                                totalWeight -= prob[i];
                                // Removing slot 1 (weight 20) from {10, 30, 60, 100} leaves {10,
                                // 30, 40, 80} with total 80; slot 1 is skipped, so rand in [10,
                                // 40) now maps to slot 2, a band of its own width 30.
                                for (int k = i + 1; k < weights.Length; k++)
                                    weights[k] -= prob[i];
                            }
                            res.Add(waitForChoose[i]);
                            break;
                        }
                    }
                }
            }

            return res;
        }

        public static void UnitTest_RandomChoose()
        {
            Dictionary<string, int> counter = new Dictionary<string, int>();

            List<string> items = new List<string>() { "A", "B", "C", "D" };
            List<float> prob = new List<float>() { 10.23f, 20.666f, 30.5689f, 40 };

            const int roundNum = 10000;
            // i runs from 0 through items.Count inclusive, so zero picks and picking every item
            // are both exercised, each for roundNum calls.
            for (int i = 0; i <= items.Count; i++)
            {
                foreach (string item in items)
                {
                    counter[item] = 0;
                }

                for (int j = 0; j < roundNum; j++)
                {
                    List<string> res = RandomChoose<string>(items, prob, i, false);

                    foreach (string item in res)
                    {
                        counter[item] += 1;
                    }
                }

                int total = 0;
                foreach (string item in items)
                {
                    total += counter[item];
                }

                // Only the summed tallies are compared: without repeats each call returns i items,
                // so the total is expected to be roundNum * i.
                if (total == roundNum * i)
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
}

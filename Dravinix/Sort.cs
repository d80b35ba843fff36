using System;
using System.Collections.Generic;

public static class Sort
{
    /// <summary>
    /// Quicksort in place; after(a, b) is true when a belongs after b, as the callers' comparisons
    /// read (l1.rank > l2.rank puts rank 1 first). Equal items keep no fixed order.
    /// </summary>
    public static void QuikSort<T>(this IList<T> list, Func<T, T, bool> after)
    {
        QuikSort(list, after, 0, list.Count - 1);
    }

    static void QuikSort<T>(IList<T> list, Func<T, T, bool> after, int low, int high)
    {
        while (low < high)
        {
            T pivot = list[(low + high) / 2];
            int i = low, j = high;
            while (i <= j)
            {
                while (i < high && after(pivot, list[i])) i++;
                while (j > low && after(list[j], pivot)) j--;
                if (i <= j)
                {
                    T t = list[i];
                    list[i++] = list[j];
                    list[j--] = t;
                }
            }
            QuikSort(list, after, low, j);
            low = i;
        }
    }
}

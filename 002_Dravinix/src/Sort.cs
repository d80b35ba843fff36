using System;
using System.Collections.Generic;

public static class Sort
{
    /// <summary>
    /// Quicksort in place; before(a, b) is true when a belongs before b. Equal items keep no fixed
    /// order.
    /// </summary>
    public static void QuikSort<T>(this IList<T> list, Func<T, T, bool> before)
    {
        QuikSort(list, before, 0, list.Count - 1);
    }

    static void QuikSort<T>(IList<T> list, Func<T, T, bool> before, int low, int high)
    {
        while (low < high)
        {
            T pivot = list[(low + high) / 2];
            int i = low, j = high;
            while (i <= j)
            {
                while (i < high && before(list[i], pivot)) i++;
                while (j > low && before(pivot, list[j])) j--;
                if (i <= j)
                {
                    T t = list[i];
                    list[i++] = list[j];
                    list[j--] = t;
                }
            }
            QuikSort(list, before, low, j);
            low = i;
        }
    }
}

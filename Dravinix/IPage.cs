/*
 * Pages are shown and hidden by name, given a depth and a Hashtable of extra data.
 */
using System.Collections;
using UnityEngine;

public interface IPage
{
    void Show(string pageName, int depth, Hashtable data);
    void Hide(string pageName, Hashtable data);
    void SetDepth(int depth);
}

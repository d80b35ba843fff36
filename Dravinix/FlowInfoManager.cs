/*
 * Shows short text messages in a pool of at most maxCnt child labels, creating children from the
 * prefab as needed. ShowInfo picks a hidden label or, when all are busy, reuses the first child.
 * Reused labels move to the end of the sibling order, so the first child is the next one recycled.
 * The clip plays even when no label is shown, for example when maxCnt is zero.
 */
using UnityEngine;

public class FlowInfoManager : MonoBehaviour
{
    public string prefabName = "KillInfoItem";
    public int maxCnt = 3;
    public float showTime = 3.0f;
    public float fadeInTime;
    public float fadeOutTime = 0.25f;

    InGameLabelItem GetItem(int index)
    {
        if (index >= maxCnt || index < 0)
        {
            return null;
        }

        // A new instance is parented last, so when index equals childCount, GetChild finds it.
        if (index >= transform.childCount)
        {
            GameObject go = Instantiate(Loader.UIPrefabLoader(prefabName)) as GameObject;
            if (go != null)
            {
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
        }

        return transform.GetChild(index).GetComponent<InGameLabelItem>();
    }

    public void ShowInfo(string val)
    {
        bool sendBack = false;
        int freeIndex = 0;
        // Finds the first hidden item; when none is hidden the next index is the child count.
        foreach (Transform trans in transform)
        {
            var item = trans.GetComponent<InGameLabelItem>();
            if (item != null && !item.VisibleHint)
            {
                sendBack = true;
                break;
            }
            freeIndex++;
        }

        // With maxCnt 3 and three visible labels, index 3 wraps to 0; that child is re-shown and
        // sent to the end, leaving the order 1, 2, 0.
        if (freeIndex >= maxCnt)
        {
            freeIndex = 0;
            sendBack = true;
        }

        InGameLabelItem item1 = GetItem(freeIndex);
        if (item1 != null)
        {
            item1.ShowText(fadeInTime, fadeOutTime, showTime, val);
            if (sendBack)
            {
                item1.transform.SetAsLastSibling();
            }
        }
        Dravinix.UnitsAudioHelper.PlayeUIClip("killinfo");
    }
}

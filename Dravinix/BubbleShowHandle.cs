/*
 * Shows mBubble only while the pointer is held on this object: pressing starts a counter that adds
 * one every second, beginning at once, so the counter passes one and Update reveals the bubble
 * after about one second of holding; releasing stops it and hides the bubble.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BubbleShowHandle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject mBubble;
    float mTime;

    void Update()
    {
        mBubble.SetActive(mTime > 1 ? true : false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        InvokeRepeating("CountTime", 0, 1);

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        CancelInvoke("CountTime");
        mTime = 0;
    }

    /// <summary>
    /// Called by InvokeRepeating between pointer down and up; the first call comes immediately, so
    /// the value is 1 at the press and 2 a second later.
    /// </summary>
    void CountTime()
    {
        mTime++;
    }


}

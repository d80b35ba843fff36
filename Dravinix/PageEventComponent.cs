/*
 * Relays page lifecycle calls to this object and all its children as OnPageEvt messages through
 * BroadcastMessage; no error is raised where no receiver exists.
 */
using UnityEngine;

public class PageEventComponent : MonoBehaviour
{
    public void OnBringIn()
    {
        gameObject.BroadcastMessage("OnPageEvtBringIn", SendMessageOptions.DontRequireReceiver);
    }
    public void OnDismiss()
    {
        gameObject.BroadcastMessage("OnPageEvtDismiss", SendMessageOptions.DontRequireReceiver);   
    }
    public void OnFinishDismiss()
    {
        gameObject.BroadcastMessage("OnPageEvtFinishDismiss", SendMessageOptions.DontRequireReceiver);
    }
    public void OnFinishBringIn()
    {
        gameObject.BroadcastMessage("OnPageEvtFinishBringIn", SendMessageOptions.DontRequireReceiver);
    }

    public static void Attach(GameObject obj)
    {
        PageEventComponent pageEventC = obj.GetComponent<PageEventComponent>();

        // Attach adds the component only when none is present, so each event is broadcast once per
        // object.
        if (pageEventC == null)
        {
            obj.AddComponent<PageEventComponent>();
        }
    }
}

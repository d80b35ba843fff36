/*
 * Queues calls meant for RongCloudChatManager and replays them once it reports connected.
 * SaveDraft stores a method name with its arguments, and a once-per-second poll started in Start
 * drains the whole queue by reflection.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageDraft : MonoSingleton<MessageDraft>
{
    private Queue<Dictionary<string, object>> messageDrafts = new Queue<Dictionary<string, object>>();

    public void SaveDraft(string methodName, params object[] values)
    {
        var draft = new Dictionary<string, object>();
        draft.Add("methodName", methodName);
        draft.Add("params", values);
        messageDrafts.Enqueue(draft);
    }
    
    void Start()
    {
        // The first check runs with no delay, then repeats every second.
        InvokeRepeating("SendDraftMessage", 00f, 1f);
    }

    void SendDraftMessage()
    {
        if (RongCloudChatManager.inst.connected) {
            while(messageDrafts.Count > 0)
            {
                var draft = messageDrafts.Dequeue();
                var methodName = draft["methodName"].ToString();
                var method = RongCloudChatManager.inst.GetType().GetMethod(methodName);
                // A draft whose name matches no public method is dropped, since it was already
                // dequeued.
                if(method != null)
                {
                    var param = draft["params"] as object[];
                    method.Invoke(RongCloudChatManager.inst, param);
                }
            }
        }
    }

    public override void Release()
    {
        
    }
}

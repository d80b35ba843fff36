/*
 * Keeps static pools of outgoing RongCloud messages keyed by a long id, and once a second resends
 * the messages in the failed pool. Awake keeps the component alive across scene loads, and Start
 * schedules SendFailedMessage to run at once and then every second. Each pass resends only
 * command, group-operation and group-request messages through RongCloudBinding, then drops them
 * from the failed pool. Entries of any other type stay there untouched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RongCloud
{
    public class MessagesPool : MonoBehaviour
    {
        //发送中的消息池
        public static Dictionary<long, RCMessage> MessageSendPool = new Dictionary<long, RCMessage>();//原始消息，还未接到发送成功的回调
        //发送失败的消息池
        public static Dictionary<long, RCMessage> MessageSendFailedPool = new Dictionary<long, RCMessage>();
        //发送成功的消息池
        public static Dictionary<long, RCMessage> MessageSendSuccessPool = new Dictionary<long, RCMessage>();

        void Awake()
        {
            DontDestroyOnLoad(this);
        }
        // Use this for initialization
        void Start()
        {
            // The method is looked up by its string name, so renaming SendFailedMessage silently
            // stops the resends.
            InvokeRepeating("SendFailedMessage", 0, 1);
        }

        private void SendFailedMessage()
        {
            // Keys are collected here and removed after the loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<long> sendSuccessTempRecordIDs = new List<long>();
            foreach (KeyValuePair<long, RCMessage> kv in MessageSendFailedPool)
            {
                //只会重发一次
                RCMessage RCMessageValue = kv.Value;
                long key = kv.Key;
                if (RCMessageValue.objectName == "RC:CmdNtf")
                {
                    // The content is cast to the type that objectName implies. Content of a
                    // different type throws InvalidCastException, which aborts this pass before
                    // any key is removed.
                    RCCommandNotificationMessage content = (RCCommandNotificationMessage)RCMessageValue.content;
                    RongCloudBinding.SendCmdMessage(RCMessageValue.conversationType, RCMessageValue.targetId, content.name, content.data);
                    // The key is recorded right after the send call, so the entry is dropped
                    // whether or not this resend succeeds.
                    sendSuccessTempRecordIDs.Add(key);
                }
                else if (RCMessageValue.objectName == "DRAVINIX:GroupOp")
                {
                    GroupOperationMessage content = (GroupOperationMessage)RCMessageValue.content;

                    RongCloudBinding.SendOperationMessage(RCMessageValue.conversationType, RCMessageValue.targetId,
                                                          content.operatorUserId, content.operation, content.data,
                                                          content.message, content.extra,
                                                          string.Empty,string.Empty);
                    sendSuccessTempRecordIDs.Add(key);
                }
                else if (RCMessageValue.objectName == "DRAVINIX:GroupReq")
                {
                    GroupRequestMessage content = (GroupRequestMessage)RCMessageValue.content;
                    RongCloudBinding.SendRequestMessage(RCMessageValue.conversationType, RCMessageValue.targetId,
                                                        content.operatorUserId, content.operatorUserAlias, content.data,
                                                        content.message, content.extra,
                                                        string.Empty,string.Empty);
                    sendSuccessTempRecordIDs.Add(key);                
                }
            }
            //处理重发后的消息 清除
            foreach (long key in sendSuccessTempRecordIDs)
            {
                MessageSendFailedPool.Remove(key);
            }
        }
    }
}

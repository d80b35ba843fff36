// Stand-in for the RongCloud native binding: no server is reached and no other client exists, so a sent message is only logged.
using UnityEngine;

namespace RongCloud
{
    /// <summary>
    /// Each send method hands Sent only its object name, target and data, which become one log
    /// line; every other argument is ignored.
    /// </summary>
    public static class RongCloudBinding
    {
        public static void SendCmdMessage(RCConversationType conversationType, string targetId, string name, string data)
        {
            Sent("RC:CmdNtf", targetId, data);
        }

        public static void SendOperationMessage(RCConversationType conversationType, string targetId, string operatorUserId, string operation,
            string data, string message, string extra, string pushContent, string pushData)
        {
            Sent("DRAVINIX:GroupOp", targetId, data);
        }

        public static void SendRequestMessage(RCConversationType conversationType, string targetId, string operatorUserId, string operatorUserAlias,
            string data, string message, string extra, string pushContent, string pushData)
        {
            Sent("DRAVINIX:GroupReq", targetId, data);
        }

        private static void Sent(string objectName, string targetId, string data)
        {
            Debug.Log("RongCloud " + objectName + " to " + targetId + ": " + data);
        }
    }
}

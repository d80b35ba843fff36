/*
 * Builds a team gift record from a server dictionary of short keys. Load either returns a fully
 * parsed gift, with ReceiveInfo taken from a nested JSON array string, or returns null.
 */
namespace Dravinix {
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class TeamGift {
        public int id;
        public int TycoonId;
        public string TycoonAilas;
        public bool IsVip;
        public int Quantity;
        public int LeftCount;
        /// <summary>
        /// Integers parsed from the "RI" JSON array. The list is empty when "RI" is not an array.
        /// </summary>
        public List<int> ReceiveInfo;
        public long Time;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Load;

        public TeamGift() {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        public static TeamGift Load(IDictionary<string, object> dict) {
            TeamGift gift;
            DelegateBridge bridge = __Hotfix0_Load;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp959(dict);
            }
            // A null dictionary gives null without logging.
            if (dict == null) {
                return null;
            }
            try {
                TeamGift gift2 = new TeamGift();
                // Every key here is required. A missing key or non-numeric text throws and is
                // caught below.
                gift2.id = int.Parse(dict["id"].ToString());
                gift2.TycoonId = int.Parse(dict["TId"].ToString());
                gift2.TycoonAilas = dict["TA"].ToString();
                // Only the value 1 means VIP, and any other number gives false.
                gift2.IsVip = int.Parse(dict["V"].ToString()) == 1;
                gift2.Quantity = int.Parse(dict["Q"].ToString());
                gift2.LeftCount = int.Parse(dict["LC"].ToString());
                gift2.Time = long.Parse(dict["T"].ToString());
                gift = gift2;
                gift.ReceiveInfo = new List<int>();
                List<object> list = Json.Deserialize(dict["RI"].ToString()) as List<object>;
                if (list != null) {
                    foreach (object obj2 in list) {
                        gift.ReceiveInfo.Add(int.Parse(obj2.ToString()));
                    }
                }
            } catch (Exception exception) {
                // On any failure the exception is logged and null is returned, so a partly filled
                // gift is never handed out.
                Debug.LogException(exception);
                return null;
            }
            return gift;
        }
    }
}

// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): events are written to the log instead of being sent.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Debug.Log("Umeng event: " + eventId + " " + MiniJSON.Json.Serialize(attributes));
        }
    }

    public class GA : Analytics
    {
        public enum PaySource { Source10 = 10 }

        public enum BonusSource { Source4 = 4, Source5, Source6, Source7 }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Debug.Log("Umeng pay: " + cash + " " + source + " " + coin);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Debug.Log("Umeng bonus: " + coin + " " + source);
        }

        public static void Bonus(string item, int amount, double price, BonusSource source)
        {
            Debug.Log("Umeng bonus: " + item + " x" + amount + " " + price + " " + source);
        }
    }
}

/*
 * Small class marked for stateless xLua hotfix patching: Add returns a plain int sum, and each
 * broadcast method sends a fixed message through the generic Messenger and logs the closed type
 * used.
 */
using UnityEngine;
using XLua;

namespace CYBEVIO
{
    [Hotfix(HotfixFlag.Stateless)]
    public class Calc
    {
        public Calc()
        {

        }

        public int Add(int a, int b)
        {
            return a + b;
        }

        public void BroadcastMessage()
        {
            Messenger<string>.Broadcast("TestMsg","Hello");
            Debug.Log(typeof(Messenger<string>));

        }

        public void BroadcastMessage2()
        {
            Messenger<string, int>.Broadcast("TestMsg2", "Hello",20);
            Debug.Log(typeof(Messenger<string, int>));
        }
    }
}

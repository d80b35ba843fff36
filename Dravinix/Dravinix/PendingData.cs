/*
 * Plain data holder with public fields for an id, medal, time, name, avatar, exp and vspoint. Its
 * constructor only forwards to the static bridge when one is set.
 */
namespace Dravinix {
    using XLua;

    public class PendingData {
        public int id;
        public int medal;
        public long time;
        public string name;
        public string avatar;
        public int exp;
        public int vspoint;
        private static DelegateBridge _c__Hotfix0_ctor;

        public PendingData() {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }
    }
}

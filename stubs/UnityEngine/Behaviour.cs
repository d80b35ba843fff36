// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        // True between the OnEnable and the OnDisable message.
        internal bool m_ActiveAndEnabled;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
        }
        public bool isActiveAndEnabled { get { return m_ActiveAndEnabled; } }

        internal override void Refresh()
        {
            base.Refresh();
            bool on = m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
            if (on == m_ActiveAndEnabled || on && !m_Awoken) return;
            m_ActiveAndEnabled = on;
            Messages.Send(this, on ? "OnEnable" : "OnDisable");
        }
    }
}

// Stand-in for Unity's UnityEngine.UI.ToggleGroup: keeps at most one of its toggles on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool m_AllowSwitchOff;
		private readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle)
		{
			m_Toggles.Remove(toggle);
		}

		// Turns every other toggle of the group off.
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t != toggle) t.isOn = false;
			}
		}

		public bool AnyTogglesOn()
		{
			return m_Toggles.Exists(t => t.isOn);
		}
	}
}

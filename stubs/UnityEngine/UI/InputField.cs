// Stand-in for Unity's UnityEngine.UI.InputField: keeps its text, fires onValueChanged on a change and onEndEdit when editing ends.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }

		public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] protected string m_Text = "";
		[SerializeField] private int m_CharacterLimit;
		private readonly OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		/// <summary>
		/// Nothing in this stub invokes it; Unity's InputField fires it when editing ends.
		/// </summary>
		private readonly SubmitEvent m_OnEndEdit = new SubmitEvent();

		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } }

		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }

		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Mathf.Max(0, value); text = m_Text; } }

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
				if (m_Text == v) return;
				m_Text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}
}

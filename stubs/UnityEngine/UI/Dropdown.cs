// Stand-in for Unity's UnityEngine.UI.Dropdown: keeps its options and value, fires onValueChanged on a change
// and shows the chosen option in its caption. No option list is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public class OptionData
		{
			public string text;
			public Sprite image;

			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] private Text m_CaptionText;
		[SerializeField] private Image m_CaptionImage;
		[SerializeField] private int m_Value;
		private readonly List<OptionData> m_Options = new List<OptionData>();
		private readonly DropdownEvent m_OnValueChanged = new DropdownEvent();

		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } }

		public int value
		{
			get { return m_Value; }
			set
			{
				int v = Mathf.Clamp(value, 0, m_Options.Count - 1);
				if (m_Value == v) return;
				m_Value = v;
				RefreshShownValue();
				m_OnValueChanged.Invoke(v);
			}
		}

		public void RefreshShownValue()
		{
			OptionData data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
			if (m_CaptionText != null) m_CaptionText.text = data != null ? data.text ?? "" : "";
			if (m_CaptionImage != null)
			{
				m_CaptionImage.sprite = data != null ? data.image : null;
				m_CaptionImage.enabled = m_CaptionImage.sprite != null;
			}
		}

		public void AddOptions(List<OptionData> options)
		{
			m_Options.AddRange(options);
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			m_Options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		// Opening the list: no list is drawn here; a choice is made by setting value.
		public void Show() { }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) Show();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (IsActive() && IsInteractable()) Show();
		}
	}
}

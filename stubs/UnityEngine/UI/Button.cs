// Stand-in for Unity's UnityEngine.UI.Button: a click fires onClick's listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// Any pointer button clicks here; Unity's Button answers only the left one.
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}
}

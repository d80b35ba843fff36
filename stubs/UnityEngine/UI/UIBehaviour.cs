// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: base of the UGUI components, with the overridable message methods.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }

		protected virtual void OnEnable() { }

		protected virtual void OnDisable() { }

		protected virtual void OnDestroy() { }

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}

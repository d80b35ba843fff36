/*
 * Marks a UI object with the hangar guide states it belongs to, and forwards clicks on it to the
 * HangarGuider singleton's active-object handler.
 */
using UnityEngine;

namespace Dravinix
{
	public class BindHGStateUIObj : MonoBehaviour
	{
		public HangarGuideState[] careState;//什么状态下与此ui相关

		public bool reverse;//是否反向关联

		public string uiTag;//ui名字

		public bool IsCareState (HangarGuideState _state)
		{
			bool result = false;

			for (int i = 0; i < careState.Length; i++) {
				if (careState [i] == _state) {
					result = true;
					break;
				}
			}

			return result;
		}

		public void OnClick ()
		{
			MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick ();
		}
	}
}

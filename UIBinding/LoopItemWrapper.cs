using UnityEngine;
namespace UIBinding
{
	/// <summary>
	/// Sits on a list's content: only the first maxIndex item objects under it are shown.
	/// </summary>
	public class LoopItemWrapper : MonoBehaviour
	{
		public void SetMaxIndex (int maxIndex)
		{
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).gameObject.SetActive (i < maxIndex);
			}
		}
	}
}

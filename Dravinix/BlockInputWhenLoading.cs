/*
 * Turns the UICamera off at Awake to block UI input, then turns it back on one second into Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 加载时短暂屏蔽UI输入
/// </summary>
public class BlockInputWhenLoading : MonoBehaviour
{
	public UICamera uiCamera;

	void Awake()
	{
		if (uiCamera == null)
		{
			uiCamera = GetComponent<UICamera>();
		}
		uiCamera.enabled = false;
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		uiCamera.enabled = true;
	}
}

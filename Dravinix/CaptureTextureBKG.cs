/*
 * Sizes the screenshot background sprite at Awake to a fraction of the UI root's active size; for
 * example, 1000 by 600 at scale 0.6 gives 600 by 360.
 */
using UnityEngine;

/// <summary>
/// 截屏页面的背景
/// </summary>
public class CaptureTextureBKG : MonoBehaviour {

	public UISprite sprite;

	public float scale = 0.6f;
  
	void Awake () {
		SetSptiteSize();
	}


	private void SetSptiteSize()
	{
		//兼容iphoneX，使用activewidth
		int _tWidth = Mathf.RoundToInt (MonoSingleton<UIRootManager>.inst.ActiveWidth * scale);
		int _tHeight = Mathf.RoundToInt (MonoSingleton<UIRootManager>.inst.ActiveHeight* scale);

		sprite.width = _tWidth;
		sprite.height = _tHeight;
	}
}

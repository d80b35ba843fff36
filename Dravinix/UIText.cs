/*
 * Shrinks a label's font until its text fits the label's height, measuring on a hidden copy label.
 * Each frame copies the text; when the text changes, sizing restarts at maxFontSize. While the
 * text overflows, the hidden label's size drops by 2 each step, down to minFontSize. Once the text
 * fits, that size is applied to the visible label.
 */
using MyDebug;
using UnityEngine;

/// <summary>
/// 根据UI进行文字适配
/// </summary>
[ExecuteInEditMode]
public class UIText : MonoBehaviour 
{
	public UILabel invisibleLable;

	public UILabel label;


	public int fontSize;

	public int maxFontSize = 40;

	public int minFontSize = 16;

	string orignalText = string.Empty;

	public bool fit = true;
	// Use this for initialization
	void Awake () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(label!=null && invisibleLable!=null)
		{
			invisibleLable.text = label.text;

			if(orignalText!=invisibleLable.text)
			{
				orignalText = invisibleLable.text;
				invisibleLable.fontSize = maxFontSize;
				fontSize = maxFontSize;//初始可能是缩小过的
				UpdateFontSize();
				
			}
			
			if(!fit)UpdateFontSize();//只在超出时进行有效控制
		}
	}

	void UpdateFontSize()
	{
		if(invisibleLable.printedSize.y > label.height)
		{
			//超出范围
			fit = false;
		}
		else
		{
			fit = true;
		}

		if(!fit)
		{
			// Example: with max 40 and min 16 the sizes go 40, 38, 36 and so on; the clamp holds
			// them at 16.
			fontSize -=2;//减小字号
			fontSize = Mathf.Clamp(fontSize,minFontSize,maxFontSize);
			invisibleLable.fontSize = fontSize;
		}
		else
		{

			label.fontSize = fontSize;
			label.alpha = 1;
		}

	}
	void OnDestroy()
	{
	}
}

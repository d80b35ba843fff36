/*
 * Applies a style colour to the attached UI widget: Start initializes the binding, registers it
 * with the panel style manager and then applies the colour once.
 */
using System;
using UnityEngine;

[AddComponentMenu("ScrollEffect/StyleBinding/ColorStyleBinding")]
[RequireComponent(typeof(UIWidget))]
public class ColorStyleBinding : StyleBinding
{
    public UIWidget _widget;

    void Start()
    {
        OnInit();

        AddToPanelStyleManager();

        SetLayout();
    }

    public override void OnInit()
    {
        base.OnInit();

        if (_widget == null)
        {
            _widget = GetComponent<UIWidget>();
        }
    }

    [ContextMenu("overriden SetLayout")]
	public override void SetLayout()
	{
		if (!Application.isPlaying) return;
		if (!gameObject.activeInHierarchy) return;
		
		if (_widget == null)
		{
			MyDebug.Debug.Log( "UIWidget or xmlNode is null" );
			return;
		}
		
		// Paths must start with @Color/ or @color/; otherwise an error is logged and @Color/ is
		// prepended to path.
		if (!Path.StartsWith("@Color/") && !Path.StartsWith("@color/"))
		{
			MyDebug.Debug.LogError( gameObject + " path format error ");
            path = "@Color/" + path;
		}
		
		_widget.color = StyleUtils.ParseColor(Path);
		
	}
}

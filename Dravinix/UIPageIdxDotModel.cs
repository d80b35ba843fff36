/*
 * EZData binding context for one page-indicator dot: its index, color, scale and selected state. A
 * tap is forwarded to a callback with the dot's index.
 */
using System;
using EZData;
using UnityEngine;

public class UIPageIdxDotModel : Context
{
    /// <summary>
    /// Set by the owner to learn which page dot was tapped; without it, taps are ignored.
    /// </summary>
    public Action<int> TapPageIdxEvt;
    /// <summary>
    /// Scale for a normal dot and for the chosen dot, which is 1.5 times larger.
    /// </summary>
    public static readonly Vector3 DotSize = Vector3.one;
    public static readonly Vector3 DotChoseSize = new Vector3(1.5f, 1.5f, 1.5f);
    /// <summary>
    /// RGB channels are given as 0–255 byte values scaled by UIDataUtils.CX, while alpha is given
    /// directly. The two blues differ only in alpha, 0.4 against 0.8.
    /// </summary>
    public static readonly Color BLUE = new Color(142 * UIDataUtils.CX, 169 * UIDataUtils.CX, 192 * UIDataUtils.CX, 0.4f);
    public static readonly Color BLUE_BUY = new Color(142 * UIDataUtils.CX, 169 * UIDataUtils.CX, 192 * UIDataUtils.CX, 0.8f);
    public static readonly Color YELLOW = new Color(255 * UIDataUtils.CX, 197 * UIDataUtils.CX, 2 * UIDataUtils.CX, 1);
    public static readonly Color GRAY = new Color(170 * UIDataUtils.CX, 180 * UIDataUtils.CX, 180 * UIDataUtils.CX, 1);
    /// <summary>
    /// These two take all four channels, alpha included, in byte form through ConvertColor.
    /// </summary>
    public static readonly Color NOT_SELECTED = UIDataUtils.ConvertColor(255, 255, 255, 126);
    public static readonly Color SELECTED = UIDataUtils.ConvertColor(0, 255, 0, 126);
    /// <summary>
    /// Idx is 0 until the owner sets it, and it is the value reported on tap.
    /// </summary>
    private readonly Property<int> _privateIdxProperty = new Property<int> ();

    public Property<int> IdxProperty { get { return _privateIdxProperty; } }

    public int Idx {
        get { return IdxProperty.GetValue (); }
        set { IdxProperty.SetValue (value); }
    }

    private readonly Property<Color> _privateColorProperty = new Property<Color> ();

    public Property<Color> ColorProperty { get { return _privateColorProperty; } }

    public Color Color {
        get { return ColorProperty.GetValue (); }
        set { ColorProperty.SetValue (value); }
    }

    private readonly Property<Vector3> _privateSizeProperty = new Property<Vector3> ();

    public Property<Vector3> SizeProperty { get { return _privateSizeProperty; } }

    public Vector3 Size {
        get { return SizeProperty.GetValue (); }
        set { SizeProperty.SetValue (value); }
    }

    private readonly Property<bool> _privateSelectedProperty = new Property<bool> ();

    public Property<bool> SelectedProperty { get { return _privateSelectedProperty; } }

    public bool Selected {
        get { return SelectedProperty.GetValue (); }
        set { SelectedProperty.SetValue (value); }
    }

    /// <summary>
    /// Reports this dot's current Idx to the subscriber, if there is one.
    /// </summary>
    public void OnTapPageIdx ()
    {
        if (null != TapPageIdxEvt) {
            TapPageIdxEvt (Idx);
        }
    }
}

/*
 * Lays children out horizontally in the reverse of their sibling order by reversing rectChildren
 * after the base class collects them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReverseHorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
{
    protected ReverseHorizontalLayoutGroup()
    { }

    public void ReBuild()
    {
        SetDirty();
    }

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        // The vertical pass and both set passes reuse this reversed list, so only this step
        // reverses it.
        rectChildren.Reverse();
        CalcAlongAxis(0, false);
    }

    public override void CalculateLayoutInputVertical()
    {
        CalcAlongAxis(1, false);
    }

    public override void SetLayoutHorizontal()
    {
        SetChildrenAlongAxis(0, false);
    }

    public override void SetLayoutVertical()
    {
        SetChildrenAlongAxis(1, false);
    }
}

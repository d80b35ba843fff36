/*
 * Lays out child RectTransforms in a single row or column with a fixed gap, in the manner of a
 * horizontal or vertical layout group. The layout system first calls the CalculateLayoutInput
 * methods, which fold every child's min, preferred and flexible sizes into this group's own sizes,
 * then the SetLayout methods, which read those totals back to place each child. Children with an
 * Image component are measured by sizeDelta times localScale rather than by layout elements.
 * Children whose component list contains one of the listed image types are only moved, keeping
 * their own size, while all other children are also resized to their cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UGUIExtend;
using UnityEngine.UI;


/// <summary>
/// 按钮 垂直 or 水平间隔布局组
/// </summary>
public class ButtonLayoutGroup : LayoutGroup
{
    [SerializeField] protected bool m_IsVertical; //false 水平  true 垂直
    [SerializeField] protected float m_Spacing = 15;
    readonly List<Type> types = new List<Type> { typeof(Image), typeof(AdvancedImage) , typeof(CustomImage)}; //需要固定尺寸的按钮类型 
    public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }


    /// <summary>
    /// Axis 0 is width and 1 is height; the results feed GetTotalMinSize and the other totals that
    /// SetChildrenAlongAxis reads later.
    /// </summary>
    protected void CalcAlongAxis(int axis, bool isVertical)
    {
        float combinedPadding = (axis == 0 ? padding.horizontal : padding.vertical);
        float min = combinedPadding;
        float max = combinedPadding;
        float totalFlexible = 0;

        // True when this axis is the cross axis (width in a vertical group, height in a horizontal
        // one): there the group is as large as its largest child plus padding, while along the
        // main axis children and gaps add up.
        bool alongOtherAxis = (isVertical ^ (axis == 1));
        for (int i = 0; i < rectChildren.Count; i++)
        {
            RectTransform child = rectChildren[i];
            float childMin, childPreferred, childFlexible;
            GetChildSizes(child, axis, out childMin, out childPreferred, out childFlexible);

            if (alongOtherAxis)
            {
                min = Mathf.Max(childMin + combinedPadding, min);
                max = Mathf.Max(childPreferred + combinedPadding, max);
                totalFlexible = Mathf.Max(childFlexible, totalFlexible);
            }
            else
            {
                min += childMin + spacing;
                max += childPreferred + spacing;
                totalFlexible += childFlexible;
            }
        }

        // The loop adds a gap after every child, so one is taken off to leave count minus one
        // gaps; two children of 100 with spacing 15 and padding 10 give 10 + 115 + 115 - 15 = 225.
        if (!alongOtherAxis && rectChildren.Count > 0)
        {
            min -= spacing;
            max -= spacing;
        }
        // Keeps preferred from falling below min, which the layout system expects.
        max = Mathf.Max(min, max);

        SetLayoutInputForAxis(min, max, totalFlexible, axis);
    }


    public override void CalculateLayoutInputHorizontal()
    {
        // The base call refreshes rectChildren; the vertical pass uses the list built here because
        // the layout system runs horizontal input before vertical.
        base.CalculateLayoutInputHorizontal();
        CalcAlongAxis(0, m_IsVertical);
    }

    public override void CalculateLayoutInputVertical()
    {
        CalcAlongAxis(1, m_IsVertical);
    }

    public override void SetLayoutHorizontal()
    {
        SetChildrenAlongAxis(0, m_IsVertical);
    }

    public override void SetLayoutVertical()
    {
        SetChildrenAlongAxis(1, m_IsVertical);
    }

    /// <summary>
    /// Places children on one axis using the totals from CalcAlongAxis, so the matching
    /// CalculateLayoutInput call must have run first.
    /// </summary>
    protected void SetChildrenAlongAxis(int axis, bool isVertical)
    {
        var isNeedLockTransform = false;
        float size = rectTransform.rect.size[axis];
        float alignmentOnAxis = GetAlignmentOnAxis(axis);

        bool alongOtherAxis = (isVertical ^ (axis == 1));
        if (alongOtherAxis)
        {
            float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
            for (int i = 0; i < rectChildren.Count; i++)
            {
                RectTransform child = rectChildren[i];
                float min, preferred, flexible;
                GetChildSizes(child, axis, out min, out preferred, out flexible);
                isNeedLockTransform = IsNeedLockTransform(child);

                // The cell fills the inner size but stays between the child's min and either its
                // preferred size or, if it is flexible, the whole rect; inner 80, min 20,
                // preferred 50, flexible 0 gives 50.
                float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0 ? size : preferred);
                float startOffset = GetStartOffset(axis, requiredSpace);

                if (isNeedLockTransform)
                {
                    SetChildAlongAxis(child, axis, startOffset, requiredSpace);
                }
                else
                {
                    // A child that keeps its own size is shifted inside its cell by the alignment;
                    // cell 50, sizeDelta 30 and alignment 0.5 give an offset of 10.
                    float offsetInCell = (requiredSpace - child.sizeDelta[axis]) * alignmentOnAxis;
                    SetChildAlongAxis(child, axis, startOffset + offsetInCell);
                }
            }
        }
        else
        {
            float pos = (axis == 0 ? padding.left : padding.top);
            // With nothing flexible and content smaller than the rect, the whole run starts at an
            // offset that applies childAlignment to the group.
            if (GetTotalFlexibleSize(axis) == 0 && GetTotalPreferredSize(axis) < size)
                pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? padding.horizontal : padding.vertical));

            float minMaxLerp = 0;
            // Between the min and preferred totals, children shrink proportionally; the inequality
            // check avoids dividing by zero when both totals are equal.
            if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
                minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));

            float scaleFactor = 0;
            // Space beyond the preferred total is shared out by flexible weight; 60 spare pixels
            // over a total flexibility of 3 give 20 per unit.
            if (size > GetTotalPreferredSize(axis) && GetTotalFlexibleSize(axis) > 0)
                scaleFactor = (size - GetTotalPreferredSize(axis)) / GetTotalFlexibleSize(axis);
            for (int i = 0; i < rectChildren.Count; i++)
            {
                RectTransform child = rectChildren[i];
                float min, preferred, flexible;
                GetChildSizes(child, axis, out min, out preferred, out flexible);
                isNeedLockTransform = IsNeedLockTransform(child);

                float childSize = Mathf.Lerp(min, preferred, minMaxLerp);
                childSize += flexible * scaleFactor;
                if(isNeedLockTransform)
                {
                    SetChildAlongAxis(child, axis, pos, childSize);
                }
                else
                {
                    float offsetInCell = (childSize - child.sizeDelta[axis]) * alignmentOnAxis;
                    SetChildAlongAxis(child, axis, pos + offsetInCell);
                }
                // Advances by the cell size, not the child's real size, so children that keep
                // their own size still sit on an even grid.
                pos += childSize + spacing;
            }
        }
    }

    /// <summary>
    /// For Image children, min and preferred both become the scaled sizeDelta, so layout elements
    /// cannot change their measured size; flexibility is still read normally.
    /// </summary>
    private void GetChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
    {
        var isNeedLockSize = child.GetComponent<Image>() != null;
        min = isNeedLockSize? GetMinSize(child,axis) : LayoutUtility.GetMinSize(child, axis);
        preferred = isNeedLockSize? min : LayoutUtility.GetPreferredSize(child, axis);
        flexible = LayoutUtility.GetFlexibleSize(child, axis);
    }

    protected float GetMinSize(RectTransform rect, int axis)
    {
        return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
    }

    /// <summary>
    /// A child 100 wide at scale 0.5 counts as 50.
    /// </summary>
    protected float GetMinWidth(RectTransform rect)
    {
        return rect.sizeDelta.x * rect.localScale.x;
    }

    protected float GetMinHeight(RectTransform rect)
    {
        return rect.sizeDelta.y * rect.localScale.y;
    }

    /// <summary>
    /// Returns false as soon as any component matches a listed type, meaning the child is moved but
    /// not resized; the pooled list is handed back on both exits.
    /// </summary>
    protected bool IsNeedLockTransform(RectTransform rectTransform)
    {
        List<Component> list = ListPool<Component>.Get();
        rectTransform.GetComponents(typeof(Component), list);
        foreach (Component component in list)
        {
            foreach (Type type in types)
            {
                // Exact type comparison, so a class derived from a listed type does not match.
                if (component.GetType() == type)
                {
                    ListPool<Component>.Recycle(list);
                    return false;
                }
            }
        }
        ListPool<Component>.Recycle(list);
        return true;
    }

}

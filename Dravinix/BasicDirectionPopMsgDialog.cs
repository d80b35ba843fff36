/*
 * Positions a pop-up message dialog around an anchor in one of four directions. The arrowhead is
 * rotated to point the chosen way, and the background is moved to a matching local offset. The
 * same mapping appears twice: once in a serializable data class that also remembers the last
 * direction, and once in an abstract page base class that applies it without storing it. In both,
 * the two Transform fields must be assigned before SetDirection is called.
 */
using System;
using UnityEngine;

[Serializable]
public class DirectionPopMsgDialogData
{
    public Transform arrowheadTrans;
    public Transform backgoundTrans;
    /// <summary>
    /// Default background offsets for each direction, which can be overridden in the inspector.
    /// Left and right mirror each other on x (±206.35) and share y = -88.
    /// </summary>
    public Vector3 bgLocalPos_top = new Vector3(0, 32, 0);
    public Vector3 bgLocalPos_bottom = new Vector3(0, -181, 0);
    public Vector3 bgLocalPos_left = new Vector3(-206.35f, -88, 0);
    public Vector3 bgLocalPos_right = new Vector3(206.35f, -88, 0);

    public PopMsgDialogDirection Direction { get { return direction; } }
    private PopMsgDialogDirection direction;
    /// <summary>
    /// The direction is stored first, so Direction reports it even when it matches none of the four
    /// cases; such a value leaves both transforms untouched.
    /// </summary>
    public void SetDirection(PopMsgDialogDirection direction)
    {
        this.direction = direction;
        switch (direction)
        {
            case PopMsgDialogDirection.Right:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 0f);
                backgoundTrans.localPosition = bgLocalPos_right;
                break;
            case PopMsgDialogDirection.Left:
                // Left mirrors the Right pose by turning 180 degrees around y instead of rotating
                // in plane; Bottom and Top rotate around z by 270 and 90 degrees.
                arrowheadTrans.localEulerAngles = new Vector3(0f, 180f, 0f);
                backgoundTrans.localPosition = bgLocalPos_left;
                break;
            case PopMsgDialogDirection.Bottom:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 270f);
                backgoundTrans.localPosition = bgLocalPos_bottom;
                break;
            case PopMsgDialogDirection.Top:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 90f);
                backgoundTrans.localPosition = bgLocalPos_top;
                break;
        }
    }
}


public abstract class BasicDirectionPopMsgDialog : BasePage
{
    public Transform arrowheadTrans;
    public Transform backgoundTrans;
    public Vector3 bgLocalPos_top = new Vector3(0, 32, 0);
    public Vector3 bgLocalPos_bottom = new Vector3(0, -181, 0);
    public Vector3 bgLocalPos_left = new Vector3(-206.35f, -88, 0);
    public Vector3 bgLocalPos_right = new Vector3(206.35f, -88, 0);
    /// <summary>
    /// Uses the same direction-to-pose mapping as DirectionPopMsgDialogData.SetDirection, but the
    /// chosen direction is not kept.
    /// </summary>
    public void SetDirection(PopMsgDialogDirection direction)
    {
        switch (direction)
        {
            case PopMsgDialogDirection.Right:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 0f);
                backgoundTrans.localPosition = bgLocalPos_right;
                break;
            case PopMsgDialogDirection.Left:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 180f, 0f);
                backgoundTrans.localPosition = bgLocalPos_left;
                break;
            case PopMsgDialogDirection.Bottom:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 270f);
                backgoundTrans.localPosition = bgLocalPos_bottom;
                break;
            case PopMsgDialogDirection.Top:
                arrowheadTrans.localEulerAngles = new Vector3(0f, 0f, 90f);
                backgoundTrans.localPosition = bgLocalPos_top;
                break;
        }
    }
}

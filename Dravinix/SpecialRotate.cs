/*
 * Abstract base for special-move rotations: subclasses take an ExecuteOrder, initialise, and apply
 * horizontal, upward or downward rotation, tracking it in specialRotated.
 */
using UnityEngine;

public abstract class SpecialRotate
{
	public ExecuteOrder executeOrder;
    public Vector3 specialRotated = Vector3.zero;

    public abstract void initTransfomrAndScript(ExecuteOrder executeOrderPara);
    public abstract void specialInit();
    public abstract void setHorizenSpecialRotate();
    public abstract void setVerticalRotateBySpecialUpward();
    public abstract void setVerticalRotateBySpecialDownward();
}

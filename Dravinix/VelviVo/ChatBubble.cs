/*
 * Enums for bubble direction, chat alignment and curve status. Each one states int explicitly,
 * which is already the default backing type.
 */
using UnityEngine;
using Waiting.UGUI.Effects;

namespace VelviVo
{
	public enum BubbleDirection:int
	{
		Left,
		Bottom,
		Right,
		Top,
		Auto
	}

	public enum ChatAlignment:int
	{
		Center,
		Left,
		Right
	}

	public enum CurveStatus:int
	{
		Normal,
		Active,
		Deactive,
		Nor_Act,
		Nor_Deact,
		Nor_Normal
	}
}

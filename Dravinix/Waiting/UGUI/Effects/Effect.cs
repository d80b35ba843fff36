/*
 * Effect choices from None at 0 to OutlineAndShadow at 3.
 */
using UnityEngine;

namespace Waiting.UGUI.Effects
{
	public enum Effect:int
	{
		None,                   //no adding component
		Shadow,
		Outline,
		OutlineAndShadow
	}
}
